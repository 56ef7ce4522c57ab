/*
 * Draws a loading screen: an optional full-screen black backdrop, a centered loading image, and a
 * second image to its left spinning at 100 degrees per second. Layout is computed once in Awake
 * from the screen and texture sizes, so both textures must be assigned by then. If startLoading is
 * set, Awake also starts a coroutine that waits delay seconds and then loads nextLevel. Other code
 * can start the same delayed load through LoadWithProgress.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode()]
public class CLoading : MonoBehaviour {

	public Texture	loadingTexture;		// loading at the center.
	public Texture	rotateTexture;		// rotate mark at left.
	public int 		nextLevel;			// loading next level.
	Rect rect;
	Rect rotateRect;
	float angle;
	
	public Texture2D blackBg;	
	public bool startLoading;
	public float delay;
	
	void Awake () {
		// Centers the image. With a 1920-wide screen and a 400-wide texture, x = 0.5 * 1520 = 760.
		rect.x = 0.5f * (Screen.width - loadingTexture.width);
		rect.y = 0.5f * (Screen.height - loadingTexture.height);
		rect.width = loadingTexture.width;
		rect.height = loadingTexture.height;
		
		// Places the spinner flush against the left edge of the loading image, top-aligned with
		// it.
		rotateRect.x = rect.x - rotateTexture.width;
		rotateRect.y = rect.y;
		rotateRect.width = rotateTexture.width;
		rotateRect.height = rotateTexture.height;		
		
		if (startLoading){
			LoadWithProgress(nextLevel, delay);
		}
	}
	
	public void LoadWithProgress(int levelID, float waitTime){
		StartCoroutine(LoadNextLevel(levelID, waitTime));
	}
	
	// Update is called once per frame
	void Update () {
		// RotateAroundPivot takes degrees, so 100 per second gives one turn about every 3.6
		// seconds.
		angle += Time.deltaTime * 100;
	}
	
	void OnGUI () {
		
		if (blackBg){
			Rect r = new Rect(0, 0, Screen.width, Screen.height);			
			GUI.DrawTexture(r, blackBg);
		}
		GUI.DrawTexture(rect, loadingTexture);
		
		// RotateAroundPivot changes GUI.matrix for all later GUI drawing. Restoring the saved
		// matrix afterwards keeps other GUI unrotated.
		Matrix4x4 backup = GUI.matrix;
		GUIUtility.RotateAroundPivot(angle, new Vector2(rotateRect.x + rotateRect.width * 0.5f, rotateRect.y + rotateRect.height * 0.5f));
		GUI.DrawTexture(rotateRect, rotateTexture, ScaleMode.ScaleToFit);
		
		GUI.matrix = backup;
	}

	IEnumerator LoadNextLevel (int levelID, float waitTime) {	
	
		// WaitForSeconds counts scaled time, so with Time.timeScale at 0 the wait does not end.
		yield return new WaitForSeconds(waitTime);
		Application.LoadLevel(levelID);
		
	}
	
}
