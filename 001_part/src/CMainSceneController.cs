using UnityEngine;

/// <summary>
/// The main scene's controller.
/// </summary>
public class CMainSceneController : MonoBehaviour {
	public static CMainSceneController instance;

	public GameObject CurrPlayer;
	public GameObject mainCamera;
	public GameObject followCamera;
	public LEVELSIGN currentLevel;
	public GameObject levelSignObject;
	public GAMESTATE gameStatue;
	public int timer;

	void Awake() {
		instance = this;
	}

	public void AdjustTimer(int time, int step) {
	}

	public void MissionComplete() {
	}
}
