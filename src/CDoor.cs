/*
 * On each enable, makes the rigidbody dynamic, applies the local torque scaled by 100 and plays
 * the attached sound if present.
 */
using UnityEngine;

public class CDoor : MonoBehaviour {
	public Vector3 torque;
	// Use this for initialization
	void Start () {

	}

	void OnEnable() {
		rigidbody.isKinematic = false;
		rigidbody.AddRelativeTorque(torque*100);
		if(audio) {
			audio.Play();
		}
	}
	
}
