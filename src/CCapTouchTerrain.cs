/*
 * Each physics step tests a capsule along the local right axis against layerMask; on contact the
 * root controller's actionFactor drops to touchedFactor, otherwise it eases back toward 1.
 */
using UnityEngine;

public class CCapTouchTerrain : MonoBehaviour {
	public LayerMask layerMask;
	public float radius = 1.5f;
	public float length = .5f;
	private CActionController cac;

	public float touchedFactor = .2f; 

	// Use this for initialization
	void Start () {
		cac=transform.root.GetComponent(typeof(CActionController)) as CActionController;
	}
	void FixedUpdate () {
		if(Physics.CheckCapsule(transform.position + length * transform.right,transform.position - length * transform.right, radius, layerMask)) {
			cac.actionFactor = touchedFactor;
		} else {

			// With deltaTime 0.02, a factor of 0.2 rises to 0.2+0.8*0.02 = 0.216 in one step.
			cac.actionFactor = Mathf.Lerp(cac.actionFactor, 1.0f, Time.deltaTime);
		}
	}
}
