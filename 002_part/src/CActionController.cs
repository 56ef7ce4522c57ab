using UnityEngine;

public class CActionController : MonoBehaviour {
	CActionStatue statue;

	public void Start() {
		// Must run before any Update reads statue, or the getters throw on a null reference.
		statue = new CActionStatue ();

	}

	public void Update() {
		// Axes return values in -1..1; the axis names must exist in the input settings or GetAxis
		// throws.
		statue.upperSpeed = Input.GetAxis ("UpperArm");
		statue.lowerSpeed = Input.GetAxis ("LowerArm");
		statue.handSpeed = Input.GetAxis ("HandArm");
		statue.bodyRotaionSpeed = Input.GetAxis ("BodyRotate");
		statue.walkSpeed = Input.GetAxis ("Vertical");
	}

	public float GetArmSpeed(PART p) {
		float ret = 0.0f;
		switch (p) {
		case PART.UPPER:
			ret = statue.upperSpeed;
			break;
		case PART.LOWER:
			ret = statue.lowerSpeed;
			break;
		case PART.HAND:
			ret = statue.handSpeed;
			break;
		// An unlisted part yields zero speed, freezing that animation.
		default:
			ret = 0.0f;
			break;
		}
		return ret;
	}

	public float GetBodyRotationSpeed() {
		return statue.bodyRotaionSpeed;
	}

	public float WalkSpeed {
		get{ return statue.walkSpeed; }
	}
}
