/*
 * Switches this object's Projector on and off every intervalTime seconds, starting with an
 * immediate flip at Start.
 */
using UnityEngine;

public class CIntervalToggle : MonoBehaviour {
	
	public 	float		intervalTime;
	private	Projector	projector;
	
	void Start () {
		projector = gameObject.GetComponent(typeof(Projector)) as Projector;
		
		InvokeRepeating( "ToggleGameObject",0f,intervalTime );
	}
	
	void Update () {
	}
	
	void ToggleGameObject()
	{
		projector.enabled = !projector.enabled;
	}
}
