/*
 * Spins the object about its vertical axis at rotSpeed degrees per second, but only while a camera
 * can see it.
 */
using UnityEngine;

public class CEnterPoint : MonoBehaviour {

	public	float	rotSpeed;
	private	bool	toggle;
	
	void OnBecameVisible(){
		toggle	=	true;
	}
	
	void OnBecameInvisible(){
		toggle	=	false;
	}
	

	void Update () {
		if( ! toggle )	return;
		transform.Rotate( Vector3.up * Time.deltaTime * rotSpeed );
	}
}
