/*
 * Copies the current player's CActionController dirtAmount into a public field when asked; the
 * player is looked up once in Awake through the object tagged GameController.
 */
using UnityEngine;

public class CDirtAmount : MonoBehaviour {

	CActionController cac;
	public float currDirtAmount = 0f;
	
	void Awake () {
	   GameObject go = GameObject.FindWithTag("GameController");
	   CMainSceneController cm = go.GetComponent(typeof(CMainSceneController)) as CMainSceneController;	  
	   cac = cm.CurrPlayer.GetComponent(typeof(CActionController)) as CActionController;
	}
	
	public void AddDirt(){
		currDirtAmount = cac.dirtAmount;		
	}
	public void ResetDirt(){
		 currDirtAmount = 0;		
	}
}
