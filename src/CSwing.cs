/*
 * Kicks the rigidbody with a torque about its local Z axis about once every intervals seconds.
 */
using UnityEngine;

/*
 * 设置关节快摆动的脚本
 */
public class CSwing : MonoBehaviour
{
	private float timer=0;
	public float intervals=0.5f;//两次力矩的间隔时间
	public float forceFactor=200.0f;//力矩的大小
		
	public void FixedUpdate ()
	{
		timer+=Time.deltaTime;
		if(timer>intervals)
		{
			// The timer is reset to zero, so any time past the interval is dropped.
			timer=0;
			rigidbody.AddRelativeTorque(Vector3.forward*forceFactor);
		}
	}
}
