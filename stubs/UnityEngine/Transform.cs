// Stand-in for the Unity engine: the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// The world position and rotation are kept, but localScale is left unchanged in this stub,
	/// unlike Unity, which also adjusts localScale so the world scale stays the same under the new
	/// parent.
	/// </summary>
	public sealed class Transform : Component, IEnumerable {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		[NonSerialized] Transform parentValue;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();

		public Transform parent {
			get { return parentValue; }
			set {
				// As in the engine, the world position and rotation stay where they were.
				Vector3 p = position;
				Quaternion r = rotation;
				SetParent(value);
				position = p;
				rotation = r;
			}
		}

		internal void SetParent(Transform value) {
			if (parentValue == value) return;
			if (parentValue != null) parentValue.children.Remove(this);
			else Loop.RemoveRoot(owner);
			parentValue = value;
			if (value != null) value.children.Add(this);
			else Loop.AddRoot(owner);
			Loop.Refresh(owner);
		}

		public Transform root { get { return parentValue == null ? this : parentValue.root; } }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public Vector3 position {
			get { return parentValue == null ? localPosition : parentValue.TransformPoint(localPosition); }
			set { localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
			set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale {
			get { return parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale); }
		}

		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void Rotate(Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles); }
		public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }

		public Vector3 TransformPoint(Vector3 p) {
			Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, p);
			return parentValue == null ? local : parentValue.TransformPoint(local);
		}

		public Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 local = parentValue == null ? p : parentValue.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRotation) * (local - localPosition);
			return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
		}

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }
	}
}
