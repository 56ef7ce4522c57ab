/*
 * Counts the on-screen score toward the player's totalScore by one per frame. A displayed 10 and a
 * total of 13 reach equality after three frames. The sound starts while counting up and stops once
 * the two values are equal.
 */
using UnityEngine;

public class CShowScore : MonoBehaviour
{
	private CPlayerScore cps;
	private int currentShowScore=0;
	public Color color;
	void Awake()
	{
		GameObject gc=GameObject.FindWithTag("GameController");
		CMainSceneController cmsc=gc.GetComponent(typeof(CMainSceneController)) as CMainSceneController;
		cps=cmsc.CurrPlayer.GetComponent(typeof(CPlayerScore)) as CPlayerScore;
		guiText.material.color=color;
	}
	
	void Update()
	{
		if(cps)
		{
			int diff=0;
			if(currentShowScore>cps.totalScore)
				diff=-1;
			else if(currentShowScore<cps.totalScore)
				diff=1;
			else
				diff=0;
			currentShowScore+=diff;
			if(diff>0 && audio && !audio.isPlaying)
				audio.Play();
			if(diff==0 && audio && audio.isPlaying)
				audio.Stop();
			guiText.text=currentShowScore.ToString();
		}
	}
}
