/*
 * Draws a small GUI window placed offset pixels in from the screen's top-right corner, showing
 * renderTexture stretched over textureRect. The window title is one of two resource strings,
 * chosen by whether the main camera is tagged DirverCamera.
 */
using UnityEngine;

public class CLittleView : MonoBehaviour {
	
	public	GUIStyle windowStyle;
	public	Texture	renderTexture;
	public	Rect	windowRect;
	public	Vector2	offset;
	public	Rect	textureRect;
	public	Vector2	offset1;
	public	Texture	hydraSafeTexture;

	private	CActionController ac;
	
	void	Awake(){
		// Positions are worked out once in Awake from the screen size at that moment. For example,
		// an 800-pixel-wide screen, a 200-wide window and an x offset of 10 give x = 590.
		windowRect.x	=	Screen.width - windowRect.width - offset.x;
		windowRect.y	= offset.y;
		textureRect.x	= offset1.x;
		textureRect.y	= offset1.y;
	}

	void	OnGUI(){
		string	viewString = CResource.ID_STRING_DIRVERCAMERA;//"驾驶窗口观察";
		if( CMainSceneController.instance.mainCamera.tag=="DirverCamera" )	viewString = CResource.ID_STRING_OUTSIDECAMERA;//"外部镜头观察";
		// The fixed window ID 34 identifies this window to the immediate-mode GUI from frame to
		// frame.
		GUI.Window( 34,windowRect, DoViewWindow, viewString, windowStyle );
	}
	
	void DoViewWindow( int windowID ){
		GUI.DrawTexture( textureRect, renderTexture, ScaleMode.StretchToFill, false );
	}
}
