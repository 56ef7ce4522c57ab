/*
 * Shows a texture centred on screen that fades in, holds, then fades out, and then loads level
 * nextLevel. Optionally it first calls a native hardware check and quits if that check fails.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class CFadeInAndOut : MonoBehaviour {

	public	Texture texture;

	public	float	fadeTime;
	public	float	stayTime;

	public	int		nextLevel;
	private	float	alpha;
	private	float	timer;
	
	
	
	//for hardware test
	
	public 	bool	needHardware;
	private	bool	isRightHardware;
	
	[DllImport("Hardware", EntryPoint="IsRightDog")]
	static extern bool IsRightDog();

	public	void	Start()
	{
		if( needHardware )
		{
			// Time is frozen while the native check runs and resumes only if the check passes.
			Time.timeScale=0;
			isRightHardware = IsRightDog();
			if( isRightHardware )
				Time.timeScale=1;
			else
				Application.Quit();
		}
	}
	
	
	public	void	Update()
	{
		if( Time.timeSinceLevelLoad<fadeTime+stayTime )
		{
			// Alpha rises 0.4 per second, so full opacity takes 2.5 s. Fading out starts at
			// fadeTime+stayTime after level load and takes another 2.5 s from full opacity.
			alpha	+=	0.4f * Time.deltaTime;
			alpha = Mathf.Clamp01( alpha );
		}
		else
		{
			alpha	-=	0.4f * Time.deltaTime;
			alpha = Mathf.Clamp01( alpha );
			if( alpha<0.01f)		{	Application.LoadLevel( nextLevel );	}
		}
	}

	public	void	OnGUI()
	{
		Rect	rect;
		Color	color = new Color(1,1,1,alpha);
		GUI.color = color;
		
		// GUI.color has already been set by this point, so the alpha still applies even when no
		// texture is drawn.
		if(texture ==null)	return;
		
		rect = new Rect( (Screen.width-texture.width)*0.5f ,
		                 (Screen.height-texture.height)*0.5f ,
					     texture.width,
					     texture.height);
		GUIContent	_label = new GUIContent(texture);

		GUI.Label( rect,  _label );
	}

}
