/*
 * Shows one of two textures matching the current player's isAntiOperation flag and plays the
 * attached sound on any frame where that flag differs from the previous frame.
 */
using UnityEngine;

public class CAnitOper : MonoBehaviour {
	CActionController ac;
	public Texture antiTexture;
	public Texture operTexture;
	float timer;
	bool preAntiOper;
	public Rect pixelInset;

	void Start () {
		ac = CMainSceneController.instance.CurrPlayer.GetComponent(typeof(CActionController)) as CActionController;
		// Seeding from the current flag keeps the sound from playing on the first frame.
		preAntiOper = ac.statue.isAntiOperation;
		pixelInset = guiTexture.pixelInset;
	}

	void Update () {
		// Reapplying the public inset each frame makes changes to that field move the texture.
		guiTexture.pixelInset = pixelInset;
		if(audio && preAntiOper != ac.statue.isAntiOperation) { 
			audio.Play();

		}
		if(ac.statue.isAntiOperation) {
			guiTexture.texture = antiTexture;
		}
		else {
			guiTexture.texture = operTexture;
		}
		preAntiOper = ac.statue.isAntiOperation;
	}
}
