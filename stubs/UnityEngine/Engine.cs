// Stands in for the Unity engine: the frame loop that plays the engine's part, and coroutines.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		// The scene is one static world, as in Unity.
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static int frame;
		internal static double time;
		static readonly Dictionary<(System.Type, string), MethodInfo> messages = new Dictionary<(System.Type, string), MethodInfo>();

		// Runs one frame: Awake for new behaviours, all before any Start; Start before a
		// behaviour's first Update; Update on enabled behaviours of active objects, in the order
		// the objects were made; then the coroutines that are due.
		public static void Frame(float deltaTime) {
			frame++;
			time += deltaTime;
			Time.deltaTime = deltaTime;
			List<MonoBehaviour> behaviours = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.awoken)) {
				behaviour.awoken = true;
				Send(behaviour, "Awake");
			}
			foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started && b.enabled)) {
				behaviour.started = true;
				Send(behaviour, "Start");
			}
			foreach (MonoBehaviour behaviour in behaviours) {
				if (behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy) {
					Send(behaviour, "Update");
				}
			}
			foreach (Coroutine coroutine in coroutines.ToArray()) {
				coroutine.Resume();
			}
			coroutines.RemoveAll(c => c.done);
		}

		// Empties the world, for a new scene.
		public static void Clear() {
			objects.Clear();
			coroutines.Clear();
			frame = 0;
			time = 0;
		}

		// Calls the message on the most derived class that declares it, private or protected.
		static void Send(MonoBehaviour behaviour, string message) {
			System.Type type = behaviour.GetType();
			MethodInfo method;
			if (!messages.TryGetValue((type, message), out method)) {
				for (System.Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType) {
					method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
				}
				messages[(type, message)] = method;
			}
			if (method != null) {
				method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
		}
	}

	public sealed class Coroutine {
		readonly IEnumerator routine;
		internal bool done;
		object waitingFor;
		int since;
		double until;

		internal Coroutine(IEnumerator routine) {
			this.routine = routine;
			Step();
		}

		void Step() {
			done = !routine.MoveNext();
			waitingFor = done ? null : routine.Current;
			since = Engine.frame;
			if (waitingFor is WaitForSeconds) {
				until = Engine.time + ((WaitForSeconds)waitingFor).seconds;
			}
		}

		// Null waits for the next frame, WaitForSeconds for that much frame time, and a
		// Coroutine until it has finished.
		internal void Resume() {
			if (done || since == Engine.frame || (waitingFor is WaitForSeconds && Engine.time < until - 1e-6) || (waitingFor is Coroutine && !((Coroutine)waitingFor).done)) {
				return;
			}
			Step();
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Time {
		public static float deltaTime;
	}
}
