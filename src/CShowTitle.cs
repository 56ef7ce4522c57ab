/*
 * Each frame, shows the name CResource returns for the scene controller's current level.
 */
using UnityEngine;

public class CShowTitle : MonoBehaviour
{
	private CMainSceneController cmsc;
	
	void Awake()
	{
		GameObject gc=GameObject.FindWithTag("GameController");
		cmsc=gc.GetComponent(typeof(CMainSceneController)) as CMainSceneController;
	}
	
	void Update()
	{
		if(cmsc)
		{
			guiText.text=CResource.GetLevelStringName(cmsc.currentLevel);
		}
	}
}
