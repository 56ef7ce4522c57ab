/*
 * Offers the video player when a collider on layer 11 enters, showing one message box at a time
 * and loading nextLevel on OK.
 */
using UnityEngine;

public class CVideoPlayerTrigger : MonoBehaviour {
	public GameObject videoPlayerPrefab;
	public GameObject messageboxPrefab;
	private GameObject instVideoPlayer;
	private GameObject instMessageBox;
	
	public int nextLevel;
	
	void OnTriggerEnter(Collider other){
		if(other.gameObject.layer==11){
			if(instMessageBox==null){
				instMessageBox=Instantiate(messageboxPrefab) as GameObject;
				CMessageBox box=instMessageBox.GetComponent(typeof(CMessageBox)) as CMessageBox;
				box.message=CResource.ID_STRING_VIDEOPLAYER;
				box.Handle+=HandleMessage;
			}
		}
	}
	
	private void HandleMessage(string message){
		// Time scale is restored whichever button was chosen.
		Time.timeScale=1;
		if (message.Equals (CResource.ID_STRING_OK)) {
			Application.LoadLevel(nextLevel);
		}
		if (message.Equals (CResource.ID_STRING_CANCEL)) {
		}
	}
}
