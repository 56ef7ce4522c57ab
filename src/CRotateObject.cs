/*
 * Spins this object about the world up axis until the scene leaves the INIT state, then destroys
 * it.
 */
using UnityEngine;

public class CRotateObject : MonoBehaviour {
    
    public float rotateSpeed;
    public CMainSceneController mainSceneController;
        
	// Update is called once per frame
	void Update () {

	    // Destroy is deferred, so the rotation below still runs in this frame.
	    if(mainSceneController.gameStatue != GAMESTATE.INIT)
            Destroy(this.gameObject);
        
        transform.Rotate(Vector3.up, Time.deltaTime * rotateSpeed);
	}
}
