/*
 * Loads levelName when a collider on layer 11 enters this trigger.
 */
using UnityEngine;

public class CCollideLoadLevel : MonoBehaviour {
	public string levelName;
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.layer == 11) {
			Application.LoadLevel(levelName);
		}
	}
}
