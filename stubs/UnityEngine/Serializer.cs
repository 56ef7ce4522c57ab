// Stand-in for the Unity engine: what its serializer does for AddComponent and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// Imitates Unity's serializer for AddComponent and Instantiate. Initialize fills the null
	/// string, array, List and [Serializable] fields of a new script, down to depth 7. CloneTree
	/// copies a tree out of the scene, mapping each original to its copy, then copies the
	/// serialized fields so that references inside the tree point at the copies.
	/// </summary>
	static class Serializer {
		static readonly Assembly engine = typeof(Object).Assembly;
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		/// <summary>
		/// The fields the engine serializes: every field of its own types but the [NonSerialized]
		/// ones, and the public or [SerializeField] fields of the scripts' types.
		/// </summary>
		static IEnumerable<FieldInfo> Serialized(Type type) {
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields)) {
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || f.IsLiteral) continue;
					if (t.Assembly != engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					yield return f;
				}
		}

		static bool IsSerializableClass(Type t) {
			return t.IsClass && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
				&& t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null;
		}

		/// <summary>
		/// A new script gets an instance in each serializable class field, an empty array in each
		/// array field and "" in each string field.
		/// </summary>
		internal static void Initialize(object target) { Initialize(target, 0); }

		static void Initialize(object target, int depth) {
			foreach (FieldInfo f in Serialized(target.GetType())) {
				if (f.DeclaringType.Assembly == engine) continue;
				object value = f.GetValue(target);
				Type t = f.FieldType;
				if (value == null) {
					if (t == typeof(string)) value = "";
					else if (t.IsArray) value = Array.CreateInstance(t.GetElementType(), 0);
					else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(t);
					else if (IsSerializableClass(t) && depth < 7) value = Activator.CreateInstance(t);
					f.SetValue(target, value);
				}
				if (value != null && IsSerializableClass(t) && t.Assembly != engine && depth < 7) Initialize(value, depth + 1);
			}
		}

		/// <summary>
		/// Copies a game object with its children and components, out of the scene; references
		/// inside the copied tree point at the copies.
		/// </summary>
		internal static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map) {
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject copy = CloneObjects(source, map, pairs);
			foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);
			return copy;
		}

		static GameObject CloneObjects(GameObject source, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs) {
			GameObject copy = new GameObject(source.name, false);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeSelfValue = source.activeSelfValue;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components) {
				if (c is Transform || c.destroyed) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.owner = copy;
				copy.components.Add(cc);
				map[c] = cc;
				pairs.Add(new KeyValuePair<Component, Component>(c, cc));
			}
			foreach (Transform child in source.transform.children.ToArray())
				CloneObjects(child.gameObject, map, pairs).transform.SetParent(copy.transform);
			return copy;
		}

		static void CopyFields(object source, object target, Dictionary<Object, Object> map) {
			foreach (FieldInfo f in Serialized(source.GetType())) f.SetValue(target, Clone(f.GetValue(source), map));
		}

		static object Clone(object value, Dictionary<Object, Object> map) {
			if (value == null) return null;
			Object o = value as Object;
			if (!ReferenceEquals(o, null)) {
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Type t = value.GetType();
			if (t.IsValueType || value is string) return value;
			Array a = value as Array;
			if (a != null) {
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(Clone(a.GetValue(i), map), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				IList list = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value) list.Add(Clone(item, map));
				return list;
			}
			if (IsSerializableClass(t)) {
				object copy = Activator.CreateInstance(t);
				CopyFields(value, copy, map);
				return copy;
			}
			// Other references are shared with the source, unlike Unity, where a field of a type
			// it does not serialize keeps the copy's own value.
			return value;
		}
	}
}
