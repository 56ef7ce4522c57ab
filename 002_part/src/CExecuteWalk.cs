using UnityEngine;

public class CExecuteWalk : MonoBehaviour {

	public CActionController observer;

	public void Update() {
		if (observer && rigidbody) {
			// Forward force is along local X; the figure walks along its own right axis.
			rigidbody.AddRelativeForce(Vector3.right * observer.WalkSpeed);		
		}
	}
}
