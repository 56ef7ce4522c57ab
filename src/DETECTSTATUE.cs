using System;
using UnityEngine;
//////////////////////////////////////////////////////////////////////////
[Serializable]
public class DETECTSTATUE{
    public CActionStatue targetStatue = null;//存储要检测的状态
    public int upperSubScore = 0;//上手没做动作而少增加的分数
    public int lowerSubScore = 0;//下手没做动作而少增加的分数
    public int handSubScore = 0;//手伸直时少增加的分数
    public int rotationSubScore = 0;//身体转向时少增加的分数
    public int bodyRotationSubScore = 0;//手背面转过来少增加的分数
    public int distanceSubScore = 0;//该动作在第一步没到指定位置的扣分
	public float subScore = 0;//技术动作分数
	/// <summary>
	/// With both distances left at zero, the range is empty.
	/// </summary>
	public float minDistance = 0.0f;//距离最小值
	public float maxDistance = 0.0f;//距离最大值
	/// <summary>
	/// An end statue does not move on to the next statue automatically.
	/// </summary>
	public bool isEndStatue = false; // this statue will not goto next statue forcely
	/// <summary>
	/// These flags choose which of the checks matching the scores above are applied.
	/// </summary>
	public bool adjustUpper = true;
	public bool adjustLower = true;
	public bool adjustHand = true;
	public bool adjustRotation = true;
	public bool adjustBodyRotation = true;
	public bool adjustDistance = true;
}//end class
