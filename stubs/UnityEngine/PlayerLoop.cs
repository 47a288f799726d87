// Stand-in for Unity (the engine is not rebuilt): the player loop on simulated time. Each frame
// calls Start once on behaviours that became active, then Update, then the invokes and coroutine
// steps that fell due. Nothing sleeps: time moves on by a fixed step each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class PlayerLoop {
		public const float frameTime = 0.05f;

		internal static readonly List<GameObject> gameObjects = new List<GameObject>();
		private static readonly List<Tuple<float, long, Action>> scheduled = new List<Tuple<float, long, Action>>();
		private static long scheduledCount;

		public static float time { get; private set; }

		public static void Frame() {
			time += frameTime;
			foreach (MonoBehaviour behaviour in ActiveBehaviours()) {
				if (!behaviour.started) {
					behaviour.started = true;
					SendMessage(behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in ActiveBehaviours()) {
				SendMessage(behaviour, "Update");
			}
			Input.EndFrame();

			// a small margin keeps float sums such as 0.1 + 0.2 from slipping a frame
			List<Tuple<float, long, Action>> due = scheduled.Where(entry => entry.Item1 <= time + 0.001f).OrderBy(entry => entry.Item1).ThenBy(entry => entry.Item2).ToList();
			foreach (Tuple<float, long, Action> entry in due) {
				scheduled.Remove(entry);
				entry.Item3();
			}
		}

		/// <summary>
		/// Runs frames until no invoke or coroutine is waiting, for at most the given seconds.
		/// </summary>
		public static void RunUntilIdle(float limit = 30f) {
			float end = time + limit;
			do {
				Frame();
			} while (scheduled.Count > 0 && time < end);
		}

		public static void Run(float seconds) {
			float end = time + seconds;
			while (time < end - 0.001f) {
				Frame();
			}
		}

		/// <summary>
		/// Sends OnApplicationQuit to every behaviour, as the engine does when the program ends.
		/// </summary>
		public static void Quit() {
			foreach (GameObject gameObject in gameObjects.ToList()) {
				foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList()) {
					SendMessage(behaviour, "OnApplicationQuit");
				}
			}
		}

		/// <summary>
		/// Unloads the scene: its objects, what they scheduled, the key pressed and the time.
		/// </summary>
		public static void Reset() {
			gameObjects.Clear();
			scheduled.Clear();
			Input.EndFrame();
			time = 0f;
		}

		internal static void Schedule(float delay, Action action) {
			scheduled.Add(Tuple.Create(time + delay, scheduledCount++, action));
		}

		internal static void Step(IEnumerator routine) {
			if (routine.MoveNext()) {
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				Schedule(wait != null ? wait.seconds : 0f, () => Step(routine));
			}
		}

		/// <summary>
		/// Calls a method by name, as the engine calls Start, Update and invoked methods, public or
		/// not, declared on the behaviour's class or on a base class.
		/// </summary>
		internal static void SendMessage(MonoBehaviour behaviour, string methodName) {
			for (Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType) {
				MethodInfo method = type.GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes);
				if (method != null) {
					method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
					return;
				}
			}
		}

		private static List<MonoBehaviour> ActiveBehaviours() {
			return gameObjects.Where(gameObject => gameObject.activeInHierarchy).SelectMany(gameObject => gameObject.components.OfType<MonoBehaviour>()).ToList();
		}
	}
}
