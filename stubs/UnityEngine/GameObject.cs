// Stand-in for Unity (the engine is not rebuilt): GameObject, Component and MonoBehaviour.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		private bool active = true;

		/// <summary>
		/// The scene is all UI, so every object is laid out by a RectTransform.
		/// </summary>
		public GameObject(string name) {
			this.name = name;
			transform = AttachComponent(new RectTransform());
			PlayerLoop.gameObjects.Add(this);
		}

		public Transform transform { get; }

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			active = value;
		}

		public T GetComponent<T>() {
			foreach (Component component in components) {
				if (component is T found) {
					return found;
				}
			}
			return default(T);
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = AttachComponent(new T());
			if (component is MonoBehaviour behaviour) {
				PlayerLoop.SendMessage(behaviour, "Awake");
			}
			return component;
		}

		internal T AttachComponent<T>(T component) where T : Component {
			component.gameObject = this;
			components.Add(component);
			return component;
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

	public class MonoBehaviour : Component {
		internal bool started;

		/// <summary>
		/// Calls the named method of this behaviour once the simulated time has passed.
		/// </summary>
		public void Invoke(string methodName, float time) {
			PlayerLoop.Schedule(time, () => PlayerLoop.SendMessage(this, methodName));
		}

		/// <summary>
		/// Runs the routine up to its first yield now, and on from each yield as the player loop
		/// reaches it.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) {
			PlayerLoop.Step(routine);
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}
}
