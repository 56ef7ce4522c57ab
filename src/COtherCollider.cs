/*
 * Handles hits from objects on layer 9 without moving or removing itself. On each hit it shows a
 * collision tip, spawns a floating score text facing out from the main camera, sends AddScore with
 * subScore to the hitter's root, and plays its sound. Awake finds the controller through the
 * GameController tag, so that object must exist when this one loads.
 */
using UnityEngine;

[RequireComponent (typeof (AudioSource))]
public class COtherCollider : MonoBehaviour {
  public int subScore;
  public GameObject scorePrefab;
  private CActionController cac;
  private CMainSceneController controller;

  void Awake() {
    // find game controller object
    GameObject go = GameObject.FindWithTag("GameController");
    controller = (CMainSceneController)go.GetComponent( typeof( CMainSceneController ) );
    cac = controller.CurrPlayer.GetComponent(typeof(CActionController)) as CActionController;
    if (audio) {
      audio.playOnAwake = false;
      audio.loop = false;
    }
  }

  void OnCollisionEnter( Collision collision) {
    if (collision.gameObject.layer == 9) {

      // add tip with 6 seconds
      CGUITip.StaticAddTip(CResource.ID_STRING_COLLIDER, 6, -0.01f, TIPSTYLE.ERROR);

      // create hit sign
      if (scorePrefab) {
        ContactPoint contact = collision.contacts[0];
        Vector3 pos = contact.point;
        Quaternion rot = Quaternion.LookRotation(pos - controller.mainCamera.transform.position);

        GameObject obj = Instantiate(scorePrefab, pos, rot) as GameObject;

        TextMesh textMesh = (TextMesh)obj.GetComponent(typeof(TextMesh));

        textMesh.text = subScore.ToString() + "$";
      }

      // add score to player
      collision.transform.root.SendMessage("AddScore", subScore);

      // play collider sound
      if (audio && !audio.isPlaying) {
        audio.Play();
      }
    }
  }
}
