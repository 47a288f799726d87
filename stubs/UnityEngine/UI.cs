// Stand-in for Unity (the engine is not rebuilt): the UI components Text, Image and Button, and
// the drag events of UnityEngine.EventSystems. Nothing is drawn; the start prints what they hold.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI {
	public class Text : MonoBehaviour {
		public string text = "";
		public int fontSize = 14;
	}

	public class Image : MonoBehaviour {
		public Sprite sprite;
		public Color color = new Color(1f, 1f, 1f, 1f);

		/// <summary>
		/// Sizes the image to its sprite.
		/// </summary>
		public void SetNativeSize() {
			GetComponent<RectTransform>().sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
		}
	}

	public class Button : MonoBehaviour {
		public class ButtonClickedEvent {
			internal readonly List<Action> calls = new List<Action>();

			public void AddListener(Action call) {
				calls.Add(call);
			}

			public void Invoke() {
				foreach (Action call in calls.ToArray()) {
					call();
				}
			}
		}

		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}
}

namespace UnityEngine.EventSystems {
	public class PointerEventData {
		public Vector2 position;
	}

	public interface IDragHandler {
		void OnDrag(PointerEventData eventData);
	}

	public interface IEndDragHandler {
		void OnEndDrag(PointerEventData eventData);
	}
}
