/*
 * Counts the trucks still to load in numCar, which CLoadDirtCar decrements. At zero it either
 * replaces itself with nextMissionPrefab under the same parent or, with no prefab, completes the
 * mission.
 */
using UnityEngine;

public class CWTZCMission : MonoBehaviour {
	public MISSIONTIPS missionTip;
	
	public float numCar = 0;
	
	CActionController cac;
	float preDirtAmount;
	
	public GameObject nextMissionPrefab;
	GameObject nextMissionInst;
	
	void OnTriggerEnter( Collider other) {		
		 if (other.gameObject.layer == (int)LAYER.CAR)
		 {
			// The tip shows how many cars are left.
			string txt = string.Format(CResource.strMissionTips[(int)missionTip],numCar);			
			CMissionTip.NewMissionString(CResource.ID_STRING_MISSION_TARGET2+txt);
		 }
	}
	
		void Update () {
		
		if (numCar == 0) {		
			if (nextMissionPrefab && nextMissionInst == null ){
				
				nextMissionInst = Instantiate(nextMissionPrefab, transform.position,transform.rotation) as GameObject;
				nextMissionInst.transform.parent = transform.parent;
				Destroy(gameObject);
			}

			if (!nextMissionPrefab){
				// 任务完成
				CMainSceneController cmsc =  CMainSceneController.instance;
				cmsc.MissionComplete();
			}
		}
	}
}
