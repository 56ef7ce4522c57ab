/*
 * Each frame, once the level nextLevel has streamed in and can be loaded, loads it after delayTime
 * seconds in the current level, or at once when the "UpperArm" axis reads exactly 1.
 */
using UnityEngine;

public class CLoadNextLevel : MonoBehaviour {
	
	public int nextLevel;
	public float delayTime;
	private float progress;
	
	
	public void Update () {
			
		// In its own target level the script does nothing.
		if (nextLevel == Application.loadedLevel){
			return;
		}
		
		progress = Application.GetStreamProgressForLevel(nextLevel);
		if (Application.CanStreamedLevelBeLoaded(nextLevel)){
			if ((Time.timeSinceLevelLoad > delayTime) || (Input.GetAxisRaw("UpperArm") == 1.0f)){
				Application.LoadLevel(nextLevel);
			}
		}
	}
}
