using UnityEngine;

public enum PART { UPPER, LOWER, HAND };

public class CExecuteAction : MonoBehaviour {

	public CActionController observer;
	public PART part;

	public void Start() {
		if (animation) {
			animation.Stop ();
		}
	}

	public void Update() {
		if (animation) {
			// Negative axis values play the clip backwards, zero pauses it.
			animation ["Default"].speed = observer.GetArmSpeed (part);
			animation.Play ();
		}
	}
}
