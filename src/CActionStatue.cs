/*
 * Holds one snapshot of a character's motion state: timers, arm angles, per-segment speeds, body
 * rotation, walk and rotate speeds, left and right torques, plus two hydra flags. Instances are
 * built empty or from nine values, zeroed either speeds-only or more broadly, and compared field
 * by field through == and !=.
 */
using UnityEngine;

// 动作状态 描述角色的各种运动状态
[System.Serializable]
public class CActionStatue {
	public float upperTime = 0;
	public float lowerTime = 0;
	public float handTime = 0;
	public float upperArmAngle = 0;
	public float lowerArmAngle = 0;
	public float handArmAngle = 0;

	// 上半身摆动的状态，上半身，下半身，手
	public float upperSpeed = 0;
	public float lowerSpeed = 0;
	public float handSpeed = 0;
	public float bodyRoation = 0;
	public float bodyRotaionSpeed = 0;
	public float walkSpeed = 0;
	public float rotateSpeed = 0;
	public float leftTorque = 0;
	public float rightTorque = 0;

	public bool hydraSafe = false;			//hydra的安全保护 自动条开始进行动作之前 需做的检查
	public bool isAntiOperation = false;	//hydra的反检查 比如人在跑步的时候 还在进行左右交替摆动 则进入反检查 在此时放松手柄

	public CActionStatue ()
	{
	}

	/// <summary>
	/// Arm angles, rotateSpeed, the torques and both flags keep their defaults; parameter order
	/// differs from field order, so the second argument lands in bodyRoation.
	/// </summary>
	public CActionStatue (float walkSpeed, float bodyRotation, float bodyRotationSpeed, float upperTime, float lowerTime, float handTime, float upperSpeed, float lowerSpeed, float handSpeed)
	{
		this.walkSpeed = walkSpeed;
		this.bodyRoation = bodyRotation;
		this.bodyRotaionSpeed = bodyRotationSpeed;
		this.upperTime = upperTime;
		this.lowerTime = lowerTime;
		this.handTime = handTime;
		this.upperSpeed = upperSpeed;
		this.lowerSpeed = lowerSpeed;
		this.handSpeed = handSpeed;
	}

	// 只重置speed
	public void ResetAllSpeed ()
	{
		this.upperSpeed = 0;
		this.lowerSpeed = 0;
		this.handSpeed = 0;
		this.bodyRotaionSpeed = 0;
		this.walkSpeed = 0;
		this.rotateSpeed = 0;
		this.leftTorque = 0;
		this.rightTorque = 0;
	}

	/// <summary>
	/// Clears speeds and torques through ResetAllSpeed, then the three timers and bodyRoation; arm
	/// angles and both flags are left unchanged.
	/// </summary>
	public void ResetAll ()
	{
		ResetAllSpeed ();
		this.upperTime = 0;
		this.lowerTime = 0;
		this.handTime = 0;
		this.bodyRoation = 0;
		this.leftTorque = 0;
		this.rightTorque = 0;
	}

	// 动作的对比, 不包括角度和力矩
	public static bool operator == (CActionStatue c1, CActionStatue c2)
	{
		// The same reference, including two nulls, counts as equal before any field is read.
		if (ReferenceEquals (c1, c2))
			return true;
		// Exactly one null is unequal, so the field reads below never dereference null.
		if (ReferenceEquals (c1, null) || ReferenceEquals (c2, null))
			return false;
		// Floats are compared exactly, so 0.1f and 0.1000001f differ; arm angles, torques and
		// flags are not compared.
		if (c1.upperTime != c2.upperTime)
			return false;
		if (c1.lowerTime != c2.lowerTime)
			return false;
		if (c1.handTime != c2.handTime)
			return false;
		if (c1.upperSpeed != c2.upperSpeed)
			return false;
		if (c1.lowerSpeed != c2.lowerSpeed)
			return false;
		if (c1.handSpeed != c2.handSpeed)
			return false;
		if (c1.bodyRoation != c2.bodyRoation)
			return false;
		if (c1.bodyRotaionSpeed != c2.bodyRotaionSpeed)
			return false;
		if (c1.walkSpeed != c2.walkSpeed)
			return false;
		if (c1.rotateSpeed != c2.rotateSpeed)
			return false;
		return true;
	}

	public static bool operator != (CActionStatue c1, CActionStatue c2)
	{
		return !(c1 == c2);
	}
}
