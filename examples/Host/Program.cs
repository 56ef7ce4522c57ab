using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The host: loads a level as the engine would, steps the frames with the input typed on standard
/// input, a line at a time, and prints what the screen shows that changed.
/// </summary>
public static class Program {
	const string Usage = "frames N | axis NAME VALUE | press NAME | release NAME | key NAME | click TEXT | point TEXT | type N TEXT";
	static List<string> screen = new List<string>();
	static string view = "";

	static void Main(string[] args) {
		Debug.output = delegate(string line) { Console.WriteLine("log: " + line); };
		Levels.Start(args.Length > 0 ? int.Parse(args[0]) : Levels.OperationDetails);
		Loop.Step();
		Print();
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null) {
			Console.WriteLine("> " + line);
			if (!Run(line.Trim())) Console.WriteLine(Usage);
			Print();
		}
	}

	static bool Run(string line) {
		string[] w = line.Split(new char[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		string rest = w.Length > 1 ? w[1] : "";
		string[] args = rest.Split(new char[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (w[0]) {
			case "frames": Loop.Step(int.Parse(rest)); return true;
			case "axis": Input.SetAxis(args[0], float.Parse(args[1])); break;
			case "press": Input.PressButton(rest); break;
			case "release": Input.ReleaseButton(rest); break;
			case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest)); break;
			case "click": GUI.click = rest; break;
			case "point": GUI.point = rest; break;
			case "type": GUI.typed[int.Parse(args[0])] = args.Length > 1 ? args[1] : ""; break;
			default: return false;
			}
		} catch (Exception) {
			return false;
		}
		Loop.Step();
		return true;
	}

	/// <summary>
	/// What the screen shows and the speakers play: the GUI's texts and textures, the texts of the
	/// active GUIText and TextMesh objects, the textures of the active GUITextures as [name], and
	/// the sounds playing as "sound NAME".
	/// </summary>
	public static List<string> Shown() {
		List<string> now = GUI.shown.FindAll(delegate(string s) { return s != ""; });
		foreach (GUIText t in UnityEngine.Object.FindObjectsOfType(typeof(GUIText))) if (t.enabled && t.text != "") now.Add(t.text);
		foreach (TextMesh t in UnityEngine.Object.FindObjectsOfType(typeof(TextMesh))) if (t.text != "") now.Add(t.text);
		foreach (GUITexture t in UnityEngine.Object.FindObjectsOfType(typeof(GUITexture))) if (t.enabled && t.texture) now.Add("[" + t.texture.name + "]");
		foreach (AudioSource s in UnityEngine.Object.FindObjectsOfType(typeof(AudioSource))) {
			if (s.isPlaying) now.Add("sound " + s.clip.name);
			if (s.oneShotPlaying) now.Add("sound " + s.lastOneShot.name);
		}
		return now;
	}

	/// <summary>Prints what came (+) and went (-) since the last print, then the machine's pose when it changed.</summary>
	static void Print() {
		List<string> now = Shown();
		List<string> gone = new List<string>(screen);
		foreach (string s in now) if (!gone.Remove(s)) Console.WriteLine("+ " + s);
		foreach (string s in gone) Console.WriteLine("- " + s);
		screen = now;

		string pose = "";
		if (CMainSceneController.instance && CMainSceneController.instance.CurrPlayer) {
			GameObject player = CMainSceneController.instance.CurrPlayer;
			CActionStatue s = (player.GetComponent(typeof(CActionController)) as CActionController).statue;
			pose = string.Format("machine {0} at {1} body {2:F1} upper {3:F2} lower {4:F2} hand {5:F2}",
				player.name, player.transform.position, s.bodyRoation, s.upperTime, s.lowerTime, s.handTime);
		}
		if (pose != view && pose != "") Console.WriteLine("= " + pose);
		view = pose;
	}
}
