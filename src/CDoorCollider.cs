/*
 * When a layer-11 collider enters, stops time and shows one message box whose text depends on
 * item. The OK reply enables both doors, whose OnEnable pushes them open, and destroys this
 * trigger. Every reply restores time.
 */
using UnityEngine;

public class CDoorCollider : MonoBehaviour {
	public CDoor leftDoor;
	public CDoor rightDoor;
	public GameObject messageBoxPrefab;
	private GameObject go;
	public enum ITEM{THEROY, EXECISE, TEST};
	public ITEM item;
	void OnTriggerEnter (Collider other) {	
		// Checking go keeps a second box from opening while one exists.
		if(other.gameObject.layer == 11 && go == null) {
			Time.timeScale=0;
			go = Instantiate(messageBoxPrefab) as GameObject;
			CMessageBox cMessageBox = go.GetComponent(typeof(CMessageBox)) as CMessageBox;
			switch(item) {
			case ITEM.THEROY:
				cMessageBox.message = CResource.ID_STRING_THEROY;
				break;
			case ITEM.EXECISE:
				cMessageBox.message = CResource.ID_STRING_EXECISE;
				break;
			case ITEM.TEST:
				cMessageBox.message = CResource.ID_STRING_TEST;
				break;
			}
				
			cMessageBox.Handle += HandleMessage;
		}
	
	}

	void HandleMessage(string message) {
		if(message.Equals(CResource.ID_STRING_OK)) {
			leftDoor.enabled = true;
			rightDoor.enabled = true;
			// Destroying the trigger keeps it from firing again once the doors open.
			Destroy(gameObject);

		}
		if(message.Equals(CResource.ID_STRING_CANCEL)) {
			
		}
		
		// Runs for every reply, so time resumes on OK, cancel or any other message.
		Time.timeScale=1;
	}


}
