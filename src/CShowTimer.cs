/*
 * Shows the scene controller's timer as minutes and seconds.
 */
using UnityEngine;

/*
 * 游戏计时器
 */
public class CShowTimer : MonoBehaviour
{
	private CMainSceneController cmsc;
	void Awake()
	{
		GameObject gc=GameObject.FindWithTag("GameController");
		cmsc=gc.GetComponent(typeof(CMainSceneController)) as CMainSceneController;
	}
	
	void Update ()
	{
		if(cmsc)
		{
			//以分+秒的形式显示
			guiText.text=string.Format("{0:D2}:{1:D2}", cmsc.timer/60, cmsc.timer%60);
		}
	}
}
