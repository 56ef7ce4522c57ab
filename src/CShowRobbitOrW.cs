/*
 * Swaps a GUITexture according to the player's walkAndRotation state and plays its sound whenever
 * that state changes between frames. In the MAX state the texture blinks, showing
 * robbitGlowTexture on odd whole seconds and robbitTexture on even ones.
 */
using UnityEngine;

public class CShowRobbitOrW : MonoBehaviour
{
	private CActionController cac;
	public Texture2D robbitTexture;
	public Texture2D robbitGlowTexture;
	public Texture2D torrTexture;
	/// <summary>
	/// Starts at 0, so the sound also plays on the first frame if the initial state converts to a
	/// nonzero value.
	/// </summary>
	private int preStatue=0;
	void Awake()
	{
		GameObject gc=GameObject.FindWithTag("GameController");
		CMainSceneController cmsc=gc.GetComponent(typeof(CMainSceneController)) as CMainSceneController;
		cac=cmsc.CurrPlayer.GetComponent(typeof(CActionController)) as CActionController;
	}
	void Update()
	{
		if(cac)
		{
			if(preStatue!=(int)cac.walkAndRotation && audio)
				audio.Play();
			switch(cac.walkAndRotation)
			{
				case WALKANDROTATION.MAX:
				guiTexture.texture=Mathf.FloorToInt(Time.time)%2!=0 ? robbitGlowTexture : robbitTexture;
				break;
				case WALKANDROTATION.MIN:
				guiTexture.texture=torrTexture;
				break;
			}
			preStatue=(int)cac.walkAndRotation;
		}
	}
}
