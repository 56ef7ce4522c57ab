/*
 * Slows the owning player's actions while this point is within range of any collider on the chosen
 * layers, then eases the speed back toward normal.
 */
using UnityEngine;

/*
 * 触碰到障碍物，减缓机械手运动
 */
public class CTouchTerrain : MonoBehaviour
{
	public LayerMask layerMask;//设定要触碰的物体的层
	public float range=1.5f;
	public float touchedFactor=0.2f;

	private CActionController cac;

	// Use this for initialization
	void Start ()
	{
		cac=transform.root.GetComponent(typeof(CActionController)) as CActionController;
	}
	//放到FixUpdate里，因为物理操作在里面执行
	void FixedUpdate ()
	{
		//当前位置与某个层的一个物体之间距离小于range的时候
		if(Physics.CheckSphere(transform.position,range,layerMask))
			cac.actionFactor=touchedFactor;//切碰到地形，减慢动作速度
		else
			cac.actionFactor=Mathf.Lerp(cac.actionFactor,1.0f,Time.deltaTime);
	}
}
