/*
 * When an object on layer 11 enters the trigger, gameplay pauses and a message box asks whether to
 * start this level. Confirming spawns the level object at levelTransform and registers this sign
 * and its level with the scene controller. It also resets the controller's timer and sends the
 * player the level, the score and a mission tip. Any answer resumes time. Leaving the trigger
 * after the level has started costs the player 1000 points, and ResetLevel tears the spawned level
 * down.
 */
using UnityEngine;

public class CLevelSign : MonoBehaviour {
	public	LEVELSIGN	ls;
	
	public	Texture		okTexture;
	public	Texture		cancelTexture;
	public	GUISkin		skin;
	
	public	GameObject	videoLoader;
	
	public	GameObject	levelObjectPrefab;
	public	GameObject	levelObjectInst;
	public	Transform	levelTransform;
	
	private	GameObject	go;
	private	bool		toggle=false;
	
	public 	Transform	respawn;
	public	int			totalTime;
	public	int			deltaTime;
	public	int			totalScore;
	
	private	CMainSceneController	cmsc;
	public	MISSIONTIPS	missionTip;
	public	GameObject	messageBoxPrefab;
	
	private bool	levelStart	=false;
	
	void	Awake(){
		toggle = true;
		GameObject	gc = GameObject.FindWithTag( "GameController" );
		cmsc = gc.GetComponent( typeof(CMainSceneController) ) as CMainSceneController;
	}
	
	
	void OnTriggerEnter( Collider other )
	{
		if( other.gameObject.layer !=11 )	return;
		// No new box opens while a level instance exists or while the previous box object still
		// exists.
		if( levelObjectInst!=null ||  go!= null)	return;
		
		// Gameplay stays frozen until HandleMessage receives the box's answer and sets the time
		// scale back to 1.
		Time.timeScale = 0;
		go = Instantiate( messageBoxPrefab ) as GameObject;
		CMessageBox	cmb = go.GetComponent( typeof( CMessageBox ) ) as CMessageBox;
		switch( ls )
		{
		case LEVELSIGN.WTSF:	cmb.message = CResource.ID_STRING_WTSF;	break;
		case LEVELSIGN.WTZC:	cmb.message = CResource.ID_STRING_WTZC;	break;
		case LEVELSIGN.WGSP:	cmb.message = CResource.ID_STRING_WGSP;	break;
		case LEVELSIGN.PMZP:	cmb.message = CResource.ID_STRING_PMZP;	break;
		case LEVELSIGN.SXP:		cmb.message = CResource.ID_STRING_SXP;		break;
		case LEVELSIGN.SXB :	cmb.message = CResource.ID_STRING_SXB;		break;
		case LEVELSIGN.PSC :	cmb.message = CResource.ID_STRING_PSC;		break;
		}
		// The box's answer comes back through this handler, which decides whether the level
		// starts.
		cmb.Handle += new MessageHandle( HandleMessage );
	}
	
	void OnTriggerExit( Collider other )
	{
		if( other.gameObject.layer != 11)	return;
		if( ! levelStart )	return;
		
		CPlayerScore	cps = cmsc.CurrPlayer.GetComponent(typeof(CPlayerScore)) as CPlayerScore;
		cps.AddScore( -1000 );
	}

	void HandleMessage(string message)
	{
		
		if( message.Equals(CResource.ID_STRING_OK) )
		{
			levelStart = true;
			
			if( levelObjectPrefab )
			{
				// Any earlier instance is destroyed first, so only one level object exists per
				// sign.
				if( levelObjectInst )	Destroy( levelObjectInst );
				levelObjectInst = Instantiate( levelObjectPrefab, levelTransform.position, levelTransform.rotation ) as GameObject;
			}
			
			if(cmsc)
			{
				cmsc.currentLevel = ls;
				cmsc.levelSignObject = gameObject;
			}
			
			cmsc.AdjustTimer( 0, 1);
			cmsc.CurrPlayer.SendMessage( "ActiveLevelObjects", ls );
			
			cmsc.CurrPlayer.SendMessage("SetScore", totalScore);
			
			// The mission tip enum's integer value indexes the tip text in strMissionTips.
			CMissionTip.NewMissionString( CResource.ID_STRING_MISSION_TARGET1+CResource.strMissionTips[(int)missionTip] );
		}
		
		if( message.Equals( CResource.ID_STRING_CANCEL) )
		{	levelStart = false;
		}
		
		// Time resumes for every message, not only for OK or Cancel.
		Time.timeScale = 1;
	}
	
	public void		ResetLevel(){
		levelStart = false;
		if( levelObjectInst )
		{
			// Objects under the level instance get Reset before it is destroyed. The player is
			// then told to deactivate this sign's level objects.
			levelObjectInst.BroadcastMessage( "Reset", SendMessageOptions.DontRequireReceiver );
			Destroy( levelObjectInst );
			cmsc.CurrPlayer.SendMessage( "DisactiveLevelObjects", ls );	
		}		
	}
}
