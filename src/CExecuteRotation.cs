/*
 * Turns the body about its local up axis at the speed given by the root CActionController while
 * that controller is enabled, and writes the resulting local yaw into its statue; Reset restores
 * the configured local rotation.
 */
using UnityEngine;

public class CExecuteRotation : MonoBehaviour {
	
	public	Vector3	localResetEularAngler;
	
	private	CActionController observer;
	
	public	void	Awake()
	{
		observer	=	transform.root.GetComponent( typeof( CActionController ) ) as CActionController;
	}
	
	public	void	Start(){
	}
	
	public	void	Reset(){
		transform.localRotation = Quaternion.Euler( localResetEularAngler );
	}
	
	public	void	Update()
	{
		if( observer && observer.enabled )
		{
			transform.Rotate( Vector3.up * observer.GetBodyRotationSpeed() * Time.deltaTime );
			observer.statue.bodyRoation = transform.localEulerAngles.y;
		}
	}	
}
