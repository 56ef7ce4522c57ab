using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The host's main scene, loaded as the game loads it, and the player's steps through it.
/// </summary>
static class MainScene {
	/// <summary>Starts the game at the level, with the host's data folder.</summary>
	public static void Load(int level) {
		Loop.Reset();
		Levels.Start(level);
	}

	public static CMainSceneController Load() {
		Load(Levels.MainScene);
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

	/// <summary>Holds the axis for the frames, then lets it go for one.</summary>
	public static void Move(string axis, float value, int frames) {
		Input.SetAxis(axis, value);
		Loop.Step(frames);
		Input.SetAxis(axis, 0);
		Loop.Step();
	}

	/// <summary>Drives into the level's sign and answers OK: the course's objects.</summary>
	public static GameObject Enter(LEVELSIGN level) {
		CLevelSign sign = Sign(level);
		DriveInto(sign.respawn);
		Answer(true);
		return sign.levelObjectInst;
	}

	/// <summary>Puts the machine at the place and steps until a trigger there has asked.</summary>
	public static void DriveInto(Component place) {
		Player().transform.position = place.transform.position;
		Loop.Step(2);
	}

	public static CLevelSign Sign(LEVELSIGN level) {
		foreach (CLevelSign s in Object.FindObjectsOfType(typeof(CLevelSign))) if (s.ls == level) return s;
		return null;
	}

	public static GameObject Player() { return CMainSceneController.instance.CurrPlayer; }
	public static int Score() { return Player().GetComponent<CPlayerScore>().totalScore; }
	public static T Find<T>() where T : Object { return (T)Object.FindObjectOfType(typeof(T)); }

	/// <summary>The machine's part of that name.</summary>
	public static GameObject Part(string name) { return Child(Player().transform, name); }

	public static GameObject Child(Transform t, string name) {
		if (t.name == name) return t.gameObject;
		foreach (Transform c in t) {
			GameObject found = Child(c, name);
			if (found) return found;
		}
		return null;
	}

	/// <summary>The texts of the GUIText objects.</summary>
	public static List<string> Texts() {
		List<string> texts = new List<string>();
		foreach (GUIText t in Object.FindObjectsOfType(typeof(GUIText))) texts.Add(t.text);
		return texts;
	}

	public static bool ShowsText(string text) {
		foreach (TextMesh t in Object.FindObjectsOfType(typeof(TextMesh))) if (t.text == text) return true;
		return false;
	}

	/// <summary>Holds the arms at these animation times, the pose the statue then records.</summary>
	public static void Hold(float upper, float lower, float hand) {
		Part("UpperArm").animation["Default"].time = upper;
		Part("LowerArm").animation["Default"].time = lower;
		Part("Bucket").animation["Default"].time = hand;
	}

	/// <summary>Moves the machine so that its part stands at the point.</summary>
	public static void Place(GameObject part, Vector3 at) {
		part.transform.root.position += at - part.transform.position;
	}

	/// <summary>Lets the open message box grow, then answers it: OK, or Cancel one step right.</summary>
	public static void Answer(bool ok) {
		Loop.Step(8);
		if (!ok) Tap("BodyRotate", 1);
		Input.PressKey(KeyCode.Return);
		Loop.Step(2);
	}
}
