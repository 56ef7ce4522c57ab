// Stand-in for the Unity engine: plain physics on boxes around the colliders.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Imitates Unity physics with axis-aligned world boxes, where each collider stands for the box
	/// around its local box. A step drives grounded wheels and integrates each rigidbody, then
	/// pairs the overlapping boxes. Trigger or collision messages follow from comparing this step's
	/// touching pairs with the last step's, keyed by the two collider ids.
	/// </summary>
	public enum ForceMode { Force, Impulse }

	public class Collider : Component {
		static int count;
		[NonSerialized] internal readonly int id = ++count;
		bool enabledValue = true;
		public bool isTrigger;

		public bool enabled {
			get { return enabledValue; }
			set { enabledValue = value; }
		}

		public Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody rb = t.gameObject.rigidbody;
					if (rb) return rb;
				}
				return null;
			}
		}

		/// <summary>The box in the collider's own space; false when it has none.</summary>
		internal virtual bool LocalBox(out Vector3 center, out Vector3 size) {
			center = Vector3.zero;
			size = Vector3.one;
			return true;
		}

		public Bounds bounds {
			get {
				Vector3 c, s;
				if (!LocalBox(out c, out s)) return new Bounds(transform.position, Vector3.zero);
				Bounds b = new Bounds(transform.TransformPoint(c), Vector3.zero);
				for (int i = 0; i < 8; i++) {
					Vector3 corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
					b.Encapsulate(transform.TransformPoint(c + Vector3.Scale(corner, s)));
				}
				return b;
			}
		}
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override bool LocalBox(out Vector3 c, out Vector3 s) {
			c = center;
			s = size;
			return true;
		}
	}

	public class MeshCollider : Collider {
		public Mesh mesh;

		internal override bool LocalBox(out Vector3 c, out Vector3 s) {
			c = mesh == null ? Vector3.zero : mesh.bounds.center;
			s = mesh == null ? Vector3.zero : mesh.bounds.size;
			return mesh != null;
		}
	}

	public class WheelCollider : Collider {
		public float radius = 0.5f;
		public float motorTorque;
		public float brakeTorque;
		public float steerAngle;

		internal override bool LocalBox(out Vector3 c, out Vector3 s) {
			c = s = Vector3.zero;
			return false;
		}

		/// <summary>True while another object's solid collider lies within the radius below the wheel.</summary>
		public bool isGrounded {
			get {
				Rigidbody own = attachedRigidbody;
				Vector3 from = transform.position;
				foreach (Collider c in Physics.Colliders()) {
					if (c.isTrigger || (own && c.attachedRigidbody == own)) continue;
					float t;
					Vector3 n;
					Bounds b = c.bounds;
					if (Physics.Contains(b, from) || Physics.RayBox(from, -Vector3.up, b, out t, out n) && t <= radius) return true;
				}
				return false;
			}
		}

		/// <summary>
		/// A grounded wheel pushes its body along its heading (forward turned by steerAngle) with
		/// motorTorque / radius; its brakeTorque takes from that and holds the body's motion along
		/// the heading back. A wheel that drives or steers also keeps its place on the body from
		/// sliding across its heading, so that a steered body turns.
		/// </summary>
		internal void Drive(float dt) {
			Rigidbody rb = attachedRigidbody;
			if (!rb || rb.isKinematic || !isGrounded) return;
			Vector3 heading = Quaternion.AngleAxis(steerAngle, transform.up) * transform.forward;
			rb.AddForce(heading * Mathf.Sign(motorTorque) * Mathf.Max(0, Mathf.Abs(motorTorque) - brakeTorque) / radius);
			float stop = brakeTorque / radius / rb.mass * dt;
			rb.velocity -= heading * Mathf.Clamp(Vector3.Dot(rb.velocity, heading), -stop, stop);
			if (steerAngle == 0 && motorTorque == 0) return;
			Vector3 side = Vector3.Cross(transform.up, heading);
			Vector3 r = transform.position - rb.transform.TransformPoint(rb.centerOfMass);
			float slip = Vector3.Dot(rb.velocity + Vector3.Cross(rb.angularVelocity, r), side);
			rb.AddForceAtPosition(-side * slip * rb.mass / dt / (2 + 2 * r.sqrMagnitude), transform.position);
		}
	}

	public class Rigidbody : Component {
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public bool isKinematic;
		public bool detectCollisions = true;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public Vector3 centerOfMass;
		[NonSerialized] internal Vector3 force;
		[NonSerialized] internal Vector3 torque;

		public Quaternion rotation {
			get { return transform.rotation; }
			set { transform.rotation = value; }
		}

		public void MoveRotation(Quaternion rot) { rotation = rot; }

		public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
		public void AddForce(Vector3 f, ForceMode mode) {
			if (isKinematic) return;
			if (mode == ForceMode.Force) force += f;
			else velocity += f / mass;
		}
		public void AddRelativeForce(Vector3 f) { AddForce(transform.TransformDirection(f)); }

		public void AddTorque(Vector3 t) { AddTorque(t, ForceMode.Force); }
		/// <summary>
		/// Impulse torque is divided by mass here, unlike Unity, which uses the body's inertia
		/// tensor.
		/// </summary>
		public void AddTorque(Vector3 t, ForceMode mode) {
			if (isKinematic) return;
			if (mode == ForceMode.Force) torque += t;
			else angularVelocity += t / mass;
		}
		public void AddRelativeTorque(Vector3 t) { AddTorque(transform.TransformDirection(t)); }

		public void AddForceAtPosition(Vector3 f, Vector3 position) { AddForceAtPosition(f, position, ForceMode.Force); }
		public void AddForceAtPosition(Vector3 f, Vector3 position, ForceMode mode) {
			AddForce(f, mode);
			AddTorque(Vector3.Cross(position - transform.TransformPoint(centerOfMass), f), mode);
		}

		/// <summary>
		/// No gravity is applied and overlapping bodies are never pushed apart, unlike Unity, which
		/// applies gravity by default and resolves contacts.
		/// </summary>
		internal void Integrate(float dt) {
			if (isKinematic) {
				force = torque = Vector3.zero;
				return;
			}
			velocity += force / mass * dt;
			angularVelocity += torque / mass * dt;
			force = torque = Vector3.zero;
			velocity *= Mathf.Clamp01(1f - drag * dt);
			angularVelocity *= Mathf.Clamp01(1f - angularDrag * dt);
			transform.position += velocity * dt;
			float w = angularVelocity.magnitude;
			if (w > 1e-6f) transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
		}
	}

	public struct ContactPoint {
		public Vector3 point;
		public Vector3 normal;
	}

	public class Collision {
		public Collider collider;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	public struct RaycastHit {
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public static class Physics {
		static readonly HashSet<long> ignored = new HashSet<long>();
		static Dictionary<long, KeyValuePair<Collider, Collider>> touching = new Dictionary<long, KeyValuePair<Collider, Collider>>();

		static long Key(Collider a, Collider b) { return a.id < b.id ? ((long)a.id << 32) | (uint)b.id : ((long)b.id << 32) | (uint)a.id; }

		internal static void Reset() {
			ignored.Clear();
			touching.Clear();
		}

		internal static List<Collider> Colliders() {
			List<Collider> list = new List<Collider>();
			foreach (Object o in Object.FindObjectsOfType(typeof(Collider))) {
				Collider c = (Collider)o;
				Vector3 center, size;
				if (c.enabled && c.LocalBox(out center, out size)) list.Add(c);
			}
			return list;
		}

		static bool InMask(Collider c, int layerMask) { return (layerMask & (1 << c.gameObject.layer)) != 0; }

		internal static bool Contains(Bounds b, Vector3 p) {
			Vector3 lo = b.min, hi = b.max;
			return p.x > lo.x && p.x < hi.x && p.y > lo.y && p.y < hi.y && p.z > lo.z && p.z < hi.z;
		}

		/// <summary>Where a ray from outside the box enters it, with the normal of that face.</summary>
		internal static bool RayBox(Vector3 origin, Vector3 dir, Bounds b, out float distance, out Vector3 normal) {
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			int axis = -1;
			Vector3 lo = b.min, hi = b.max;
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(dir[i]) < 1e-9f) {
					if (origin[i] < lo[i] || origin[i] > hi[i]) {
						distance = 0;
						normal = Vector3.zero;
						return false;
					}
					continue;
				}
				float t1 = (lo[i] - origin[i]) / dir[i], t2 = (hi[i] - origin[i]) / dir[i];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > tmin) { tmin = t1; axis = i; }
				if (t2 < tmax) tmax = t2;
			}
			distance = tmin;
			normal = Vector3.zero;
			if (axis < 0 || tmin > tmax || tmin < 0) return false;
			normal[axis] = dir[axis] > 0 ? -1 : 1;
			return true;
		}

		static float Distance(Bounds b, Vector3 p) {
			Vector3 closest = Vector3.Max(b.min, Vector3.Min(b.max, p));
			return (closest - p).magnitude;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) {
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			bool found = false;
			// Tests each collider's world axis-aligned box, so a rotated box can be hit where
			// Unity would miss its real shape.
			foreach (Collider c in Colliders()) {
				if (!InMask(c, layerMask)) continue;
				float t;
				Vector3 n;
				if (!RayBox(origin, dir, c.bounds, out t, out n) || t > distance || found && t >= hitInfo.distance) continue;
				found = true;
				hitInfo.distance = t;
				hitInfo.point = origin + dir * t;
				hitInfo.normal = n;
				hitInfo.collider = c;
			}
			return found;
		}

		public static bool CheckSphere(Vector3 position, float radius, int layerMask) {
			foreach (Collider c in Colliders()) if (InMask(c, layerMask) && Distance(c.bounds, position) <= radius) return true;
			return false;
		}

		/// <summary>
		/// Tests nine spheres spaced along the segment, unlike Unity, which tests the exact
		/// capsule.
		/// </summary>
		public static bool CheckCapsule(Vector3 start, Vector3 end, float radius, int layerMask) {
			for (int i = 0; i <= 8; i++)
				if (CheckSphere(Vector3.Lerp(start, end, i / 8f), radius, layerMask)) return true;
			return false;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius) {
			List<Collider> found = new List<Collider>();
			foreach (Collider c in Colliders()) if (Distance(c.bounds, position) <= radius) found.Add(c);
			return found.ToArray();
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2) { IgnoreCollision(collider1, collider2, true); }
		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore) {
			if (ignore) ignored.Add(Key(collider1, collider2));
			else ignored.Remove(Key(collider1, collider2));
		}

		static bool Overlap(Bounds a, Bounds b) {
			Vector3 alo = a.min, ahi = a.max, blo = b.min, bhi = b.max;
			return alo.x < bhi.x && blo.x < ahi.x && alo.y < bhi.y && blo.y < ahi.y && alo.z < bhi.z && blo.z < ahi.z;
		}

		/// <summary>
		/// One physics step: bodies move, then the trigger and collision messages of the pairs that
		/// overlap go to both objects.
		/// </summary>
		internal static void Simulate(float dt) {
			foreach (Object o in Object.FindObjectsOfType(typeof(WheelCollider))) if (((WheelCollider)o).enabled) ((WheelCollider)o).Drive(dt);
			foreach (Object o in Object.FindObjectsOfType(typeof(Rigidbody))) ((Rigidbody)o).Integrate(dt);
			List<Collider> all = Colliders();
			Bounds[] boxes = new Bounds[all.Count];
			for (int i = 0; i < all.Count; i++) boxes[i] = all[i].bounds;
			Dictionary<long, KeyValuePair<Collider, Collider>> now = new Dictionary<long, KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all[i], b = all[j];
					if (!Overlap(boxes[i], boxes[j]) || ignored.Contains(Key(a, b))) continue;
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if (ra && ra == rb || ra && !ra.detectCollisions || rb && !rb.detectCollisions) continue;
					// A trigger pair counts here even when neither collider has a rigidbody,
					// unlike Unity, which sends trigger messages only when at least one of them
					// has one.
					if (a.isTrigger || b.isTrigger || ra || rb) now[Key(a, b)] = new KeyValuePair<Collider, Collider>(a, b);
				}
			Dictionary<long, KeyValuePair<Collider, Collider>> before = touching;
			touching = now;
			foreach (KeyValuePair<long, KeyValuePair<Collider, Collider>> p in now)
				Contact(p.Value.Key, p.Value.Value, before.ContainsKey(p.Key) ? "Stay" : "Enter");
			foreach (KeyValuePair<long, KeyValuePair<Collider, Collider>> p in before)
				if (!now.ContainsKey(p.Key) && p.Value.Key && p.Value.Value && p.Value.Key.gameObject.live && p.Value.Value.gameObject.live)
					Contact(p.Value.Key, p.Value.Value, "Exit");
		}

		static void Contact(Collider a, Collider b, string phase) {
			if (!a || !b) return;
			if (a.isTrigger || b.isTrigger) {
				a.gameObject.SendMessage("OnTrigger" + phase, b, SendMessageOptions.DontRequireReceiver);
				if (a && b) b.gameObject.SendMessage("OnTrigger" + phase, a, SendMessageOptions.DontRequireReceiver);
			} else if (phase != "Stay") {
				a.gameObject.SendMessage("OnCollision" + phase, Hit(a, b), SendMessageOptions.DontRequireReceiver);
				if (a && b) b.gameObject.SendMessage("OnCollision" + phase, Hit(b, a), SendMessageOptions.DontRequireReceiver);
			}
		}

		/// <summary>What the object of collider self learns when it touches other.</summary>
		static Collision Hit(Collider self, Collider other) {
			Collision c = new Collision();
			c.collider = other;
			Rigidbody rs = self.attachedRigidbody, ro = other.attachedRigidbody;
			c.relativeVelocity = (ro ? ro.velocity : Vector3.zero) - (rs ? rs.velocity : Vector3.zero);
			Bounds a = self.bounds, b = other.bounds;
			ContactPoint p = new ContactPoint();
			// Gives one contact at the middle of the boxes' overlap, with the normal between their
			// centers, unlike Unity's real contact points.
			p.point = (Vector3.Max(a.min, b.min) + Vector3.Min(a.max, b.max)) * 0.5f;
			p.normal = (a.center - b.center).normalized;
			c.contacts = new ContactPoint[] { p };
			return c;
		}
	}
}
