// Stand-in for the Unity engine: time, input, screen, application, quality settings and the log.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum KeyCode { Return, N }
	public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

	public static class Time {
		/// <summary>The fixed length of a frame at timeScale 1.</summary>
		public const float frameLength = 0.02f;
		internal static double exactTime;
		static double levelLoadTime;
		static double realTime;
		static float delta;
		static int frames;

		public static float timeScale = 1f;
		public static float deltaTime { get { return delta; } }
		public static float time { get { return (float)exactTime; } }
		public static float timeSinceLevelLoad { get { return (float)(exactTime - levelLoadTime); } }
		public static float realtimeSinceStartup { get { return (float)realTime; } }
		public static int frameCount { get { return frames; } }

		internal static void BeginFrame() {
			frames++;
			// deltaTime is always 0.02 times timeScale in this stub. In Unity it is the measured
			// length of the last frame.
			delta = frameLength * timeScale;
			exactTime += delta;
			// Advances a fixed 0.02 per frame, whatever timeScale is, while Unity reads the wall
			// clock.
			realTime += frameLength;
		}

		internal static void LevelLoaded() { levelLoadTime = exactTime; }

		internal static void Reset() {
			exactTime = levelLoadTime = realTime = 0;
			delta = 0;
			frames = 0;
			timeScale = 1f;
		}
	}

	/// <summary>
	/// The player's input, set by the host for each frame: axes keep their value, a pressed
	/// button or key is down for one frame and held until released.
	/// </summary>
	public static class Input {
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<string> held = new HashSet<string>();
		static readonly HashSet<string> down = new HashSet<string>();
		static readonly HashSet<string> up = new HashSet<string>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static Vector3 mousePosition;

		public static float GetAxis(string axisName) {
			float v;
			return axes.TryGetValue(axisName, out v) ? v : 0f;
		}
		public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
		public static bool GetButton(string buttonName) { return held.Contains(buttonName); }
		public static bool GetButtonDown(string buttonName) { return down.Contains(buttonName); }
		public static bool GetButtonUp(string buttonName) { return up.Contains(buttonName); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		public static void PressButton(string buttonName) {
			if (held.Add(buttonName)) down.Add(buttonName);
		}
		public static void ReleaseButton(string buttonName) {
			if (held.Remove(buttonName)) up.Add(buttonName);
		}
		public static void PressKey(KeyCode key) { keysDown.Add(key); }

		internal static void EndFrame() {
			down.Clear();
			up.Clear();
			keysDown.Clear();
		}

		internal static void Reset() {
			axes.Clear();
			held.Clear();
			EndFrame();
			mousePosition = Vector3.zero;
		}
	}

	public struct Resolution {
		public int width;
		public int height;
		public int refreshRate;
		public Resolution(int width, int height, int refreshRate) {
			this.width = width;
			this.height = height;
			this.refreshRate = refreshRate;
		}
	}

	public static class Screen {
		/// <summary>
		/// Screen.resolutions always gives these three modes in this stub, while Unity lists the
		/// modes the monitor supports.
		/// </summary>
		static readonly Resolution[] modes = { new Resolution(800, 600, 60), new Resolution(1024, 768, 60), new Resolution(1280, 1024, 60) };
		static Resolution current;
		public static bool fullScreen;
		public static bool lockCursor;
		public static bool showCursor = true;

		public static int width { get { return current.width; } }
		public static int height { get { return current.height; } }
		public static Resolution[] resolutions { get { return (Resolution[])modes.Clone(); } }
		public static Resolution currentResolution { get { return current; } }

		public static void SetResolution(int width, int height, bool fullscreen) { SetResolution(width, height, fullscreen, 60); }
		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate) {
			current = new Resolution(width, height, preferredRefreshRate);
			fullScreen = fullscreen;
		}

		internal static void Reset() {
			current = modes[1];
			fullScreen = false;
			lockCursor = false;
			showCursor = true;
		}

		static Screen() { Reset(); }
	}

	public static class QualitySettings {
		public static QualityLevel currentLevel = QualityLevel.Good;
	}

	public static class Application {
		/// <summary>Set by the host: the folder of the game's data.</summary>
		public static string dataPath = "";
		/// <summary>Set by the host: builds the asked level (by number, or by name with -1) and returns its number.</summary>
		public static Func<int, string, int> levelLoader;
		public static bool quitRequested;
		static int loaded;
		static string loadedName = "";
		static bool pending;
		static int pendingLevel;
		static string pendingName;

		public static int loadedLevel { get { return loaded; } }
		public static string loadedLevelName { get { return loadedName; } }

		public static void LoadLevel(int index) { Ask(index, null); }
		public static void LoadLevel(string name) { Ask(-1, name); }

		static void Ask(int index, string name) {
			pending = true;
			pendingLevel = index;
			pendingName = name;
		}

		/// <summary>Loads a level at once, as the start of the program does.</summary>
		public static void Load(int index, string name) {
			Loop.ClearScene();
			Time.LevelLoaded();
			loaded = levelLoader != null ? levelLoader(index, name) : index;
			loadedName = name ?? loaded.ToString();
		}

		public static void Quit() {
			quitRequested = true;
			Debug.Log("Application.Quit()");
		}

		/// <summary>
		/// Always 1 and true here for any index, as if every level were fully streamed in. In Unity
		/// these follow the level's streamed data.
		/// </summary>
		public static float GetStreamProgressForLevel(int levelIndex) { return 1f; }
		public static bool CanStreamedLevelBeLoaded(int levelIndex) { return true; }

		internal static void EndFrame() {
			if (!pending) return;
			pending = false;
			Load(pendingLevel, pendingName);
		}

		internal static void Reset() {
			pending = false;
			quitRequested = false;
			levelLoader = null;
			loaded = 0;
			loadedName = "";
		}
	}

	public static class Debug {
		/// <summary>Every line logged since the last Loop.Reset.</summary>
		public static readonly List<string> logged = new List<string>();
		/// <summary>Where a logged line is written; the console unless the host sets another.</summary>
		public static Action<string> output = Console.WriteLine;

		public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Write("Error: " + message); }
		public static void LogException(Exception exception) { Write("Exception: " + exception); }
		/// <summary>
		/// Draws nothing in this stub, while Unity draws the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }

		static void Write(string line) {
			logged.Add(line);
			if (output != null) output(line);
		}
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		/// <summary>
		/// NextDouble never returns 1, while Unity's Random.value can be 1.0, and Range's upper
		/// bound depends on it.
		/// </summary>
		public static float value { get { return (float)random.NextDouble(); } }
		public static float Range(float min, float max) { return min + (max - min) * value; }
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }

		public static Quaternion rotation {
			get {
				Vector3 axis = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
				if (axis.sqrMagnitude < 1e-6f) axis = Vector3.up;
				return Quaternion.AngleAxis(Range(0f, 360f), axis);
			}
		}
	}
}
