using UnityEngine;

public class CRenderIntervals : MonoBehaviour {

  public float intervals = 0.2f;

  // Use this for initialization
  void Start() {
  }

  /// <summary>
  /// The camera draws only on a timer instead of every frame; 0.2 gives about five renders a
  /// second.
  /// </summary>
  void OnEnable() {
    if (camera) {

      // disable real render
      camera.enabled = false;

      // invoke
      InvokeRepeating("RenderWithInterval", 0, intervals);
    }
  }

  /// <summary>
  /// Normal rendering comes back when this component is turned off.
  /// </summary>
  void OnDisable() {
    if (camera) {

      // enable real render
      camera.enabled = true;

      // cancel repeat invoke
      CancelInvoke("RenderWithInterval");
    }
  }

  void RenderWithInterval() {
    camera.Render();
  }
}
