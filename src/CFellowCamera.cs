/*
 * Attaches this object to the target transform and places it at the target's origin.
 */
using UnityEngine;

public class CFellowCamera : MonoBehaviour {
	public	void	SetTarget( Transform target ){
		transform.parent = target;
		transform.localPosition = Vector3.zero;
	}
}
