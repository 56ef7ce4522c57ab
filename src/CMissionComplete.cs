/*
 * Spawns the mission-complete GUI prefab at most once. The static flag is shared by all instances
 * and is set only after a spawn.
 */
using UnityEngine;

public class CMissionComplete : MonoBehaviour {
	
	public GameObject mcGUI;
	private static bool isShow;
	
	public void MissionComplete(){
		if (isShow){
			return;
		}
		if (mcGUI){
			isShow = true;
			Instantiate(mcGUI);	// 避免调用的是脚本单体的Instantiate。
		}
	}
}
