// Stand-in for Unity (the engine is not rebuilt): UnityEngine.Object with names, Destroy,
// Instantiate of prefabs and FindObjectOfType over the objects of the running scene.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// A GameObject leaves the scene with its children, a component leaves its GameObject;
		/// assets such as textures hold nothing here that needs freeing.
		/// </summary>
		public static void Destroy(Object obj) {
			if (obj is GameObject gameObject) {
				for (int i = gameObject.transform.childCount - 1; i >= 0; i--) {
					Destroy(gameObject.transform.GetChild(i).gameObject);
				}
				gameObject.transform.SetParent(null, false);
				PlayerLoop.gameObjects.Remove(gameObject);
			} else if (obj is Component component) {
				component.gameObject.components.Remove(component);
			}
		}

		/// <summary>
		/// Copies a prefab with its children and components; the public fields are copied, and
		/// those that point inside the prefab (objects, components, button listeners) point at
		/// the copies.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object {
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			List<KeyValuePair<Component, Component>> components = new List<KeyValuePair<Component, Component>>();
			GameObject copy = CopyTree((GameObject) (Object) original, copies, components);
			foreach (KeyValuePair<Component, Component> pair in components) {
				for (Type type = pair.Key.GetType(); type != typeof(Object); type = type.BaseType) {
					foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
						if (!field.IsInitOnly) {
							field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), copies));
						}
					}
				}
			}
			return (T) (Object) copy;
		}

		private static GameObject CopyTree(GameObject original, Dictionary<Object, Object> copies, List<KeyValuePair<Component, Component>> components) {
			GameObject copy = new GameObject(original.name);
			copy.SetActive(original.activeSelf);
			copies[original] = copy;
			foreach (Component component in original.components) {
				Component componentCopy = component is Transform ? copy.transform : copy.AttachComponent((Component) Activator.CreateInstance(component.GetType()));
				copies[component] = componentCopy;
				components.Add(new KeyValuePair<Component, Component>(component, componentCopy));
			}
			for (int i = 0; i < original.transform.childCount; i++) {
				CopyTree(original.transform.GetChild(i).gameObject, copies, components).transform.SetParent(copy.transform, false);
			}
			return copy;
		}

		private static object Remap(object value, Dictionary<Object, Object> copies) {
			if (value is Object obj && copies.ContainsKey(obj)) {
				return copies[obj];
			}
			if (value is Button.ButtonClickedEvent clickedEvent) {
				Button.ButtonClickedEvent eventCopy = new Button.ButtonClickedEvent();
				foreach (Action call in clickedEvent.calls) {
					Object target = call.Target as Object;
					eventCopy.AddListener(target != null && copies.ContainsKey(target) ? (Action) Delegate.CreateDelegate(typeof(Action), copies[target], call.Method) : call);
				}
				return eventCopy;
			}
			return value;
		}

		/// <summary>
		/// The first component of type T on an active object of the scene.
		/// </summary>
		public static T FindObjectOfType<T>() where T : Object {
			foreach (GameObject gameObject in PlayerLoop.gameObjects) {
				T found = gameObject.activeInHierarchy ? gameObject.GetComponent<T>() : null;
				if (found != null) {
					return found;
				}
			}
			return null;
		}
	}
}
