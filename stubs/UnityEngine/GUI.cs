// Stand-in for the Unity engine: the immediate-mode GUI, recorded as the texts and textures it shows.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum TextAnchor { MiddleLeft, MiddleCenter }
	public enum ScaleMode { StretchToFill, ScaleToFit }

	[Serializable]
	public class GUIStyleState {
		public Color textColor = Color.black;
	}

	[Serializable]
	public class GUIStyle {
		public string name = "";
		public GUIStyleState normal = new GUIStyleState();
		public float fixedWidth;
		public float fixedHeight;
		public TextAnchor alignment;

		/// <summary>
		/// Gives a new, empty style that only carries the name. Unity instead looks up the style of
		/// that name in the current skin.
		/// </summary>
		public static implicit operator GUIStyle(string str) { GUIStyle s = new GUIStyle(); s.name = str; return s; }
	}

	[Serializable]
	public class GUISettings {
		public Color cursorColor = Color.white;
	}

	[Serializable]
	public class GUISkin {
		public GUIStyle window = new GUIStyle();
		public GUIStyle label = new GUIStyle();
		public GUISettings settings = new GUISettings();
	}

	public class GUIContent {
		public string text = "";
		public Texture image;
		public string tooltip = "";
		public GUIContent(string text) { this.text = text; }
		public GUIContent(Texture image) { this.image = image; }
		public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
		public GUIContent(string text, Texture image, string tooltip) { this.text = text; this.image = image; this.tooltip = tooltip; }

		/// <summary>What the screen shows of it: its text, or the name of its image.</summary>
		internal string Shown { get { return !string.IsNullOrEmpty(text) ? text : image && image.name != "" ? "[" + image.name + "]" : null; } }
	}

	public sealed class GUILayoutOption { }

	public static class GUI {
		public delegate void WindowFunction(int id);

		/// <summary>What the GUI showed in the last frame: texts, and textures as [name].</summary>
		public static readonly List<string> shown = new List<string>();
		/// <summary>Set by the host: the text that is clicked in the next frame.</summary>
		public static string click;
		/// <summary>Set by the host: the text that the mouse points at.</summary>
		public static string point;
		/// <summary>Set by the host: what is typed into the n-th text field of the next frame.</summary>
		public static readonly Dictionary<int, string> typed = new Dictionary<int, string>();
		static readonly List<string> drawing = new List<string>();
		static int fields;

		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static int depth;
		public static GUISkin skin = new GUISkin();
		public static string tooltip = "";

		internal static void Reset() {
			shown.Clear();
			drawing.Clear();
			typed.Clear();
			click = point = null;
			color = Color.white;
			matrix = Matrix4x4.identity;
			skin = new GUISkin();
			tooltip = "";
		}

		internal static void BeginFrame() {
			drawing.Clear();
			fields = 0;
		}

		internal static void BeginCall() { tooltip = ""; }

		internal static void EndFrame() {
			shown.Clear();
			shown.AddRange(drawing);
			typed.Clear();
			click = null;
		}

		/// <summary>Records a control; true when the host clicks it in this frame.</summary>
		internal static bool Show(GUIContent content) {
			// Content with no text and no named image is neither recorded nor clickable here,
			// where Unity would still draw an empty control. A control counts as clicked when its
			// shown text equals click, not when the mouse hits its rect as in Unity. Rects and
			// styles are ignored throughout this stub.
			if (content == null || content.Shown == null) return false;
			drawing.Add(content.Shown);
			if (content.Shown == point) tooltip = content.tooltip;
			return content.Shown == click;
		}

		internal static string TextField(string text, int maxLength) {
			string t;
			if (typed.TryGetValue(fields++, out t)) text = t;
			if (text.Length > maxLength) text = text.Substring(0, maxLength);
			drawing.Add(text);
			return text;
		}

		internal static int Choose(int selected, GUIContent[] contents) {
			// Each item whose text equals click selects itself, so with repeated texts the last
			// one wins. In Unity only the single item under the mouse is chosen.
			for (int i = 0; i < contents.Length; i++) if (Show(contents[i])) selected = i;
			return selected;
		}

		internal static GUIContent[] Contents(string[] texts) {
			GUIContent[] c = new GUIContent[texts == null ? 0 : texts.Length];
			for (int i = 0; i < c.Length; i++) c[i] = new GUIContent(texts[i]);
			return c;
		}

		internal static GUIContent[] Contents(Texture[] images) {
			GUIContent[] c = new GUIContent[images.Length];
			for (int i = 0; i < c.Length; i++) c[i] = new GUIContent(images[i]);
			return c;
		}

		public static void Label(Rect position, string text) { Show(new GUIContent(text)); }
		public static void Label(Rect position, string text, GUIStyle style) { Show(new GUIContent(text)); }
		public static void Label(Rect position, Texture image, GUIStyle style) { Show(new GUIContent(image)); }
		public static void Label(Rect position, GUIContent content) { Show(content); }

		public static void DrawTexture(Rect position, Texture image) { Show(new GUIContent(image)); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { Show(new GUIContent(image)); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { Show(new GUIContent(image)); }

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) { return GUILayout.Window(id, clientRect, func, text); }
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style) { return GUILayout.Window(id, clientRect, func, text); }
		public static void BringWindowToFront(int windowID) { }
	}

	public static class GUILayout {
		/// <summary>
		/// The size is dropped because the option carries no value, so layout widths and heights
		/// have no effect in this stub.
		/// </summary>
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }

		public static void Label(string text, params GUILayoutOption[] options) { GUI.Show(new GUIContent(text)); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Show(new GUIContent(text)); }
		public static void Label(Texture image, params GUILayoutOption[] options) { GUI.Show(new GUIContent(image)); }
		public static void Label(GUIContent content, params GUILayoutOption[] options) { GUI.Show(content); }

		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.Show(new GUIContent(text)); }
		public static bool Button(GUIContent content, params GUILayoutOption[] options) { return GUI.Show(content); }
		public static bool Button(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { return GUI.Show(content); }

		public static int Toolbar(int selected, GUIContent[] contents, params GUILayoutOption[] options) { return GUI.Choose(selected, contents); }
		public static int Toolbar(int selected, GUIContent[] contents, GUIStyle style, params GUILayoutOption[] options) { return GUI.Choose(selected, contents); }
		public static int Toolbar(int selected, string[] texts, GUIStyle style, params GUILayoutOption[] options) { return GUI.Choose(selected, GUI.Contents(texts)); }
		public static int Toolbar(int selected, Texture[] images, GUIStyle style, params GUILayoutOption[] options) { return GUI.Choose(selected, GUI.Contents(images)); }

		public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] options) { return GUI.Choose(selected, GUI.Contents(texts)); }
		public static int SelectionGrid(int selected, string[] texts, int xCount, GUIStyle style, params GUILayoutOption[] options) { return GUI.Choose(selected, GUI.Contents(texts)); }

		public static string TextField(string text, int maxLength, GUIStyle style, params GUILayoutOption[] options) { return GUI.TextField(text, maxLength); }

		public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, params GUILayoutOption[] options) {
			if (!string.IsNullOrEmpty(text)) GUI.Show(new GUIContent(text));
			// func runs at once, inside this call, and the rect comes back unchanged, so a window
			// never moves. Unity returns the rect as the user dragged it.
			func(id);
			return screenRect;
		}
		public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, GUIStyle style, params GUILayoutOption[] options) {
			return Window(id, screenRect, func, text, options);
		}

		public static void BeginArea(Rect screenRect) { }
		public static void BeginArea(Rect screenRect, Texture image) { if (image) GUI.Show(new GUIContent(image)); }
		public static void EndArea() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		/// <summary>
		/// Each overload returns the position it was given, so a view never scrolls here.
		/// </summary>
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, params GUILayoutOption[] options) { return scrollPosition; }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar, GUIStyle background, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }
		public static void Space(float pixels) { }
		public static void FlexibleSpace() { }
	}

	public static class GUIUtility {
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint) {
			GUI.matrix = Matrix4x4.TRS(pivotPoint, Quaternion.identity, Vector3.one) * Matrix4x4.Scale(new Vector3(scale.x, scale.y, 1))
				* Matrix4x4.TRS(-(Vector3)pivotPoint, Quaternion.identity, Vector3.one) * GUI.matrix;
		}

		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) {
			GUI.matrix = Matrix4x4.TRS(pivotPoint, Quaternion.identity, Vector3.one) * Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(0, 0, angle), Vector3.one)
				* Matrix4x4.TRS(-(Vector3)pivotPoint, Quaternion.identity, Vector3.one) * GUI.matrix;
		}
	}
}
