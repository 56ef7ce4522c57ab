using UnityEngine;

public class CCollideSign : MonoBehaviour {
	public Renderer objRenderer;
	Color oldColor;
	bool isRed;
	void OnCollisionEnter(Collision other) {
		Debug.Log("CollisionEnter");
		if(objRenderer) {
			// The color is saved only while it is not the red set here, so a second contact keeps
			// the original.
			if(!isRed) oldColor = objRenderer.material.color;
			isRed = true;
			objRenderer.material.color = Color.red;
		}
	}

	void OnCollisionExit(Collision other) {
		if(objRenderer) {
			objRenderer.material.color = oldColor;
			isRed = false;
		}
	}


	void OnTriggerEnter(Collider other) {
		Debug.Log("TriggerEnter");
	}
}
