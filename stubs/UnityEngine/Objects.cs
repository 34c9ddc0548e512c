// Stands in for the Unity engine: scene objects, components and behaviours, with only the members
// that the battle's scripts, its start and its tests call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine {
	public class Object {
		public string name;

		// Clones the object with its children and components; fields that pointed inside the
		// original now point at the clone's matching parts, and events start with no listeners.
		public static GameObject Instantiate(GameObject original) {
			Dictionary<Object, Object> clones = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(original, clones);
			clone.name = original.name + "(Clone)";
			foreach (Object copy in clones.Values) {
				for (System.Type type = copy.GetType(); copy is Component && type != typeof(Object); type = type.BaseType) {
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object value = field.GetValue(copy);
						if (value is Object && clones.ContainsKey((Object)value)) {
							field.SetValue(copy, clones[(Object)value]);
						} else if (value is UnityEvent) {
							field.SetValue(copy, new UnityEvent());
						}
					}
				}
			}
			return clone;
		}

		static GameObject CloneTree(GameObject original, Dictionary<Object, Object> clones) {
			GameObject copy = new GameObject(original.name);
			copy.tag = original.tag;
			copy.SetActive(original.activeSelf);
			copy.transform.position = original.transform.position;
			copy.transform.localScale = original.transform.localScale;
			clones[original] = copy;
			clones[original.transform] = copy.transform;
			foreach (Component component in original.components.Where(c => !(c is Transform))) {
				Component cloned = (Component)component.MemberwiseClone();
				if (cloned is MonoBehaviour) {
					((MonoBehaviour)cloned).awoken = ((MonoBehaviour)cloned).started = false;
				}
				copy.components.Add(cloned);
				clones[component] = cloned;
			}
			foreach (Transform child in original.transform.children) {
				CloneTree(child.gameObject, clones).transform.SetParent(copy.transform, false);
			}
			return copy;
		}

		public static void Destroy(GameObject obj) {
			obj.transform.SetParent(null, false);
			foreach (Transform child in obj.transform.children.ToArray()) {
				Destroy(child.gameObject);
			}
			Engine.objects.Remove(obj);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get; private set; } = true;

		internal bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			activeSelf = value;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		// Finds among active objects only, as Unity does.
		public static GameObject Find(string name) {
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent { get; private set; }
		internal List<Transform> children = new List<Transform>();

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		// There is no hierarchy of positions here, so worldPositionStays changes nothing.
		public void SetParent(Transform parent, bool worldPositionStays) {
			if (this.parent != null) {
				this.parent.children.Remove(this);
			}
			this.parent = parent;
			if (parent != null) {
				parent.children.Add(this);
			}
		}

		public Transform FindChild(string name) {
			return children.FirstOrDefault(c => c.gameObject.name == name);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		// Runs the routine up to its first yield at once; the frame loop goes on with it.
		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine coroutine = new Coroutine(routine);
			if (!coroutine.done) {
				Engine.coroutines.Add(coroutine);
			}
			return coroutine;
		}
	}

	// There is no sound device here: Play records that the source plays.
	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
		}
	}
}
