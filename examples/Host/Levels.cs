using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The game's levels, built in code as their scene files would hold them. A level's objects are
/// made inactive, filled in, then woken together, as the engine wakes a loaded scene.
/// </summary>
public static partial class Levels {
	public const int Splash = 0, OperationDetails = 1, Configuration = 2, MainScene = 3, TheoryLogin = 4, TheoryExam = 5,
		MainMenu = 6, Practice = 7, VideoGallery = 8, Menu = 9, LoadingLevel = 10;
	/// <summary>The game's data folder, copied beside the host.</summary>
	public static readonly string DataPath = Path.Combine(AppContext.BaseDirectory, "data");

	static readonly List<GameObject> roots = new List<GameObject>();

	/// <summary>
	/// Starts the game at the level, with the game's data folder, and the trial timer (30 minutes)
	/// running from there on, whatever the level.
	/// </summary>
	public static void Start(int level) {
		Application.dataPath = DataPath;
		Application.levelLoader = Load;
		Application.Load(level, null);
		CBetaTimer beta = new GameObject("TrialTimer").AddComponent<CBetaTimer>();
		beta.betatime = 1800;
		beta.messageBoxPrefab = MessageBox();
	}

	/// <summary>Builds the asked level when it is known; returns its number.</summary>
	public static int Load(int index, string name) {
		if (name == "Practice") index = Practice;
		switch (index) {
		case Splash: BuildSplash(); break;
		case OperationDetails: BuildOperationDetails(); break;
		case Configuration: BuildConfiguration(); break;
		case MainScene: BuildMainScene(); break;
		case TheoryLogin: BuildLogin(); break;
		case TheoryExam: BuildExam(); break;
		case MainMenu: BuildMainMenu(); break;
		case Practice: Add<QuitApplication>(BuildMenu<PracticeMenu>("PracticeMenu").gameObject).messageBoxPrefab = MessageBox(); break;
		case VideoGallery: BuildGallery(); break;
		case Menu: BuildMenu<Menu>("Menu"); break;
		case LoadingLevel: BuildLoading(); break;
		default:
			Console.WriteLine("level " + (name ?? index.ToString()) + " asked for: not built here");
			return index;
		}
		foreach (GameObject go in roots) go.active = true;
		roots.Clear();
		Console.WriteLine("level " + index + " loaded");
		return index;
	}

	static GameObject Obj(string name) {
		GameObject go = new GameObject(name);
		go.active = false;
		roots.Add(go);
		return go;
	}

	static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0, float z = 0) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// A trigger area, on the layer that rays and touches ignore: in the level, or at the position
	/// in its parent.
	/// </summary>
	static GameObject Trigger(string name, Vector3 position, Vector3 size, GameObject parent = null) {
		GameObject t = parent ? Obj(name, parent) : Obj(name);
		t.layer = 2;
		t.transform.localPosition = position;
		BoxCollider c = Add<BoxCollider>(t);
		c.size = size;
		c.isTrigger = true;
		return t;
	}

	static Texture2D Tex(string name) {
		Texture2D t = new Texture2D(64, 64);
		t.name = name;
		return t;
	}

	static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

	static AudioClip Click() { return new AudioClip("click", 0.3f); }

	/// <summary>The loading screen, made by the screens that leave for another level.</summary>
	static GameObject Loading() {
		GameObject loading = Loop.Prefab("Loading");
		LoadingScreen(loading);
		return loading;
	}

	static CLoading LoadingScreen(GameObject go) {
		CLoading cl = Add<CLoading>(go);
		cl.loadingTexture = Tex("loading");
		cl.rotateTexture = Tex("rotate");
		return cl;
	}

	static GameObject MessageBox() {
		GameObject box = Loop.Prefab("MessageBox");
		CMessageBox cmb = Add<CMessageBox>(box);
		cmb.okTexture = Tex("ok");
		cmb.cancelTexture = Tex("cancel");
		return box;
	}
}
