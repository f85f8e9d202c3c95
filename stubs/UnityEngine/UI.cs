// Stand-in for Unity's UI (UnityEngine.UI) and its events (UnityEngine.Events): texts, images
// and buttons whose onClick the host presses.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events {

	public delegate void UnityAction ();

	public class UnityEvent {
		List<UnityAction> calls = new List<UnityAction> ();

		public void AddListener (UnityAction call) {
			calls.Add (call);
		}

		public void Invoke () {
			foreach (UnityAction call in calls.ToArray ()) {
				call ();
			}
		}

		internal UnityEvent Copy () {
			UnityEvent copy = new UnityEvent ();
			copy.calls.AddRange (calls);
			return copy;
		}
	}
}

namespace UnityEngine.UI {

	public class Graphic : MonoBehaviour {
		public Color color = Color.white;
	}

	public class Text : Graphic {
		public string text = string.Empty;
	}

	public class Image : Graphic {
		public Sprite sprite;
	}

	// A disabled button ignores clicks.
	public class Button : MonoBehaviour {
		public UnityEvent onClick = new UnityEvent ();

		internal override Component CopyTo (GameObject owner) {
			Button copy = (Button)base.CopyTo (owner);
			copy.onClick = onClick.Copy ();
			return copy;
		}
	}
}
