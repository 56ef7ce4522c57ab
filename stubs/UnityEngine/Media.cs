// Stand-in for the Unity engine: textures, sound, video, animation, meshes, renderers and cameras, as plain values.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public enum TextureFormat { RGB24, ARGB32 }

	public class Texture : Object {
		int w, h;
		public Texture() { }
		internal Texture(int width, int height) { w = width; h = height; }
		public virtual int width { get { return w; } }
		public virtual int height { get { return h; } }
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) : base(width, height) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : base(width, height) { }
		public void SetPixel(int x, int y, Color color) { }
		public void Apply() { }
		public void ReadPixels(Rect source, int destX, int destY) { }
	}

	/// <summary>No picture: a movie is ready once read and plays until stopped.</summary>
	public class MovieTexture : Texture {
		public bool isReadyToPlay = true;
		public bool isPlaying;
		public AudioClip audioClip;
		public MovieTexture() : base(320, 240) { }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	/// <summary>No sound: a clip has a name and a length; 0 is an unknown length.</summary>
	public class AudioClip : Object {
		public float length;
		public bool isReadyToPlay = true;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float pitch = 1f;
		public float volume = 1f;
		public bool loop;
		public bool playOnAwake = true;
		/// <summary>The clip last played as a one-shot.</summary>
		public AudioClip lastOneShot;
		[NonSerialized] bool playing;
		[NonSerialized] float startedAt;
		[NonSerialized] float oneShotAt;

		/// <summary>Whether the last one-shot still sounds: for its clip's length.</summary>
		public bool oneShotPlaying {
			get { return lastOneShot && Time.realtimeSinceStartup - oneShotAt < lastOneShot.length; }
		}

		public bool isPlaying {
			get { return playing && (loop || clip.length <= 0 || Time.realtimeSinceStartup - startedAt < clip.length); }
		}

		public void Play() {
			playing = clip;
			startedAt = Time.realtimeSinceStartup;
		}
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip clip) {
			lastOneShot = clip;
			oneShotAt = Time.realtimeSinceStartup;
		}
	}

	/// <summary>Reads a "file://" address at once: its texture, sound or movie, named after the file.</summary>
	public class WWW : IDisposable {
		readonly string path;
		public readonly string error;
		public WWW(string url) {
			path = url.StartsWith("file://") ? url.Substring(7) : url;
			if (!File.Exists(path)) error = "Couldn't open file " + path;
		}

		public bool isDone { get { return true; } }

		string FileName { get { return Path.GetFileName(path); } }

		public Texture2D texture {
			get {
				int w = 0, h = 0;
				if (error == null) {
					byte[] b = File.ReadAllBytes(path);
					if (b.Length >= 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G') {
						w = b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19];
						h = b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23];
					}
				}
				Texture2D t = new Texture2D(w, h);
				t.name = FileName;
				return t;
			}
		}

		public AudioClip audioClip {
			get {
				AudioClip c = new AudioClip(FileName, 0);
				c.isReadyToPlay = error == null;
				return c;
			}
		}

		public MovieTexture movie {
			get {
				MovieTexture m = new MovieTexture();
				m.name = FileName;
				m.isReadyToPlay = error == null;
				m.audioClip = audioClip;
				return m;
			}
		}

		public void Dispose() { }
	}

	public struct Keyframe {
		public float time;
		public float value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	/// <summary>Keys in time order, linear between them and held past the ends.</summary>
	public class AnimationCurve {
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public float Evaluate(float time) {
			if (keys.Length == 0) return 0;
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (time < keys[i].time)
					return Mathf.Lerp(keys[i - 1].value, keys[i].value, (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
			return keys[keys.Length - 1].value;
		}
	}

	public class AnimationClip : Object {
		public float length = 1f;
		readonly List<AnimationCurve> curves = new List<AnimationCurve>();

		/// <summary>Only the animated object's own ("") local rotation about z ("localEulerAngles.z") is kept.</summary>
		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve) {
			if (relativePath == "" && type == typeof(Transform) && propertyName == "localEulerAngles.z") curves.Add(curve);
		}

		/// <summary>Puts the curves' values at the time on the transform.</summary>
		internal void Sample(Transform t, float time) {
			foreach (AnimationCurve c in curves) {
				Vector3 e = t.localEulerAngles;
				t.localRotation = Quaternion.Euler(e.x, e.y, c.Evaluate(time));
			}
		}
	}

	[Serializable]
	public class AnimationState {
		public string name = "";
		public float length = 1f;
		public float speed = 1f;
		public float time;
		public bool enabled;
		internal AnimationClip clip;

		public float normalizedTime {
			get { return length == 0 ? 0 : time / length; }
			set { time = value * length; }
		}
	}

	/// <summary>
	/// Named states; while a state plays its time advances by speed times deltaTime, and its clip's
	/// curves are put on the transforms at that time.
	/// </summary>
	public class Animation : Behaviour {
		public AnimationClip clip;
		public List<AnimationState> states = new List<AnimationState>();

		public AnimationState this[string name] {
			get {
				foreach (AnimationState s in states) if (s.name == name) return s;
				return null;
			}
		}

		public void AddClip(AnimationClip clip, string newName) {
			AnimationState s = new AnimationState();
			s.name = newName;
			s.length = clip.length;
			s.clip = clip;
			states.Add(s);
			if (this.clip == null) this.clip = clip;
		}

		public bool Play() {
			if (states.Count == 0) return false;
			states[0].enabled = true;
			return true;
		}

		public void Stop() {
			foreach (AnimationState s in states) {
				s.enabled = false;
				s.time = 0;
			}
		}

		internal void Advance(float deltaTime) {
			foreach (AnimationState s in states) {
				if (!s.enabled) continue;
				s.time += s.speed * deltaTime;
				s.clip.Sample(transform, s.time);
			}
		}
	}

	public class Mesh : Object {
		Vector3[] verts = new Vector3[0];
		Color[] cols = new Color[0];
		public int[] triangles = new int[0];
		public Bounds bounds;

		public Vector3[] vertices {
			get { return (Vector3[])verts.Clone(); }
			set {
				verts = (Vector3[])value.Clone();
				RecalculateBounds();
			}
		}
		public Color[] colors {
			get { return (Color[])cols.Clone(); }
			set { cols = (Color[])value.Clone(); }
		}

		public void Optimize() { }
		public void RecalculateNormals() { }
		public void RecalculateBounds() {
			if (verts.Length == 0) {
				bounds = new Bounds();
				return;
			}
			Bounds b = new Bounds(verts[0], Vector3.zero);
			foreach (Vector3 v in verts) b.Encapsulate(v);
			bounds = b;
		}
	}

	public class MeshFilter : Component {
		public Mesh sharedMesh;
		[NonSerialized] bool instanced;

		/// <summary>The object's own copy of its mesh, made at the first read.</summary>
		public Mesh mesh {
			get {
				if (!instanced && sharedMesh != null) sharedMesh = (Mesh)sharedMesh.CopyAsset();
				instanced = true;
				return sharedMesh;
			}
		}
	}

	public class Shader : Object {
		public static Shader Find(string name) {
			Shader s = new Shader();
			s.name = name;
			return s;
		}
	}

	public class Material : Object {
		public Color color = Color.white;
		public Shader shader;
		public Vector2 mainTextureScale = Vector2.one;
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material sharedMaterial;
		[NonSerialized] bool instanced;

		/// <summary>The renderer's own copy of its material, made at the first read.</summary>
		public Material material {
			get {
				if (!instanced) sharedMaterial = sharedMaterial == null ? new Material() : (Material)sharedMaterial.CopyAsset();
				instanced = true;
				return sharedMaterial;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class Camera : Behaviour {
		/// <summary>How many times Render drew the camera.</summary>
		public int renders;

		public void Render() { renders++; }

		/// <summary>The enabled cameras of the active objects.</summary>
		public static Camera[] allCameras {
			get {
				List<Camera> list = new List<Camera>();
				foreach (Object o in FindObjectsOfType(typeof(Camera))) if (((Camera)o).enabled) list.Add((Camera)o);
				return list.ToArray();
			}
		}

		/// <summary>The camera rendering now: none, as the stand-in renders nothing.</summary>
		public static Camera current { get { return null; } }
	}

	public class GUILayer : Behaviour { }

	public class GUITexture : Behaviour {
		public Texture texture;
		public Rect pixelInset;
		public Rect GetScreenRect(Camera camera) { return pixelInset; }
	}

	public class GUIText : Behaviour {
		public string text = "";
		public Material material = new Material();
	}

	public class TextMesh : Component {
		public string text = "";
	}

	public class Projector : Behaviour {
		public float orthographicSize = 10f;
	}

	public class ParticleEmitter : Component {
		public bool emit = true;
	}

	public static class Gizmos {
		public static Color color;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawSphere(Vector3 center, float radius) { }
	}
}
