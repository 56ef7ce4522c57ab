/*
 * Tracks a dirt-quantity mission: progress is the mound's addedDirt divided by maxDirt. Once
 * addedDirt exceeds maxDirt, this either spawns nextMissionPrefab under the same parent and
 * destroys itself, or completes the mission. A car entering the trigger shows the target amount.
 */
using UnityEngine;

public class CWTSFMission : MonoBehaviour {
	public MISSIONTIPS missionTip;
	float maxDirt;
	public float dirtFactor = 10f;
	CActionController cac;
	float preDirtAmount;
	
	public GameObject nextMissionPrefab;
	GameObject nextMissionInst;
	
	public CDiggedMound cdm;
	public CMissionProgress cmp;
	
	void Start()
	{
		
		GameObject player = CMainSceneController.instance.CurrPlayer;
		CPlayerInfo info = player.GetComponent(typeof(CPlayerInfo)) as CPlayerInfo;
		cac = player.GetComponent(typeof(CActionController)) as CActionController;
		// For example, "2.5m3" becomes 2.5, and with dirtFactor 10, maxDirt is 25.
		string capacity = info.capacity.Replace("m3","");
		maxDirt = float.Parse(capacity) * 	dirtFactor;
		
	}
	

	void OnTriggerEnter( Collider other) {
		 if (other.gameObject.layer == (int)LAYER.CAR)
		 {
			string txt = string.Format(CResource.strMissionTips[(int)missionTip],maxDirt);
			
			
			CMissionTip.NewMissionString(CResource.ID_STRING_MISSION_TARGET2+txt);
		 }
	}
	
		void Update () {
		// 任务目标
		if (cdm) {
			
			// Not clamped, so progress can pass 1 before the completion check below.
			cmp.progress = cdm.addedDirt/maxDirt;
		}
		
		
		if (cdm && cdm.addedDirt > maxDirt) {		
			if (nextMissionPrefab && nextMissionInst == null ){
				
				nextMissionInst = Instantiate(nextMissionPrefab, transform.position,transform.rotation) as GameObject;
				nextMissionInst.transform.parent = transform.parent;
				Destroy(gameObject);
			}else {
				// 任务完成
				CMainSceneController cmsc =  CMainSceneController.instance;
				cmsc.MissionComplete();
			}
			return;
		}
	}
}
