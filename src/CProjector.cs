/*
 * Copies the target's position onto this object every frame. SetTarget must be called before the
 * first Update.
 */
using UnityEngine;

public class CProjector : MonoBehaviour {
  private Transform targetTransform;

  void Update() {
    transform.position = targetTransform.position;
  }

  public void SetTarget( Transform trans ) {
    targetTransform = trans;
  }
}
