// Stands in for the Unity engine: UI texts, images and buttons, events, and the scene management
// namespace.
using System.Collections.Generic;

namespace UnityEngine.UI {
	public class Text : MonoBehaviour {
		public virtual string text { get; set; }
	}

	public class Image : MonoBehaviour {
	}

	public class Button : MonoBehaviour {
		public UnityEngine.Events.UnityEvent onClick = new UnityEngine.Events.UnityEvent();
	}
}

namespace UnityEngine.Events {
	public delegate void UnityAction();

	public class UnityEvent {
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction listener) {
			listeners.Add(listener);
		}

		public void Invoke() {
			foreach (UnityAction listener in listeners.ToArray()) {
				listener();
			}
		}
	}
}

namespace UnityEngine.SceneManagement {
	// CollisionHandler's using needs the namespace; nothing in it is called.
	public static class SceneManager {
	}
}
