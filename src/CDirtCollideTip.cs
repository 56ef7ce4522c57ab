/*
 * Shows a too-deep warning when this object touches the dirt layer again after leaving it; toggle
 * starts false, so the first contact gives no tip.
 */
using UnityEngine;

public class CDirtCollideTip : MonoBehaviour {
	
	bool toggle;
	
	void OnCollisionEnter( Collision collision) {
		if (toggle && collision.gameObject.layer == (int) LAYER.DIRT) {
			CGUITip.StaticAddTip(CResource.ID_STRING_TOODEEP,6f,-0.01f,TIPSTYLE.WARNING);
			toggle =false;
		}
    }
	
	void OnCollisionExit (Collision collision) {
		if (collision.gameObject.layer == (int) LAYER.DIRT) {
			toggle = true;
		}
	}



}
