// Stand-in for the Unity engine: plain physics. Every collider is a box (a BoxCollider's center and
// size, others the box of their bounds); rays hit the nearest enabled collider on the mask; triggers
// send Enter/Stay/Exit against CharacterControllers and Rigidbodies (a trigger with a Rigidbody also against still colliders); CharacterController.Move is
// stopped by solid colliders; a Rigidbody falls with gravity until a solid collider holds it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public struct LayerMask {
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
	}
	[Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point, normal;
		public float distance;
		public Transform transform { get { return collider ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider ? collider.attachedRigidbody : null; } }
	}
	public class Collision {
		public Collider collider;
		public Vector3 relativeVelocity;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}
	public class ControllerColliderHit {
		public CharacterController controller;
		public Collider collider;
		public Vector3 point, normal, moveDirection;
		public float moveLength;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	public class Collider : Behaviour {
		public bool isTrigger;
		/// <summary>The box in local space: center and size.</summary>
		internal virtual Bounds Local { get { return new Bounds(Vector3.zero, Vector3.one); } }
		public Bounds bounds {
			get {
				Bounds l = Local;
				Matrix4x4 m = transform.localToWorldMatrix;
				Bounds b = new Bounds(m.MultiplyPoint3x4(l.center), Vector3.zero);
				for (int i = 0; i < 8; i++)
					b.Encapsulate(m.MultiplyPoint3x4(l.center + Vector3.Scale(l.extents, new Vector3((i & 1) * 2 - 1, (i & 2) - 1, (i & 4) / 2 - 1))));
				return b;
			}
		}
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
	}
	public class BoxCollider : Collider {
		public Vector3 center, size = Vector3.one;
		internal override Bounds Local { get { return new Bounds(center, size); } }
	}
	public class MeshCollider : Collider {
		public Mesh sharedMesh;
		public bool convex;
		internal override Bounds Local { get { return sharedMesh != null ? sharedMesh.bounds : base.Local; } }
	}
	public class CharacterController : Collider {
		public Vector3 center;
		/// <summary>
		/// slopeLimit, stepOffset and skinWidth are never read by this stub, unlike Unity, where
		/// the controller uses them to climb steps and slopes and to keep a contact gap.
		/// </summary>
		public float radius = 0.5f, height = 2, slopeLimit = 45, stepOffset = 0.3f, skinWidth = 0.08f;
		public bool isGrounded { get; private set; }
		public Vector3 velocity { get; private set; }
		public CollisionFlags collisionFlags { get; private set; }
		internal override Bounds Local { get { return new Bounds(center, new Vector3(radius * 2, height, radius * 2)); } }
		/// <summary>
		/// speed.y is kept and added to gravity here, unlike Unity, which ignores the y part of the
		/// speed passed to SimpleMove.
		/// </summary>
		public bool SimpleMove(Vector3 speed) { Move((speed + Physics.gravity) * Time.deltaTime); return isGrounded; }
		public CollisionFlags Move(Vector3 motion) {
			if (!enabled) return CollisionFlags.None;
			Vector3 start = transform.position;
			CollisionFlags flags = CollisionFlags.None;
			var hits = new List<Collider>();
			// Each axis moves on its own, y first, and a blocked step is undone in full. The
			// controller therefore stops short of a wall by up to that step's length, where Unity
			// moves it up to contact and slides it along the surface.
			foreach (Vector3 step in new[] { new Vector3(0, motion.y, 0), new Vector3(motion.x, 0, 0), new Vector3(0, 0, motion.z) }) {
				if (step == Vector3.zero) continue;
				transform.position += step;
				Collider blocker = Physics.Solid(this);
				if (blocker == null) continue;
				transform.position -= step;
				hits.Add(blocker);
				flags |= step.y < 0 ? CollisionFlags.Below : step.y > 0 ? CollisionFlags.Above : CollisionFlags.Sides;
			}
			isGrounded = (flags & CollisionFlags.Below) != 0;
			collisionFlags = flags;
			velocity = (transform.position - start) / Time.deltaTime;
			foreach (Collider c in hits.Distinct())
				Host.Send(gameObject, "OnControllerColliderHit", new ControllerColliderHit { controller = this, collider = c, point = Vector3.Max(c.bounds.min, Vector3.Min(c.bounds.max, transform.position)), normal = (transform.position - c.bounds.center).normalized, moveDirection = motion.normalized, moveLength = motion.magnitude });
			return flags;
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public float mass = 1;
		public bool useGravity = true, isKinematic, freezeRotation;
		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode) {
			velocity += mode == ForceMode.Force ? force * Time.fixedDeltaTime / mass : mode == ForceMode.Acceleration ? force * Time.fixedDeltaTime : mode == ForceMode.Impulse ? force / mass : force;
		}
		public void AddExplosionForce(float force, Vector3 position, float radius) {
			Vector3 d = transform.position - position;
			if (d.magnitude <= radius) AddForce(d.normalized * force * (1 - d.magnitude / radius), ForceMode.Impulse);
		}
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		public const int DefaultRaycastLayers = ~4;
		static readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();
		internal static void Clear() { touching.Clear(); }

		static IEnumerable<Collider> All() { return Object.FindObjectsOfType<Collider>().Where(c => c.enabled); }
		/// <summary>A solid collider that the given one overlaps, other than its own object's.</summary>
		internal static Collider Solid(Collider self) {
			Bounds b = self.bounds;
			return All().FirstOrDefault(c => !c.isTrigger && c.gameObject != self.gameObject && !c.transform.IsChildOf(self.transform) && c.bounds.Intersects(b) && Overlap(c.bounds, b));
		}
		static bool Overlap(Bounds a, Bounds b) {
			return a.min.x < b.max.x - 1e-4f && b.min.x < a.max.x - 1e-4f && a.min.y < b.max.y - 1e-4f && b.min.y < a.max.y - 1e-4f && a.min.z < b.max.z - 1e-4f && b.min.z < a.max.z - 1e-4f;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction) { RaycastHit h; return Raycast(origin, direction, out h, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) { RaycastHit h; return Raycast(origin, direction, out h, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) { return Raycast(origin, direction, out hit, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) { return Raycast(origin, direction, out hit, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { return Raycast(ray.origin, ray.direction, out hit, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask) { return Raycast(ray.origin, ray.direction, out hit, maxDistance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask) {
			hit = new RaycastHit { distance = Mathf.Infinity };
			Ray ray = new Ray(origin, direction);
			foreach (Collider c in All().Where(c => (layerMask & 1 << c.gameObject.layer) != 0)) {
				Bounds b = c.bounds;
				float d;
				if (b.Contains(origin) || !Enter(b, ray, out d) || d > maxDistance || d >= hit.distance) continue;
				Vector3 p = ray.GetPoint(d), n = p - b.center;
				Vector3 e = b.extents, q = new Vector3(Mathf.Abs(n.x) / Mathf.Max(e.x, 1e-5f), Mathf.Abs(n.y) / Mathf.Max(e.y, 1e-5f), Mathf.Abs(n.z) / Mathf.Max(e.z, 1e-5f));
				n = q.x >= q.y && q.x >= q.z ? new Vector3(Math.Sign(n.x), 0, 0) : q.y >= q.z ? new Vector3(0, Math.Sign(n.y), 0) : new Vector3(0, 0, Math.Sign(n.z));
				hit = new RaycastHit { collider = c, distance = d, point = p, normal = n };
			}
			return hit.collider != null;
		}
		/// <summary>Where a ray enters a box (slab test).</summary>
		static bool Enter(Bounds b, Ray r, out float d) {
			float near = 0, far = Mathf.Infinity;
			Vector3 o = r.origin, dir = r.direction, min = b.min, max = b.max;
			float[] os = { o.x, o.y, o.z }, ds = { dir.x, dir.y, dir.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
			d = 0;
			for (int i = 0; i < 3; i++) {
				if (Mathf.Abs(ds[i]) < 1e-8f) { if (os[i] < mins[i] || os[i] > maxs[i]) return false; continue; }
				float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
				near = Mathf.Max(near, Mathf.Min(t1, t2)); far = Mathf.Min(far, Mathf.Max(t1, t2));
				if (near > far) return false;
			}
			d = near;
			return true;
		}
		public static bool Linecast(Vector3 start, Vector3 end) { RaycastHit h; return Linecast(start, end, out h, DefaultRaycastLayers); }
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit) { return Linecast(start, end, out hit, DefaultRaycastLayers); }
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit, int layerMask) { return Raycast(start, end - start, out hit, (end - start).magnitude, layerMask); }

		/// <summary>One fixed step: bodies fall and stop on solid colliders; triggers get their messages.</summary>
		internal static void Simulate() {
			foreach (Rigidbody r in Object.FindObjectsOfType<Rigidbody>().Where(r => !r.isKinematic)) {
				if (r.useGravity) r.velocity += gravity * Time.fixedDeltaTime;
				Vector3 step = r.velocity * Time.fixedDeltaTime;
				r.transform.position += step;
				Collider own = r.GetComponent<Collider>(), hit = own != null && own.enabled && !own.isTrigger ? Solid(own) : null;
				if (hit != null) {
					r.transform.position -= step;
					Vector3 v = r.velocity;
					r.velocity = Vector3.zero;
					// OnCollisionEnter goes only to the falling body, and only when it was moving
					// faster than 0.5, unlike Unity, which sends it to both objects on every new
					// contact.
					if (v.magnitude > 0.5f) Host.Send(r.gameObject, "OnCollisionEnter", new Collision { collider = hit, relativeVelocity = v });
				}
			}
			var all = All().ToList();
			var movers = all.Where(c => c is CharacterController || c.attachedRigidbody != null).ToList();
			var still = all.Where(c => !c.isTrigger && !movers.Contains(c)).ToList();
			var now = new HashSet<KeyValuePair<Collider, Collider>>();
			foreach (Collider t in all.Where(c => c.isTrigger)) foreach (Collider m in t.attachedRigidbody == null ? movers : movers.Concat(still))
				if (m != t && m.gameObject != t.gameObject && Overlap(t.bounds, m.bounds)) now.Add(new KeyValuePair<Collider, Collider>(t, m));
			foreach (var p in touching.Where(p => !now.Contains(p)).ToList()) Pair(p, "OnTriggerExit");
			foreach (var p in now) Pair(p, touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
			touching.Clear();
			touching.UnionWith(now);
		}
		static void Pair(KeyValuePair<Collider, Collider> p, string message) {
			if (p.Key) Host.Send(p.Key.gameObject, message, p.Value);
			if (p.Value && p.Key) Host.Send(p.Value.attachedRigidbody != null ? p.Value.attachedRigidbody.gameObject : p.Value.gameObject, message, p.Key);
		}
	}
}
