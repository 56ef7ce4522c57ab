using UnityEngine;
using System.Collections;

/// <summary>
/// The main scene's controller: the machine selection (INIT), then the run (RUN) with its
/// course timer, and the end of a course.
/// </summary>
public class CMainSceneController : MonoBehaviour {
	public static CMainSceneController instance;

	//可选的机型
	public GameObject[] players;
	public GameObject CurrPlayer;
	public GameObject mainCamera;
	public GameObject followCamera;
	//各个摄像机及投影
	public CSelectCamera selectCamera;
	public CDirverCamera driverCamera;
	public CSideCamera sideCamera;
	public CProjector projector;

	public LEVELSIGN currentLevel;
	public GameObject levelSignObject;
	public GAMESTATE gameStatue;
	//计时器（秒）
	public int timer;
	private int timerStep;
	private float timerElapsed;
	private int playerIndex;

	void Awake() {
		instance = this;
		gameStatue = GAMESTATE.INIT;
		currentLevel = LEVELSIGN.KDZ;
		SelectPlayer(0);
	}

	// After the other scripts' Update, so that a machine's scripts see its controller enabled
	// only from the next frame, once its Start has run.
	void LateUpdate() {
		if (gameStatue == GAMESTATE.INIT) {
			int step = COneShotInput.GetBodyRotate();
			if (step != 0) {
				SelectPlayer(playerIndex + step);
			}
			if (COneShotInput.GetUpperArm() != 0 || Input.GetKeyDown(KeyCode.Return)) {
				StartRun();
			}
			return;
		}
		if (timerStep != 0) {
			timerElapsed += Time.deltaTime;
			while (timerElapsed >= 1f) {
				timerElapsed -= 1f;
				timer += timerStep;
			}
		}
	}

	// The chosen machine is shown by the select camera; the projector marks it.
	void SelectPlayer(int index) {
		if (players.Length == 0) return;
		playerIndex = (index % players.Length + players.Length) % players.Length;
		CurrPlayer = players[playerIndex];
		CSpecialPoint sp = CurrPlayer.GetComponent(typeof(CSpecialPoint)) as CSpecialPoint;
		if (selectCamera) selectCamera.SetTarget(sp.selectCameraPoint);
		if (projector) projector.SetTarget(sp.projectorPoint);
	}

	void StartRun() {
		gameStatue = GAMESTATE.RUN;
		currentLevel = LEVELSIGN.KDZ;
		foreach (GameObject player in players) {
			if (player != CurrPlayer) player.active = false;
		}
		CActionController cac = CurrPlayer.GetComponent(typeof(CActionController)) as CActionController;
		cac.enabled = true;
		CSpecialPoint sp = CurrPlayer.GetComponent(typeof(CSpecialPoint)) as CSpecialPoint;
		if (followCamera) {
			CFellowCamera fc = followCamera.GetComponent(typeof(CFellowCamera)) as CFellowCamera;
			fc.SetTarget(sp.fellowCameraPoint);
		}
		if (driverCamera) driverCamera.SetTarget(sp.driverCameraPoint);
		if (sideCamera) sideCamera.SetTarget(sp.sideCameraPoint);
		StartCoroutine(StartMachine(cac));
	}

	// Waits a frame for the machine's Start, then resets it and starts its engine.
	IEnumerator StartMachine(CActionController cac) {
		yield return null;
		cac.ResetMachine();
		cac.StartEngineSE();
	}

	/// <summary>
	/// Sets the timer to time seconds; it then changes by step every second.
	/// </summary>
	public void AdjustTimer(int time, int step) {
		timer = time;
		timerStep = step;
		timerElapsed = 0;
	}

	/// <summary>
	/// Ends the current course: shows the result, removes the course and puts the machine back
	/// at its sign's respawn point. With no course running only the tip and timer are cleared.
	/// </summary>
	public void MissionComplete() {
		CMissionComplete mc = GetComponent(typeof(CMissionComplete)) as CMissionComplete;
		if (mc) mc.MissionComplete();
		if (levelSignObject) {
			CLevelSign sign = levelSignObject.GetComponent(typeof(CLevelSign)) as CLevelSign;
			sign.ResetLevel();
			CActionController cac = CurrPlayer.GetComponent(typeof(CActionController)) as CActionController;
			cac.SkipToTransform(sign.respawn);
			levelSignObject = null;
		}
		CMissionTip.EmptyMission();
		timerStep = 0;
		currentLevel = LEVELSIGN.KDZ;
	}
}
