/*
 * Each physics step it checks for layerMask colliders within range. If any are found, the digger
 * may not pour and the parent's collider ignores every object tagged DiggedMound; otherwise
 * pouring is allowed and those collisions are restored.
 */
using UnityEngine;



public class CTriggerRange : MonoBehaviour {
	public ParticleEmitter pe;
	public CDigger digger;
	public LayerMask layerMask;
	
	public float range = 1.5f;	
	GameObject[] gameObjects;	
	
	void Awake()
	{
		gameObjects = GameObject.FindGameObjectsWithTag("DiggedMound");	
		IgoneCollision(true);
	}
	
	void OnEnable(){
	     gameObjects = GameObject.FindGameObjectsWithTag("DiggedMound");
	}
	
	void FixedUpdate () {

		if( 	Physics.CheckSphere(transform.position,range,layerMask)) {
				digger.canPour=false;		
			IgoneCollision(true);
		}else {
				digger.canPour = true;
			IgoneCollision(false);
		}
	}
	
	void IgoneCollision(bool ignore){
		for (int i=0; i < gameObjects.Length; i++) {
			// Tagged objects without a collider are skipped.
			if (gameObjects[i].collider){			
				Physics.IgnoreCollision(transform.parent.collider,gameObjects[i].collider,ignore);
			}
		}
	}
}
