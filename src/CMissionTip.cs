/*
 * Shows one shared mission tip at the bottom center of the screen. The static NewMissionString and
 * EmptyMission set or clear the text for every instance at once. OnGUI draws the text in a
 * fixed-size area only while it is non-null.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class CMissionTip : MonoBehaviour {
	
	public GUIStyle labelStyle;
	public Vector2 offset;	// 里边界的偏移
	
	static string tipString;
	Rect rect;
	
	public static void NewMissionString(string str){
		tipString = str;
	}
	
	public static void EmptyMission(){
		tipString = null;
	}
	
	void Awake(){
		// Uses the style's fixed size to center the box horizontally, with its bottom 10 pixels
		// above the screen bottom. The rect is computed once in Awake.
		rect.x = (Screen.width - labelStyle.fixedWidth) * 0.5f;
		rect.y = Screen.height - labelStyle.fixedHeight - 10;
		rect.width = labelStyle.fixedWidth;
		rect.height = labelStyle.fixedHeight;
		
	}
	
	void OnGUI () {
		
		// gui
		if (tipString != null){
			GUILayout.BeginArea(rect);
			GUILayout.Label(tipString, labelStyle, GUILayout.Width(labelStyle.fixedWidth), GUILayout.Height(labelStyle.fixedHeight));
			GUILayout.EndArea();
		}
	}
}
