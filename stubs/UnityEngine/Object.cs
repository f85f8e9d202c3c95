// Stand-in for the Unity engine (UnityEngine): objects, components, transforms and behaviours.
// Only what src/ calls, plus what the host (example/) needs; Engine.cs runs the world.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		internal static int lastId;
		internal int id = ++lastId;
		internal bool destroyed;

		public virtual string name { get; set; }

		public static implicit operator bool (Object obj) {
			return !ReferenceEquals (obj, null) && !obj.destroyed;
		}

		public static bool operator == (Object a, Object b) {
			if (!a || !b) {
				return !a && !b;
			}
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals (object other) {
			return ReferenceEquals (this, other);
		}

		public override int GetHashCode () {
			return id;
		}

		public static Object Instantiate (Object original) {
			return Engine.Instantiate ((GameObject)original, null, Quaternion.identity);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			return Engine.Instantiate ((GameObject)original, position, rotation);
		}

		public static void Destroy (Object obj, float t = 0f) {
			Engine.Destroy (obj, t);
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		internal bool active = true;
		internal bool inScene;
		internal readonly List<Component> components = new List<Component> ();
		public readonly Transform transform;

		public GameObject (string name) {
			this.name = name;
			transform = new Transform (this);
			Engine.Add (this);
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public Rigidbody2D rigidbody2D {
			get { return GetComponent<Rigidbody2D> (); }
		}

		public void SetActive (bool value) {
			if (active == value) {
				return;
			}
			active = value;
			if (value) {
				Engine.AwakeTree (this);
			} else {
				Engine.StopTree (this);
			}
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component c in components) {
				if (c is T found) {
					return found;
				}
			}
			return null;
		}

		internal List<Component> GetComponentsInTree () {
			List<Component> all = new List<Component> (components);
			foreach (Transform child in transform.children) {
				all.AddRange (child.gameObject.GetComponentsInTree ());
			}
			return all;
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			if (Engine.loaded && inScene && activeInHierarchy) {
				Engine.Awake (c);
			}
			return c;
		}

		public static GameObject Find (string name) {
			foreach (GameObject go in Engine.Scene ()) {
				if (go.name == name && go.activeInHierarchy) {
					return go;
				}
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			List<GameObject> found = new List<GameObject> ();
			foreach (GameObject go in Engine.Scene ()) {
				if (go.tag == tag && go.activeInHierarchy) {
					found.Add (go);
				}
			}
			return found.ToArray ();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string tag {
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public Rigidbody2D rigidbody2D {
			get { return GetComponent<Rigidbody2D> (); }
		}

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}

		// A copy for Instantiate: field values copied, the engine's own state fresh.
		internal virtual Component CopyTo (GameObject owner) {
			Component c = (Component)MemberwiseClone ();
			c.id = ++lastId;
			c.gameObject = owner;
			return c;
		}
	}

	public class Transform : Component, IEnumerable {
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1f, 1f, 1f);
		public Quaternion rotation = Quaternion.identity;

		internal Transform (GameObject owner) {
			gameObject = owner;
		}

		public Transform parent { get; private set; }

		public int childCount {
			get { return children.Count; }
		}

		Vector3 lossyScale {
			get { return parent == null ? localScale : Vector3.Scale (parent.lossyScale, localScale); }
		}

		// Rotation is ignored: a child sits at the parent's position plus its scaled local offset.
		public Vector3 position {
			get {
				if (parent == null) {
					return localPosition;
				}
				return parent.position + Vector3.Scale (parent.lossyScale, localPosition);
			}
			set {
				if (parent == null) {
					localPosition = value;
					return;
				}
				Vector3 origin = parent.position;
				Vector3 scale = parent.lossyScale;
				localPosition = new Vector3 (Unscale (value.x - origin.x, scale.x), Unscale (value.y - origin.y, scale.y), value.z - origin.z);
			}
		}

		static float Unscale (float offset, float scale) {
			return scale == 0f ? 0f : offset / scale;
		}

		public void SetParent (Transform newParent, bool worldPositionStays) {
			if (parent != null) {
				parent.children.Remove (this);
			}
			parent = newParent;
			if (newParent != null) {
				newParent.children.Add (this);
			}
		}

		public Transform Find (string childName) {
			foreach (Transform child in children) {
				if (child.name == childName) {
					return child;
				}
			}
			return null;
		}

		public void Rotate (Vector3 eulerAngles) {
			rotation.eulerAngles = rotation.eulerAngles + eulerAngles;
		}

		public IEnumerator GetEnumerator () {
			return new List<Transform> (children).GetEnumerator ();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;
		internal List<Engine.Routine> routines = new List<Engine.Routine> ();

		internal override Component CopyTo (GameObject owner) {
			MonoBehaviour c = (MonoBehaviour)base.CopyTo (owner);
			c.awoken = false;
			c.started = false;
			c.routines = new List<Engine.Routine> ();
			return c;
		}

		public Coroutine StartCoroutine (IEnumerator routine) {
			return Engine.StartRoutine (this, routine, null);
		}

		public Coroutine StartCoroutine (string methodName) {
			return Engine.StartRoutine (this, (IEnumerator)Engine.Method (GetType (), methodName).Invoke (this, null), methodName);
		}

		public void StopCoroutine (string methodName) {
			foreach (Engine.Routine r in routines.ToArray ()) {
				if (r.name == methodName) {
					r.stopped = true;
					routines.Remove (r);
				}
			}
		}
	}

	public class Coroutine {
	}

	public class YieldInstruction {
	}

	public class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame : YieldInstruction {
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute {
	}

	public class ScriptableObject : Object {
	}
}
