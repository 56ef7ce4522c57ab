/*
 * Attaches to a target and renders a reverse-facing view twice a second instead of every frame.
 */
using UnityEngine;

/*
 * 靠近目标，跟随目标的摄像机
 */
public class CSideCamera : MonoBehaviour
{
	private Transform targetTransform;

	public void Awake()
	{
		// Disabled so it only draws through the explicit Render calls.
		camera.enabled=false;
	}
	public void SetTarget(Transform trans)
	{
		transform.parent=trans;
		transform.localPosition=Vector3.zero;
		// Sits at the target's origin, turned 180 degrees about Y.
		transform.localEulerAngles=new Vector3(0,180.0f,0);
		//循环执行
		InvokeRepeating("IntervalRender",0,0.5f);
	}
	public void IntervalRender()
	{
		camera.Render();
	}
}
