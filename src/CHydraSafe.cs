/*
 * Watches the current player's hydraSafe flag and plays the sound whenever the flag changes. While
 * the flag is false, the GUI texture blinks, shown for half a second and hidden for half a second,
 * because the timer runs at double speed.
 */
using UnityEngine;

public class CHydraSafe : MonoBehaviour {
	private	CActionController	ac;
	private	float	timer;
	
	private	bool	preHydraSafe;
	
	void Start () {
		ac = CMainSceneController.instance.CurrPlayer.GetComponent( typeof( CActionController ) ) as CActionController;
		
		preHydraSafe	= ac.statue.hydraSafe;
	}
	
	void Update () {
		
		if( audio && preHydraSafe != ac.statue.hydraSafe)
		{
			audio.Play();
		}
		
		if( ! ac.statue.hydraSafe)
		{
			timer	+=	Time.deltaTime	*2f;
			guiTexture.enabled	= ( ((int)timer)%2 == 0 ) ;
		}
		else
		{
			timer = 0f;
			guiTexture.enabled	= false ;
		}
		
		preHydraSafe = ac.statue.hydraSafe;
	}
}
