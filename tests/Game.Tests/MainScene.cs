using UnityEngine;

/// <summary>
/// The host's main scene, loaded as the game loads it, and the player's steps through it.
/// </summary>
static class MainScene {
	public static CMainSceneController Load() {
		Loop.Reset();
		Application.levelLoader = Levels.Load;
		Application.Load(Levels.MainScene, null);
		Loop.Step();
		return CMainSceneController.instance;
	}

	/// <summary>Loads the scene and starts the run with the first machine, the lock off.</summary>
	public static CActionController Run() {
		Load();
		Input.PressKey(KeyCode.Return);
		Loop.Step(3);
		return CMainSceneController.instance.CurrPlayer.GetComponent<CActionController>();
	}

	/// <summary>Steps an axis for one frame, as a one-shot reads it.</summary>
	public static void Tap(string axis, float value) {
		Input.SetAxis(axis, value);
		Loop.Step();
		Input.SetAxis(axis, 0);
		Loop.Step();
	}

	/// <summary>Lets the open message box grow, then answers it: OK, or Cancel one step right.</summary>
	public static void Answer(bool ok) {
		Loop.Step(8);
		if (!ok) Tap("BodyRotate", 1);
		Input.PressKey(KeyCode.Return);
		Loop.Step(2);
	}
}
