/*
 * Exposes the walking speed stored in statue as a read-only CActionController property; it has no
 * setter.
 */
using UnityEngine;

public partial class CActionController : MonoBehaviour {
	public float WalkSpeed {
		get{ return statue.walkSpeed; }
	}
}
