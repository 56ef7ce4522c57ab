using UnityEngine;

public class CExecuteRotation : MonoBehaviour {
	public CActionController observer;

	public void Start() {

	}

	public void Update() {
		if (observer) {
			// Applied per frame, not scaled by deltaTime, so turn rate follows frame rate.
			transform.Rotate(Vector3.up * observer.GetBodyRotationSpeed());
		}
	}
}
