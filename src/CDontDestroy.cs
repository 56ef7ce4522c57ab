/*
 * Keeps this object from being destroyed when a new scene loads.
 */
using UnityEngine;

public class CDontDestroy : MonoBehaviour {

	void Awake() {
		DontDestroyOnLoad(this);
	}
}
