/*
 * Eases this camera toward the target's position and rotation after all Updates. It covers speed
 * times deltaTime of the remaining gap each frame. For example, speed 2 at 0.02 s closes 4% of the
 * gap. SetTarget must be called before the first LateUpdate.
 */
using UnityEngine;

public class CSelectCamera : MonoBehaviour
{
	private Transform targetTransform;
	
	public float speed;

    private void LateUpdate()
    {
        transform.position = Vector3.Lerp( transform.position, targetTransform.position, speed * Time.deltaTime );
        transform.rotation = Quaternion.Slerp( transform.rotation, targetTransform.rotation, speed * Time.deltaTime );
    }
	
	public void SetTarget( Transform trans )
	{
	    targetTransform = trans;
	}
}
