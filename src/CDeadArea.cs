/*
 * Takes 1000 points from the current player, through an AddScore message, each time any collider
 * enters this trigger.
 */
using UnityEngine;

public class CDeadArea : MonoBehaviour {

	// Use this for initialization
	private CActionController cac;
	private CMainSceneController controller;
	void Start () {
		controller = CMainSceneController.instance;
		cac = controller.CurrPlayer.GetComponent(typeof(CActionController)) as CActionController;
	}
	void OnTriggerEnter() {
		controller.CurrPlayer.SendMessage("AddScore", -1000);
	}
}
