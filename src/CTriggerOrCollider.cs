/*
 * Logs the contact count of each collision; trigger entries are received and ignored.
 */
using UnityEngine;

public class CTriggerOrCollider : MonoBehaviour {
	
	void OnCollisionEnter(Collision collision) {
		Debug.Log(collision.contacts.Length);
	}
	
	
	void OnTriggerEnter(Collider other)
	{
	}
}
