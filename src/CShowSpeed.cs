/*
 * Shows the texture for the player's current operation speed index and plays the sound when that
 * index changes.
 */
using UnityEngine;

/*
 *显示操作速度 
 */
public class CShowSpeed : MonoBehaviour
{
	private CActionController cac;
	public Texture[] operSpeedTextures;

	private int preIndex=0;
	void Start ()
	{
		cac=CMainSceneController.instance.CurrPlayer.GetComponent(typeof(CActionController)) as CActionController;
	}
	
	void OnGUI ()
	{
		// Only indexes that have a texture assigned are shown. For those, preIndex stops repeated
		// OnGUI calls from replaying the sound.
		if(cac && operSpeedTextures[cac.operSpeedIndex])
		{
			if(preIndex!=cac.operSpeedIndex && audio)
				audio.Play();
			guiTexture.texture=operSpeedTextures[cac.operSpeedIndex];
			preIndex=cac.operSpeedIndex;
		}
	}
}
