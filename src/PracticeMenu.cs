/*
 * Shows another fading menu page with a left image, a banner, a scrollable detail image and three
 * buttons. Hovering a button chooses the image through its tooltip, and clicking the third button
 * quits the application.
 */
using UnityEngine;

public class PracticeMenu : MonoBehaviour
{
	public float fadeSpeed = 0.3f;
	
	public Texture leftTexture;
	
	public Texture topTexture;
	
	public GUIStyle buttonStyle;
	
	public Texture[] detailTextures;
	
	Color currColor;
	Vector2 scrollPosition;
	string tip;
	Texture detailTexture;
	float fadeDir = 1.0f;
	void Awake() {
		// The starting alpha is 0 and is pushed into GUI.color on every OnGUI pass.
		currColor = GUI.color;
		currColor.a = 0;
		GUI.color = currColor;
	}
	
	void Update() {
		if(currColor.a < 1.0f) {
			// Each frame adds fadeSpeed times deltaTime; at 0.3 the page is opaque after roughly
			// 3.3 seconds, possibly just over 1.
			currColor.a += fadeDir * fadeSpeed * Time.deltaTime;
		}
	}
	
	void OnGUI() {
		GUI.color = currColor;
		GUILayout.BeginHorizontal();
		
		GUILayout.Label(leftTexture, GUILayout.Width(leftTexture.width));
		
		GUILayout.BeginVertical();
		GUILayout.Space(20);
		GUILayout.Label(topTexture, GUILayout.Height(topTexture.height));
		
		// Scroll height is the screen height minus the banner height and 80 pixels.
		scrollPosition = GUILayout.BeginScrollView(scrollPosition, false, false, GUILayout.Height(Screen.height-topTexture.height-80));
		
		// Tips "1", "2" and "3" choose detailTextures entries 0, 1 and 2; an unmatched tip leaves
		// the image as it was, empty at first.
		switch(tip) {
		case "1":
			detailTexture = detailTextures[0];
			break;
		case "2":
			detailTexture = detailTextures[1];
			break;
		case "3":
			detailTexture = detailTextures[2];
			break;
			
		}
		
		GUILayout.BeginHorizontal();
		
		GUILayout.FlexibleSpace();
		
		GUILayout.Label(detailTexture);
		
		GUILayout.FlexibleSpace();
		
		GUILayout.EndHorizontal();
		
		GUILayout.EndScrollView();
		
		GUILayout.BeginHorizontal();
		
		GUILayout.FlexibleSpace();
		
		// The first two buttons' click results go unread, so they serve only as tooltip sources
		// "1" and "2".
		GUILayout.Button(new GUIContent("基础入门","1"), buttonStyle);
		
		GUILayout.FlexibleSpace();
		
		GUILayout.Button(new GUIContent("模拟考试","2"), buttonStyle);
		
		GUILayout.FlexibleSpace();
		
		if(GUILayout.Button(new GUIContent("实考","3"), buttonStyle)) {
			Application.Quit();
		}
		
		GUILayout.FlexibleSpace();
		
		GUILayout.EndHorizontal();
		
		GUILayout.Space(20);
		GUILayout.EndVertical();
		
		GUILayout.EndHorizontal();
		
		
		// Reading the tooltip after the buttons and ignoring empty ones keeps the image of the
		// last hovered button.
		if(GUI.tooltip.Length != 0) {
			tip = GUI.tooltip;
		}
		
		
	}
}
