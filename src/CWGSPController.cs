/*
 * Handles the TooDeep message that CDiggedMound sends its parent with a world position. It spawns
 * a score text there, oriented along the camera-to-point direction, and plays the optional clip.
 * It also sends AddScore with subScore to the player and shows an error tip. Awake needs an object
 * tagged GameController with a current player.
 */
using UnityEngine;

public class CWGSPController : MonoBehaviour {
	
	private CActionController cac;
	private CMainSceneController controller;
	
	public int subScore;
	
	public GameObject scorePrefab;
	
	private void Awake(){
		GameObject go=GameObject.FindWithTag("GameController");
		controller=go.GetComponent(typeof(CMainSceneController)) as CMainSceneController;
		
		cac=controller.CurrPlayer.GetComponent(typeof(CActionController)) as CActionController;
		if(audio){
			audio.playOnAwake=false;
			audio.loop=false;
		}
	}
	
	public void TooDeep(Vector3 pos){
		if(scorePrefab){
			Quaternion rotation=Quaternion.LookRotation(pos-controller.mainCamera.transform.position);
			GameObject scorePrefabInstance=Instantiate(scorePrefab,pos,rotation) as GameObject;
			TextMesh text=scorePrefabInstance.GetComponent(typeof(TextMesh)) as TextMesh;
			text.text=subScore.ToString()+"$";
		}
		if(audio && audio.clip){
			audio.Play();
		}
		
		if(cac){
			cac.SendMessage("AddScore",subScore);
		}
		
		CGUITip.StaticAddTip(CResource.ID_STRING_WGTOODEEP,10,-0.01f,TIPSTYLE.ERROR);
	}
}
