/*
 * Accumulates time across scene loads and, once it passes betatime, locks the cursor, stops time
 * and shows a single message box whose reply quits the application.
 */
using UnityEngine;

public class CBetaTimer : MonoBehaviour {
	/// <summary>
	/// Static, so the total is shared by every instance of this component.
	/// </summary>
	private static float betaTimer;
	public float betatime;
	private GameObject go;
	public GameObject messageBoxPrefab;

	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(this);
	}
	
	// Update is called once per frame
	void Update () {
		// deltaTime is scaled, so after timeScale becomes 0 the total stops growing.
		betaTimer += Time.deltaTime;
		if(betaTimer > betatime) {
			Screen.lockCursor = true;
			Time.timeScale=0;
			// The null check keeps the box from being created again each frame.
			if(go == null) {
				go = Instantiate(messageBoxPrefab) as GameObject;
				CMessageBox cMessageBox = go.GetComponent(typeof(CMessageBox)) as CMessageBox;
				cMessageBox.message = CResource.ID_STRING_BETATIME;
				cMessageBox.Handle += HandleMessage;
			}
		}
	}

	void HandleMessage(string message) {
		Application.Quit();
	}
}
