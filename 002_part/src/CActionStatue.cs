using UnityEngine;

/// <summary>
/// Holds the figure's per-frame input state; the controller fills only the speed fields, so the
/// time and bodyRoation fields stay at their defaults unless set through the full constructor.
/// </summary>
public class CActionStatue {
	public float upperTime;
	public float lowerTime;
	public float handTime;

	public float upperSpeed;
	public float lowerSpeed;
	public float handSpeed;

	//body
	public float bodyRoation;
	public float bodyRotaionSpeed;

	public float walkSpeed;

	public CActionStatue() {}
	public CActionStatue (float walkSpeed, 
	                      float bodyRotation, float bodyRotationSpeed, 
	                      float upperTime, float lowerTime, float handTime,
	                      float upperSpeed, float lowerSpeed, float handSpeed) {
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
}
