/*
 * Turns player input into speeds on a shared CActionStatue and hands them back, scaled, as arm,
 * body and track values. Start reads capacity and speed tables from CPlayerInfo. Under USER
 * control, Update then writes arm, rotation and track values into statue each frame, tunes engine
 * pitch to the fastest moving part and picks an operation speed level from an axis. GetArmSpeed,
 * GetBodyRotationSpeed and the torque properties multiply those stored values by the current level
 * or walk speed. RecordAnimationTime stores part times that the pitch check reads, and Start must
 * run before anything that touches cpi.
 */
using UnityEngine;

public partial class CActionController : MonoBehaviour {

	/// <summary>
	/// Multiplier for every track and rotation torque property; Start and SwitchWalkAndRotSpeed
	/// overwrite it with the max or min value from CPlayerInfo.
	/// </summary>
	public float walkAndRotationSpeed = 20.0f;
	/// <summary>
	/// Scales every input axis; CCapTouchTerrain lowers it while touching terrain and eases it back
	/// toward 1.
	/// </summary>
	public float actionFactor = 1.0f;
	public float sharkFactor = 100.0f;
	public CGUITip guiTip;
	//挖掘机状态
	public CActionStatue statue;
	/// <summary>
	/// Set by SkipTo; under COMPUTER control Update ends the frame early once statue equals it.
	/// </summary>
	public CActionStatue targetStatue;
	//控制者
	public CONTROLLER controller;
	//权限
	private CPlayerInfo cpi;
	//低速高速行走
	public WALKANDROTATION walkAndRotation;
	//操作速度
	public int operSpeedIndex;
	//Sphere Dir
	public GameObject fSphere;
	public GameObject bSphere;
	//Earth Amount
	public float dirtAmount;
	//Capacity Ratio
	private float cap;
	public GameObject engineObject;
	private CEngineAudio engineSE;
	public ParticleEmitter smokingParticle;
	// Use this for initialization
	public void Start () {
		// cpi is assigned only here, and every speed getter and switch reads it, so nothing may
		// call them before Start.
		cpi = GetComponent(typeof(CPlayerInfo)) as CPlayerInfo;
		if(engineObject) {
			engineSE= engineObject.GetComponent(typeof(CEngineAudio)) as CEngineAudio;
		}
		// A capacity such as "1.2m3" loses its unit and parses with the invariant culture to 1.2
		// on any locale; Parse throws if the rest is not a number.
		string capacity = cpi.capacity.Replace("m3","");
		cap = float.Parse(capacity, System.Globalization.CultureInfo.InvariantCulture);
		SwitchWalkAndRotSpeed(WALKANDROTATION.MAX);
		// The argument-free overload steps operSpeedIndex from 0 to 1, or wraps to 0 when the
		// table has at most one entry, and sets no volume.
		SwitchOperationSpeed();

	}
	
	// Update is called once per frame
	public void Update () {
		switch(controller) {
		case CONTROLLER.USER:
			if(Input.GetButtonDown("HydraSafe")) {
				statue.hydraSafe = !statue.hydraSafe;
			}
			// While hydraSafe is off, all speeds are zeroed and the frame returns before
			// ShowGuideWheel runs.
			if(!statue.hydraSafe) {
				statue.ResetAllSpeed();
				return;
			}
			if(Input.GetButtonDown("SwitchFanZheng")) {
				// Speeds are cleared before the mode flips so no motion carries over into the
				// swapped axis mapping.
				statue.ResetAllSpeed();
				statue.isAntiOperation = !statue.isAntiOperation;
			}
			
			statue.upperSpeed = Input.GetAxis("UpperArm") * actionFactor;
			statue.handSpeed = Input.GetAxis("HandArm") * actionFactor;
			// Anti mode swaps which axis drives body rotation and lower arm, and both become
			// negated.
			if(statue.isAntiOperation) {
				statue.bodyRotaionSpeed = -Input.GetAxis("LowerArm") * actionFactor;
				statue.lowerSpeed = -Input.GetAxis("BodyRotate") * actionFactor;
			}else {
				statue.lowerSpeed = -Input.GetAxis("LowerArm") * actionFactor;
				statue.bodyRotaionSpeed = Input.GetAxis("BodyRotate") * actionFactor;
			}
			
			//控制声音使其能与速度一致
			if(engineSE) {
				// Pitch follows the largest absolute speed, skipping a part whose recorded time
				// equals one of the values checked for it; body rotation has no such check.
				float maxSpeed = 0;
				float speed = Mathf.Abs(statue.upperSpeed);
				if(speed != 0 && statue.upperTime != -2.0f && statue.upperTime != 2.0f) {
					if(maxSpeed < speed) maxSpeed = speed;
				}
				speed = Mathf.Abs(statue.lowerSpeed);
				if(speed != 0 && statue.lowerTime != 0 && statue.lowerTime != 2.0f) {
					if(maxSpeed < speed) maxSpeed = speed;
				}
				speed = Mathf.Abs(statue.handSpeed);
				if(speed != 0 && statue.handTime != 0 && statue.handTime != 2.0f)  {
					if(maxSpeed < speed) maxSpeed = speed;
				}
				speed = Mathf.Abs(statue.bodyRotaionSpeed);
				if(speed != 0) {
					if(maxSpeed < speed) maxSpeed = speed;
				}
				// Dividing by actionFactor undoes the scaling, so pitch runs from 1 to 1.8: a full
				// axis with actionFactor 0.2 gives 0.2*0.8/0.2 = 0.8, pitch 1.8.
				engineSE.SetPitch(1 + maxSpeed*0.8f/actionFactor);
			}
			statue.leftTorque = -Input.GetAxis("Horizontal") * actionFactor;
			statue.rightTorque = -Input.GetAxis("Vertical") * actionFactor; 
			if(Input.GetButtonUp("SwitchWalkSpeed")) {
				SwitchWalkAndRotSpeed();
			}
			
			float value = Input.GetAxis("SwitchOperSpeed");
			// The axis maps from -1..1 to 0..1, then onto the table range with truncation: with 4
			// entries, value 0 gives Lerp(0,3,0.5)=1.5, index 1; index 3 needs the axis exactly at
			// 1.
			int valueIndex = (int)Mathf.Lerp(0, cpi.operationSpeed.Length-1, (value+1)/2.0f);
			SwitchOperationSpeed(valueIndex);
			break;
		case CONTROLLER.COMPUTER:
			// When statue equals targetStatue the frame ends here, skipping ShowGuideWheel.
			if(statue == targetStatue)
				return;
			break;
		case CONTROLLER.BANNER:
			statue.ResetAll();
			break;
		}
		ShowGuideWheel();
	}


	public float GetArmSpeed(PART p) {
		float speed = 0;
		switch(p) {
		case PART.UPPER:
			speed = statue.upperSpeed;
			break;
		case PART.LOWER:
			speed = statue.lowerSpeed;
			break;
		case PART.HAND:
			speed = statue.handSpeed;
			break;
		default:
			speed = 0;
			break;
		}
		// Arm speed scales by the current level's entry; an empty table returns the raw speed.
		if(cpi.operationSpeed.Length > 0) { 
			
			return speed*cpi.operationSpeed[operSpeedIndex];
		}
		return speed;
	}

	public float GetBodyRotationSpeed() {
		if(cpi.operationSpeed.Length > 0) {
			// Body rotation takes an extra factor of 30 on top of the level's entry.
			return statue.bodyRotaionSpeed* cpi.operationSpeed[operSpeedIndex] * 30.0f;
		}
		return statue.bodyRotaionSpeed ;
	}

	public float LeftWheelTorque {
		get {
			return statue.leftTorque * walkAndRotationSpeed;
		}
	}
	public float RightWheelTorque {
		get {
			return statue.rightTorque * walkAndRotationSpeed;
		}
	}

	public float MotorTorque {
		get {
			return statue.walkSpeed * walkAndRotationSpeed;
		}
	}

	public float RotateTorque {
		get {
			return statue.rotateSpeed * walkAndRotationSpeed;
		}
	}

	/// <summary>
	/// Does nothing when already at the given state; otherwise hands control to COMPUTER.
	/// </summary>
	public void SkipTo(CActionStatue statue) {
		if(this.statue == statue) {
			return;
		}
		targetStatue = statue;
		controller = CONTROLLER.COMPUTER;
	}

	public void ResetMachine() {
		// Sends Reset to this object and its children, then restores max walk speed and level 0,
		// whose engine volume is 0.5.
		BroadcastMessage("Reset");
		SwitchWalkAndRotSpeed(WALKANDROTATION.MAX);
		SwitchOperationSpeed(0);
	}
	
	/// <summary>
	/// Stores the times read by Update's pitch check; other parts are ignored.
	/// </summary>
	public void RecordAnimationTime(PART p, float time) {
		switch(p) {
		case PART.UPPER:
			statue.upperTime = time;
			break;
		case PART.LOWER:
			statue.lowerTime = time;
			break;
		case PART.HAND:
			statue.handTime = time;
			break;
		}
	}
	
	
	
	public void SwitchWalkAndRotSpeed() {
		walkAndRotation = walkAndRotation == WALKANDROTATION.MAX? WALKANDROTATION.MIN: WALKANDROTATION.MAX;
		SwitchWalkAndRotSpeed(walkAndRotation);
	}

	public void SwitchWalkAndRotSpeed(WALKANDROTATION walkAndRotation) {
		// Any value other than MAX or MIN leaves walkAndRotationSpeed unchanged.
		this.walkAndRotation = walkAndRotation;
		switch(walkAndRotation) {
		case WALKANDROTATION.MAX:
			walkAndRotationSpeed = cpi.maxWalkAndRotSpeed;
			break;
		case WALKANDROTATION.MIN:
			walkAndRotationSpeed = cpi.minWalkAndRotSpeed;
			break;
		}
	}

	public void SwitchOperationSpeed() {
		operSpeedIndex++;
		if(operSpeedIndex >= cpi.operationSpeed.Length) {
			operSpeedIndex = 0;
		}
	}

	public void SwitchOperationSpeed(int index) {
		operSpeedIndex = index;
		// Volume rises 0.1 per level from 0.5, on the engine's sound when there is one.
		if(engineSE) engineSE.SetVolume(.5f + index*.10f);
	}

	public void ShowGuideWheel() {
		// A rotation strictly between 90 and 270, e.g. 180, shows the front sphere; the tip is
		// added only when the front sphere was hidden, so it fires once per switch.
		if(statue.bodyRoation > 90 && statue.bodyRoation < 270) {
			if(fSphere && fSphere.active == false) {
				guiTip.AddTip(CResource.ID_STRING_TIP_FRONTGUIDEWHEEL);
			}
			if(fSphere)
				fSphere.active = true;
			if(bSphere)
				bSphere.active = false;
		} else {
			// The back tip likewise appears only on the frame the front sphere goes from shown to
			// hidden.
			if(fSphere && fSphere.active == true) {
				guiTip.AddTip(CResource.ID_STRING_TIP_BACKGUIDEWHEEL);
			}
			if(fSphere)
				fSphere.active = false;
			if(bSphere)
				bSphere.active = true;
		}
	}

	//Earth Amount
	public void DirtAmount(int amount) {
		// Each unit of amount is a fifth of capacity: amount 3 with cap 1.2 gives 0.72, and amount
		// 5 gives the full 1.2.
		dirtAmount = amount * 0.2f * cap;
	}

	public void SkipToTransform(Transform t) {
		transform.position = t.position;
		transform.rotation = t.rotation;
		// Pose is copied first, then the reset clears speeds and levels at the new spot.
		ResetMachine();
	}

	//inteface for StartButton
	public void StartEngineSE() {
		if(engineSE) engineSE.EngineStart();
		smokingParticle.emit = true;
	}

	public void StartShark(Vector3 sharkDirection) {
		// Torque is the direction scaled by sharkFactor, so its length sets the strength.
		rigidbody.AddTorque(sharkDirection * sharkFactor);
	}
}
