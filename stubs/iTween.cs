// Working replacement for the iTween helper: each tween is a component on its target that
// advances every frame over "time" with "easetype", once or ping-pong ("looptype"), touching
// only the axes given. Keys are taken case-blind.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class iTween : MonoBehaviour {

	public enum EaseType {
		linear,
		easeInBack,
		easeInOutCubic
	}

	public enum LoopType {
		none,
		pingPong
	}

	enum Kind {
		Scale,
		Move,
		Rotate,
		Fade
	}

	Kind kind;
	float duration = 1f;
	float elapsed;
	/// <summary>
	/// The ease defaults to linear here; iTween's own default ease is easeOutExpo.
	/// </summary>
	EaseType ease;
	LoopType loop;
	Vector3 from;
	Vector3 to;
	List<KeyValuePair<Component, float>> fading;
	float alpha;

	public static Hashtable Hash (params object[] args) {
		Hashtable table = new Hashtable (StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) {
			table [args [i]] = args [i + 1];
		}
		return table;
	}

	public static void ScaleTo (GameObject target, Hashtable args) {
		Launch (target, args, Kind.Scale, target.transform.localScale);
	}

	public static void MoveTo (GameObject target, Hashtable args) {
		Launch (target, args, Kind.Move, target.transform.position);
	}

	public static void RotateBy (GameObject target, Hashtable args) {
		Launch (target, args, Kind.Rotate, target.transform.rotation.eulerAngles);
	}

	public static void FadeTo (GameObject target, Hashtable args) {
		Launch (target, args, Kind.Fade, new Vector3 ());
	}

	public static void Stop (GameObject target) {
		foreach (Component c in target.components.ToArray ()) {
			if (c is iTween tween) {
				tween.enabled = false;
				Destroy (tween);
			}
		}
	}

	static void Launch (GameObject target, Hashtable args, Kind kind, Vector3 start) {
		iTween tween = target.AddComponent<iTween> ();
		tween.kind = kind;
		tween.from = start;
		// Only time, easetype, looptype, the axes and alpha are read; other iTween keys, such as
		// delay or oncomplete, are ignored here.
		if (args.ContainsKey ("time")) {
			tween.duration = Convert.ToSingle (args ["time"]);
		}
		if (args.ContainsKey ("easetype")) {
			// Only an EaseType value casts here; iTween also accepts the ease's name as a string.
			tween.ease = (EaseType)args ["easetype"];
		}
		if (args.ContainsKey ("looptype")) {
			tween.loop = (LoopType)args ["looptype"];
		}
		Func<string, float, float> end = (axis, at) => !args.ContainsKey (axis) ? at
			: kind == Kind.Rotate ? at + Convert.ToSingle (args [axis]) * 360f : Convert.ToSingle (args [axis]);
		tween.to = new Vector3 (end ("x", start.x), end ("y", start.y), end ("z", start.z));
		if (kind == Kind.Fade) {
			tween.alpha = Convert.ToSingle (args ["alpha"]);
			tween.fading = new List<KeyValuePair<Component, float>> ();
			foreach (Component c in target.GetComponentsInTree ()) {
				if (c is Graphic g) {
					tween.fading.Add (new KeyValuePair<Component, float> (c, g.color.a));
				} else if (c is SpriteRenderer s) {
					tween.fading.Add (new KeyValuePair<Component, float> (c, s.color.a));
				}
			}
		}
	}

	void Update () {
		elapsed += Time.deltaTime;
		float t = duration <= 0f ? 1f : elapsed / duration;
		bool done = false;
		if (loop == LoopType.pingPong) {
			t = t % 2f;
			if (t > 1f) {
				t = 2f - t;
			}
		} else if (t >= 1f) {
			t = 1f;
			done = true;
		}
		Apply (Ease (t));
		if (done) {
			enabled = false;
			Destroy (this);
		}
	}

	float Ease (float t) {
		switch (ease) {
		case EaseType.easeInBack:
			return t * t * (2.70158f * t - 1.70158f);
		case EaseType.easeInOutCubic:
			return t < 0.5f ? 4f * t * t * t : 1f - (float)Math.Pow (-2f * t + 2f, 3) / 2f;
		default:
			return t;
		}
	}

	void Apply (float p) {
		Vector3 v = new Vector3 (from.x + (to.x - from.x) * p, from.y + (to.y - from.y) * p, from.z + (to.z - from.z) * p);
		switch (kind) {
		case Kind.Scale:
			transform.localScale = v;
			break;
		case Kind.Move:
			transform.position = v;
			break;
		case Kind.Rotate:
			transform.rotation.eulerAngles = v;
			break;
		case Kind.Fade:
			foreach (KeyValuePair<Component, float> f in fading) {
				float a = f.Value + (alpha - f.Value) * p;
				if (f.Key is Graphic g) {
					g.color.a = a;
				} else {
					((SpriteRenderer)f.Key).color.a = a;
				}
			}
			break;
		}
	}
}
