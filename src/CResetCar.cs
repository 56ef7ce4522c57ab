/*
 * Destroys the parent of any collider on carLayer that enters this trigger; the default of -1
 * matches no layer.
 */
using UnityEngine;

public class CResetCar : MonoBehaviour {
	public int carLayer = -1;
	
	void OnTriggerEnter(Collider other){
			if (other.gameObject.layer ==carLayer)
			{
				Destroy(other.transform.parent.gameObject);	
			}
			
	}
}
