/*
 * Draws a full-screen overlay in originColor whose alpha falls from 1 to 0 over fadeLength seconds
 * after level load, then destroys its texture and itself.
 */
using UnityEngine;

public class CCameraFade : MonoBehaviour {
	public Color originColor;
	public float fadeLength;
	private GameObject fade;
	private Texture2D fadeTexture;
	private float alpha;
	private Rect rect;

	void Awake () {
		fadeTexture = new Texture2D(1,1);
		fadeTexture.SetPixel(0,0,originColor);
		fadeTexture.Apply();
		// The rect is sized once here, so later screen size changes are not followed.
		rect.width = Screen.width;
		rect.height = Screen.height;
	}

	void OnGUI () {
		Color color = GUI.color;
		color.a = alpha;
		GUI.color = color;
		GUI.DrawTexture(rect,fadeTexture);
	}

	void Update () {
		// Alpha is 1 at load and 0.5 at half of fadeLength.
		alpha = Mathf.InverseLerp(fadeLength, 0, Time.timeSinceLevelLoad);
		if(alpha < .01f) {
			Destroy(fadeTexture);
			Destroy(fade);
			Destroy(this);
		}
	}
}
