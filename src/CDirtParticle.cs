/*
 * Answers an OnWrongPlace message by sending the current player SubScore with deltaScore and
 * showing the wrong-place error tip.
 */
using UnityEngine;

public class CDirtParticle : MonoBehaviour {
	CMainSceneController cmsc;
	bool toggle=false;
	bool emit = false;
	public int deltaScore = 5;
	
	void Awake () {
	   GameObject go = GameObject.FindWithTag("GameController");
	   cmsc = go.GetComponent(typeof(CMainSceneController)) as CMainSceneController;	  
	   toggle =false;
	   emit = false;
	}
	
	void OnWrongPlace(bool toggle)
	{
		// The controller is found in Awake through the GameController tag.
		cmsc.CurrPlayer.SendMessage("SubScore",deltaScore);
		 CGUITip.StaticAddTip(CResource.ID_STRING_WRONG_PLACE,6f,0.01f,TIPSTYLE.ERROR);
		toggle =false;
	}
	
}
