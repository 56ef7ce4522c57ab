/*
 * At startup, switches to the last entry of Screen.resolutions in full screen. It then builds one
 * "widthXheight" label for each supported resolution and preselects the entry equal to the current
 * resolution. Each GUI pass draws a window holding a scrollable one-column selection grid over
 * those labels. The chosen row is kept in index between frames.
 */
using UnityEngine;

using System.IO;

public class CLoadConfFile : MonoBehaviour {
	
	public string conf;
	public GUISkin skin;
	
	Vector2 scrollPosition;
	Rect windowRect;
	
	string[] resolutions;
	int index;
	
	void Start(){
		// Takes the last entry of the list. An empty resolution list would throw here.
		Resolution max = Screen.resolutions[Screen.resolutions.Length - 1];
		Screen.SetResolution(max.width, max.height, true, max.refreshRate);
		
		
		resolutions = new string[Screen.resolutions.Length];
		for (int i = 0; i < resolutions.Length; i ++){
			// If no entry equals currentResolution, index stays 0 and the first row is
			// highlighted.
			if (Screen.resolutions[i].Equals(Screen.currentResolution)){
				index = i;				
			}
			resolutions[i] = Screen.resolutions[i].width.ToString() +"X"+ Screen.resolutions[i].height.ToString();
		}
		
		if (!File.Exists(Application.dataPath + "/" + conf)){
			
		}
	}
		
	void OnGUI () {
		// Load the skin for the mainscene.
		GUI.skin = skin;
		// windowRect starts as an all-zero Rect. GUILayout.Window sizes it to fit the layout, and
		// the returned rect is stored for the next pass.
		windowRect = GUILayout.Window(0, windowRect, DoConfWindow, CResource.ID_STRING_CONFIG_WINDOW, GUILayout.Width(200));
	}
	
	void DoConfWindow (int windowID) {
		GUILayout.Label(CResource.ID_STRING_CONFIG_RESOLUTION);
		scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.Height(200));
		index = GUILayout.SelectionGrid(index, resolutions, 1);
		GUILayout.EndScrollView();
		GUILayout.BeginHorizontal();
		GUILayout.EndHorizontal();
		
	}
	
	void ReadConfig(){
	}
}
