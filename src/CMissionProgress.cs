/*
 * Keeps a billboard progress bar turned each frame to face along the line from the main camera. It
 * stretches progressTransform along x by progress, capped at 1, relative to the scale it had at
 * Start.
 */
using UnityEngine;

public class CMissionProgress : MonoBehaviour {
	
	public float progress;
	public Transform progressTransform;
	Vector3 scale;
	
	void Start(){
		scale = progressTransform.localScale;
	}
	
	void Update(){
		// camera facing
		if (CMainSceneController.instance.mainCamera){
			// The object's forward axis points from the camera through the object.
			Quaternion rotation = Quaternion.LookRotation(transform.position - CMainSceneController.instance.mainCamera.transform.position);
			transform.rotation = rotation;
			
		}
		if (progress > 1.0f){
			progress = 1.0f;
		}
		if (progressTransform){
			// For example, a base x scale of 2 with progress 0.25 gives 0.5, while y and z keep
			// their Start values.
			progressTransform.localScale = new Vector3(scale.x * progress, scale.y, scale.z);
		}
	}
}
