/*
 * Parents this camera to the target at zero offset and rotation, so it moves with the target.
 */
using UnityEngine;

public class CDirverCamera : MonoBehaviour {



	public void SetTarget(Transform target) {
		transform.parent = target;
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;
	}
}
