/*
 * Draws a solid sphere in the given color and radius at this object's position in the editor view.
 */
using UnityEngine;

public class CDrawGizmos : MonoBehaviour {
	public Color color;
	public float radius;

	void OnDrawGizmos() {
		Gizmos.color = color;
		Gizmos.DrawSphere(transform.position, radius);
	}
}
