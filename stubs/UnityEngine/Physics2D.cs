// Stand-in for Unity's 2D physics: bodies move by their velocity, dynamic ones fall, boxes are
// axis-aligned (rotation ignored), a dynamic body comes to rest on top of what it lands on, and
// the contact and trigger messages go to both sides.
using System.Collections.Generic;

namespace UnityEngine {

	public enum CollisionDetectionMode2D {
		None,
		Discrete,
		Continuous
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public bool isKinematic;
		/// <summary>
		/// This stub stores the value but never reads it; Unity uses it to choose discrete or
		/// continuous collision detection.
		/// </summary>
		public CollisionDetectionMode2D collisionDetectionMode;
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;

		internal virtual Vector2 Min {
			get { return transform.position; }
		}

		internal virtual Vector2 Max {
			get { return transform.position; }
		}

		internal bool Contains (Vector2 p) {
			return p.x >= Min.x && p.x <= Max.x && p.y >= Min.y && p.y <= Max.y;
		}

		internal bool Overlaps (Collider2D other) {
			return Min.x < other.Max.x && other.Min.x < Max.x && Min.y < other.Max.y && other.Min.y < Max.y;
		}

		internal bool Dynamic {
			get {
				Rigidbody2D body = GetComponent<Rigidbody2D> ();
				return body != null && !body.isKinematic;
			}
		}
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2 (1f, 1f);
		public Vector2 offset;

		/// <summary>
		/// The box ignores the transform's scale here, unlike Unity, where a box collider grows and
		/// shrinks with its transform.
		/// </summary>
		internal override Vector2 Min {
			get { return (Vector2)transform.position + offset - size / 2f; }
		}

		internal override Vector2 Max {
			get { return (Vector2)transform.position + offset + size / 2f; }
		}
	}

	public class Collision2D {
		public Collider2D collider;

		public GameObject gameObject {
			get { return collider.gameObject; }
		}

		public Transform transform {
			get { return collider.transform; }
		}
	}

	public struct RaycastHit2D {
		public Collider2D collider;

		public static implicit operator bool (RaycastHit2D hit) {
			return hit.collider;
		}
	}

	public static class Physics2D {
		const float gravity = 9.81f;
		static HashSet<long> touching = new HashSet<long> ();
		static HashSet<long> overlapping = new HashSet<long> ();

		internal static void Reset () {
			touching.Clear ();
			overlapping.Clear ();
		}

		public static Collider2D OverlapPoint (Vector2 point) {
			foreach (Collider2D c in Colliders ()) {
				if (c.Contains (point)) {
					return c;
				}
			}
			return null;
		}

		// Only a zero direction is asked for here: the hit is the collider holding the point.
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction) {
			return new RaycastHit2D { collider = OverlapPoint (origin) };
		}

		static List<Collider2D> Colliders () {
			return Engine.Active<Collider2D> ().FindAll (c => c.enabled);
		}

		static long Key (Collider2D a, Collider2D b) {
			return a.id < b.id ? ((long)a.id << 32) | (uint)b.id : ((long)b.id << 32) | (uint)a.id;
		}

		internal static void Step () {
			float dt = Time.deltaTime;
			foreach (Rigidbody2D body in Engine.Active<Rigidbody2D> ()) {
				if (!body.isKinematic) {
					// Non-kinematic bodies fall at a fixed 9.81 here, whereas Unity applies
					// Physics2D.gravity times each body's gravityScale.
					body.velocity.y -= gravity * dt;
				}
				body.transform.position = body.transform.position + (Vector3)(body.velocity * dt);
			}

			List<Collider2D> colliders = Colliders ();
			List<Collider2D> solid = colliders.FindAll (c => !c.isTrigger);
			List<Collider2D> falling = solid.FindAll (c => c.Dynamic);
			falling.Sort ((a, b) => a.Min.y.CompareTo (b.Min.y));

			// Lowest first, so that a stack settles from the bottom up.
			List<Collider2D[]> contacts = new List<Collider2D[]> ();
			HashSet<long> nowTouching = new HashSet<long> ();
			foreach (Collider2D body in falling) {
				foreach (Collider2D other in solid) {
					if (other.gameObject == body.gameObject || !body.Overlaps (other)) {
						continue;
					}
					if (other.Dynamic && other.transform.position.y > body.transform.position.y) {
						continue;
					}
					Vector3 p = body.transform.position;
					body.transform.position = new Vector3 (p.x, p.y + other.Max.y - body.Min.y, p.z);
					body.GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
					if (nowTouching.Add (Key (body, other))) {
						contacts.Add (new Collider2D[] { body, other });
					}
				}
			}
			foreach (Collider2D[] pair in contacts) {
				string message = touching.Contains (Key (pair [0], pair [1])) ? "OnCollisionStay2D" : "OnCollisionEnter2D";
				Send (pair [0], message, new Collision2D { collider = pair [1] });
				Send (pair [1], message, new Collision2D { collider = pair [0] });
			}
			// In this stub, pairs that stop touching get no OnCollisionExit2D, and overlapping
			// triggers get only OnTriggerEnter2D; Unity also sends the Exit and Stay messages.
			touching = nowTouching;

			HashSet<long> nowOverlapping = new HashSet<long> ();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider2D a = colliders [i], b = colliders [j];
					if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a.Overlaps (b)) {
						long key = Key (a, b);
						nowOverlapping.Add (key);
						if (!overlapping.Contains (key)) {
							Send (a, "OnTriggerEnter2D", b);
							Send (b, "OnTriggerEnter2D", a);
						}
					}
				}
			}
			overlapping = nowOverlapping;
		}

		static void Send (Collider2D target, string message, object arg) {
			foreach (Component c in target.gameObject.components.ToArray ()) {
				if (c is MonoBehaviour mb && mb.awoken) {
					Engine.Call (mb, message, arg);
				}
			}
		}
	}
}
