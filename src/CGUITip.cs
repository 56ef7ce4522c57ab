/*
 * Keeps a static list of text tips drawn one under another below a 100-pixel gap. Each tip has its
 * own opacity that drops every frame, and the tip is removed once that opacity falls below 0.01.
 * Tips can be added through the static methods even when no instance exists. The most recently
 * awakened CGUITip plays its audio on each addition and empties the list when it wakes.
 */
using UnityEngine;
using System.Collections.Generic;


[System.Serializable]
public class CTip
{
	public	string	tip;
	public	float	alpha;
	public	float	deltaAlpha;
	public TIPSTYLE	ts;
}


public class CGUITip : MonoBehaviour {
	public	GUIStyle	style;
	public	GUIStyle	warningStyle;
	public	GUIStyle	errorStyle;
	
	/// <summary>
	/// Opacity starts above 1 so a tip stays fully opaque for a while. With 2 and AddTip's step of
	/// 0.1, it needs 10 frames to drop to 1 and 20 to vanish.
	/// </summary>
	public	float	maxAlpha = 2f;
	public	float	deltaAlpha = 100f;
	
	/// <summary>
	/// Static, so tips are shared by every instance and outlive a scene until ClearAll runs.
	/// </summary>
	private	
	static	List<CTip>	tipsList=new List<CTip>();
	
	public	static	CGUITip	instance;

	void Awake () {
		instance = this;
		ClearAll();
	}

	public	void	AddTip( string tip )
	{
		StaticAddTip( tip, maxAlpha, -0.1f );
	}
	
	public static	void StaticAddTip( string tip, float maxAlpha, float deltaAlpha)
	{
		StaticAddTip( tip, maxAlpha, deltaAlpha, TIPSTYLE.NORMAL );
	}

	public static	void StaticAddTip( string tip, float maxAlpha, float deltaAlpha, TIPSTYLE ts)
	{
		CTip	item = new CTip();
		item.tip	=	tip;
		item.alpha	=	maxAlpha;
		item.deltaAlpha	=	deltaAlpha;
		item.ts		=	ts;
		
		tipsList.Add( item );
		if( instance )	instance.PlayAudio();
	}
	
	public static	void ClearAll()
	{
		tipsList.Clear();
	}
	
	private	void	PlayAudio()
	{
		if( audio )	audio.Play();
	}
	
	void Update () {
		for( int	i=0; i<tipsList.Count; i++ )
		{
			if( tipsList[i].alpha < 0.01f )
			{
				tipsList.Remove( tipsList[i] );
			}
			else
			{
				// Each tip fades by the size of its own step, whatever its sign. The step is per
				// frame, not per second, so fade speed follows frame rate.
				tipsList[i].alpha	=	tipsList[i].alpha-Mathf.Abs(tipsList[i].deltaAlpha);
			}
		}
	}
	
	void OnGUI()
	{
		GUILayout.Space( 100 );
		
		foreach( CTip	ct in tipsList )
		{
			// The previous GUI color is saved so that each tip's alpha is undone after it is
			// drawn.
			Color	cc = GUI.color;
			Color	c = GUI.color;
			c.a = ct.alpha;
			GUI.color = c;

			GUIStyle	gs;
			switch(ct.ts)
			{
			case TIPSTYLE.NORMAL:	gs=style;	break;
			case TIPSTYLE.WARNING:	gs=warningStyle;	break;
			case TIPSTYLE.ERROR:	gs=errorStyle;	break;
			default:	gs = style;	break;
			}
			
			GUILayout.Label( ct.tip,gs );

			GUI.color = cc;
		}
	}
}
