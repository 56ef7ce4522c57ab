using UnityEngine;

public class CCollideSign : MonoBehaviour {
	public Renderer objRenderer;
	Color oldColor;
	void OnCollisionEnter(Collision other) {
		Debug.Log("CollisionEnter");
		if(objRenderer) {
			// The current color is saved on every enter, so overlapping contacts can save red as
			// the original color.
			oldColor = objRenderer.material.color;
			objRenderer.material.color = Color.red;
		}
	}

	void OnCollisionExit(Collision other) {
		if(objRenderer) {
			objRenderer.material.color = oldColor;
		}
	}


	void OnTriggerEnter(Collider other) {
		Debug.Log("TriggerEnter");
	}
}
