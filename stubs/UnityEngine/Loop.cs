// Stand-in for the Unity engine: the scene and the frame loop that the host and the tests step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal object waitFor;
		internal double resumeAt;
		internal int resumeFrame;
		internal bool done;
	}

	/// <summary>
	/// The scene as the engine holds it, and the call that steps one frame.
	/// </summary>
	public static class Loop {
		static readonly List<GameObject> roots = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		static readonly HashSet<Object> visible = new HashSet<Object>(ReferenceComparer.Instance);
		static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
		static readonly Assembly engine = typeof(Object).Assembly;

		class Invocation {
			public MonoBehaviour owner;
			public string methodName;
			public double due;
			public float repeat;
		}

		/// <summary>
		/// A game object kept out of the scene: it gets no calls until Instantiate copies it in.
		/// </summary>
		public static GameObject Prefab(string name) { return new GameObject(name, false); }

		/// <summary>
		/// Clears the scene and every engine state, for a new start.
		/// </summary>
		public static void Reset() {
			foreach (GameObject go in roots.ToArray()) DestroyNow(go);
			roots.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			visible.Clear();
			Time.Reset();
			Input.Reset();
			GUI.Reset();
			Screen.Reset();
			Physics.Reset();
			Application.Reset();
			QualitySettings.currentLevel = QualityLevel.Good;
			Debug.logged.Clear();
		}

		/// <summary>
		/// Steps the given number of frames.
		/// </summary>
		public static void Step(int frames = 1) {
			for (int i = 0; i < frames; i++) Frame();
		}

		static void Frame() {
			Time.BeginFrame();
			List<Behaviour> behaviours = Behaviours();
			foreach (Behaviour b in behaviours) {
				MonoBehaviour mb = b as MonoBehaviour;
				if (mb == null || mb.started || mb.destroyed || !mb.enabled || !mb.owner.live) continue;
				mb.started = true;
				IEnumerator routine = Call(mb, "Start") as IEnumerator;
				if (routine != null) StartCoroutine(mb, routine, null);
			}
			if (Time.timeScale > 0) {
				// FixedUpdate and the physics step run exactly once per frame here, with that
				// frame's deltaTime. Unity runs them at the fixed timestep, zero or more times per
				// frame.
				Broadcast(Behaviours(), "FixedUpdate");
				Physics.Simulate(Time.deltaTime);
			}
			Broadcast(Behaviours(), "Update");
			ResumeCoroutines(false);
			RunInvokes();
			foreach (Behaviour b in Behaviours()) {
				Animation a = b as Animation;
				if (a != null && a.enabled) a.Advance(Time.deltaTime);
			}
			Broadcast(Behaviours(), "LateUpdate");
			GUI.BeginFrame();
			foreach (Behaviour b in Behaviours()) {
				if (!Runs(b as MonoBehaviour)) continue;
				GUI.BeginCall();
				Call(b, "OnGUI");
			}
			ResumeCoroutines(true);
			UpdateVisibility();
			RunDestroys();
			Input.EndFrame();
			GUI.EndFrame();
			Application.EndFrame();
		}

		static bool Runs(MonoBehaviour mb) {
			return mb != null && !mb.destroyed && mb.started && mb.enabled && mb.owner.live;
		}

		static void Broadcast(List<Behaviour> behaviours, string method) {
			foreach (Behaviour b in behaviours) if (Runs(b as MonoBehaviour)) Call(b, method);
		}

		static List<Behaviour> Behaviours() {
			List<Behaviour> list = new List<Behaviour>();
			foreach (GameObject go in LiveObjects())
				foreach (Component c in go.components) {
					Behaviour b = c as Behaviour;
					if (b != null && !b.destroyed) list.Add(b);
				}
			return list;
		}

		internal static List<GameObject> LiveObjects() {
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in roots.ToArray()) Collect(go, list);
			return list;
		}

		static void Collect(GameObject go, List<GameObject> list) {
			if (!go.live || go.destroyed) return;
			list.Add(go);
			foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, list);
		}

		// ---------------------------------------------------------------- scene membership

		internal static void AddRoot(GameObject go) {
			if (!roots.Contains(go)) roots.Add(go);
			go.sceneRoot = true;
		}

		internal static void RemoveRoot(GameObject go) {
			roots.Remove(go);
			go.sceneRoot = false;
		}

		/// <summary>
		/// Wakes what has just come into the live scene and disables what has left it.
		/// </summary>
		internal static void Refresh(GameObject go) {
			Transform parent = go.transform.parent;
			Refresh(go, parent == null ? go.sceneRoot : parent.gameObject.live);
		}

		static void Refresh(GameObject go, bool parentLive) {
			if (go.destroyed) return;
			bool now = parentLive && go.activeSelfValue;
			if (now != go.live) {
				go.live = now;
				foreach (Component c in go.components.ToArray()) {
					if (now) Wake(c);
					else if (c is Behaviour && ((Behaviour)c).enabled && c.awoken) {
						Call(c, "OnDisable");
						coroutines.RemoveAll(co => ReferenceEquals(co.owner, c));
					}
				}
			}
			foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject, go.live);
		}

		static void Wake(Component c) {
			if (c.destroyed || !c.owner.live) return;
			if (!c.awoken) {
				c.awoken = true;
				Call(c, "Awake");
			}
			Behaviour b = c as Behaviour;
			if (b != null && b.enabled && !b.destroyed && b.owner.live) Call(b, "OnEnable");
		}

		internal static Component AddComponent(GameObject go, Type type) {
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (go.GetComponent(rc.m_Type0) == null) AddComponent(go, rc.m_Type0);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = go;
			if (type.Assembly != engine) Serializer.Initialize(c);
			go.components.Add(c);
			if (go.live) Wake(c);
			return c;
		}

		// ---------------------------------------------------------------- instantiate and destroy

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation) {
			GameObject source = original as GameObject;
			if (original is Component) source = ((Component)original).gameObject;
			if (source == null) return original.CopyAsset();
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceComparer.Instance);
			GameObject copy = Serializer.CloneTree(source, map);
			copy.name = source.name + "(Clone)";
			if (position.HasValue) copy.transform.localPosition = position.Value;
			if (rotation.HasValue) copy.transform.localRotation = rotation.Value;
			AddRoot(copy);
			Refresh(copy);
			return map[original];
		}

		internal static void ScheduleDestroy(Object obj, float delay) {
			destroys.Add(new KeyValuePair<Object, double>(obj, Time.exactTime + delay));
		}

		static void RunDestroys() {
			foreach (KeyValuePair<Object, double> d in destroys.ToArray()) {
				if (d.Value > Time.exactTime + 1e-6) continue;
				destroys.Remove(d);
				DestroyNow(d.Key);
			}
		}

		static void DestroyNow(Object obj) {
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (go != null) {
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				else RemoveRoot(go);
				DestroyTree(go);
			} else if (c != null) {
				if (c is Transform) return;
				Retire(c);
				c.owner.components.Remove(c);
			} else {
				obj.destroyed = true;
			}
		}

		static void DestroyTree(GameObject go) {
			foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
			foreach (Component c in go.components.ToArray()) Retire(c);
			go.live = false;
			go.destroyed = true;
		}

		static void Retire(Component c) {
			if (c.destroyed) return;
			Behaviour b = c as Behaviour;
			if (b != null && b.enabled && b.awoken && b.owner.live) Call(b, "OnDisable");
			if (c.awoken) Call(c, "OnDestroy");
			c.destroyed = true;
			coroutines.RemoveAll(co => ReferenceEquals(co.owner, c));
			invokes.RemoveAll(inv => ReferenceEquals(inv.owner, c));
		}

		/// <summary>
		/// Clears the scene for a level load; objects marked DontDestroyOnLoad stay.
		/// </summary>
		internal static void ClearScene() {
			foreach (GameObject go in roots.ToArray()) if (!go.keepOnLoad) DestroyNow(go);
		}

		// ---------------------------------------------------------------- messages

		/// <summary>
		/// Calls a method by name on one behaviour, as the engine does: public or private, with
		/// the value converted to the parameter's type. Exceptions are logged, as in the engine.
		/// </summary>
		internal static object Call(Component c, string methodName) { return Call(c, methodName, null, false); }

		internal static object Call(Component c, string methodName, object value, bool hasValue) {
			object result;
			Invoke(c, methodName, value, hasValue, out result);
			return result;
		}

		static bool Invoke(Component c, string methodName, object value, bool hasValue, out object result) {
			result = null;
			if (!(c is MonoBehaviour) || c.destroyed) return false;
			MethodInfo m = Find(c.GetType(), methodName, hasValue);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new object[] { Convert(value, ps[0].ParameterType) };
			try {
				result = m.Invoke(c, args);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			} catch (ArgumentException e) {
				Debug.LogException(e);
			}
			return true;
		}

		static MethodInfo Find(Type type, string methodName, bool hasValue) {
			string key = type.FullName + ":" + methodName;
			MethodInfo[] found;
			if (!methods.TryGetValue(key, out found)) {
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t.Assembly != engine; t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == methodName && m.GetParameters().Length <= 1 && !m.IsGenericMethod) list.Add(m);
				found = list.ToArray();
				methods[key] = found;
			}
			MethodInfo fallback = null;
			foreach (MethodInfo m in found) {
				if ((m.GetParameters().Length == 1) == hasValue) return m;
				if (fallback == null) fallback = m;
			}
			return fallback;
		}

		static object Convert(object value, Type type) {
			if (type.IsByRef) type = type.GetElementType();
			if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type.IsInstanceOfType(value)) return value;
			if (type.IsEnum) return Enum.ToObject(type, value);
			if (value is IConvertible && type.IsPrimitive) return System.Convert.ChangeType(value, type);
			return value;
		}

		internal static bool Send(GameObject go, string methodName, object value, bool children) {
			bool received = false;
			foreach (Component c in go.components.ToArray()) {
				object result;
				if (Invoke(c, methodName, value, value != null, out result)) received = true;
			}
			if (children)
				foreach (Transform child in go.transform.children.ToArray())
					if (child.gameObject.activeSelf && Send(child.gameObject, methodName, value, true)) received = true;
			return received;
		}

		// ---------------------------------------------------------------- coroutines and invokes

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName) {
			Coroutine co = new Coroutine();
			co.owner = owner;
			co.routine = routine;
			co.methodName = methodName;
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co) {
			try {
				if (!co.routine.MoveNext()) {
					Finish(co);
					return;
				}
			} catch (Exception e) {
				Debug.LogException(e);
				Finish(co);
				return;
			}
			object y = co.routine.Current;
			co.waitFor = y;
			co.resumeFrame = Time.frameCount + 1;
			if (y is WaitForSeconds) co.resumeAt = Time.exactTime + ((WaitForSeconds)y).seconds;
			if (y is IEnumerator) co.waitFor = StartCoroutine(co.owner, (IEnumerator)y, null);
		}

		static void Finish(Coroutine co) {
			co.done = true;
			coroutines.Remove(co);
		}

		static void ResumeCoroutines(bool endOfFrame) {
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.owner.live) {
					Finish(co);
					continue;
				}
				object y = co.waitFor;
				if ((y is WaitForEndOfFrame) != endOfFrame) continue;
				bool ready;
				if (y is WaitForSeconds) ready = Time.exactTime >= co.resumeAt - 1e-6;
				else if (y is Coroutine) ready = ((Coroutine)y).done;
				else if (y is WaitForEndOfFrame) ready = true;
				else ready = Time.frameCount >= co.resumeFrame;
				if (ready) Advance(co);
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName) {
			foreach (Coroutine co in coroutines.ToArray())
				if (ReferenceEquals(co.owner, owner) && (methodName == null || co.methodName == methodName)) Finish(co);
		}

		internal static void AddInvoke(MonoBehaviour owner, string methodName, float time, float repeatRate) {
			Invocation inv = new Invocation();
			inv.owner = owner;
			inv.methodName = methodName;
			inv.due = Time.exactTime + time;
			inv.repeat = repeatRate;
			invokes.Add(inv);
		}

		internal static void CancelInvoke(MonoBehaviour owner, string methodName) {
			invokes.RemoveAll(inv => ReferenceEquals(inv.owner, owner) && (methodName == null || inv.methodName == methodName));
		}

		static void RunInvokes() {
			foreach (Invocation inv in invokes.ToArray()) {
				while (invokes.Contains(inv) && inv.due <= Time.exactTime + 1e-6) {
					if (inv.owner.destroyed) {
						invokes.Remove(inv);
						break;
					}
					if (inv.repeat < 0) invokes.Remove(inv);
					else inv.due += Math.Max(inv.repeat, Time.deltaTime);
					Call(inv.owner, inv.methodName);
					if (inv.repeat <= 0) break;
				}
			}
		}

		// ---------------------------------------------------------------- renderers

		static void UpdateVisibility() {
			// A renderer counts as visible whenever it is enabled and at least one camera exists.
			// Unlike Unity, this stub never checks whether the renderer lies in any camera's view.
			bool anyCamera = Camera.allCameras.Length > 0;
			HashSet<Object> now = new HashSet<Object>(ReferenceComparer.Instance);
			foreach (Object o in Object.FindObjectsOfType(typeof(Renderer))) {
				Renderer r = (Renderer)o;
				if (r.enabled && anyCamera) now.Add(r);
			}
			foreach (Renderer r in now)
				if (!visible.Contains(r)) r.gameObject.SendMessage("OnBecameVisible", SendMessageOptions.DontRequireReceiver);
			foreach (Renderer r in visible)
				if (!now.Contains(r) && !r.destroyed) r.gameObject.SendMessage("OnBecameInvisible", SendMessageOptions.DontRequireReceiver);
			visible.Clear();
			visible.UnionWith(now);
		}
	}

	sealed class ReferenceComparer : IEqualityComparer<Object> {
		public static readonly ReferenceComparer Instance = new ReferenceComparer();
		public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }
		public int GetHashCode(Object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
	}
}
