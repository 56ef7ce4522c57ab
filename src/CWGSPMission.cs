/*
 * Reports mission completion every frame once more than all but 20 mound vertices are
 * depth-colored.
 */
using UnityEngine;

public class CWGSPMission : MonoBehaviour {
	public CDiggedMound cdm;
	
	private void Update(){
		if(cdm && cdm.deepVertexNum>cdm.oldVertexs.Length-20){
			CMainSceneController.instance.MissionComplete();
		}
	}
}
