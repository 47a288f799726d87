using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// An event to drag onto one of the four answer places.
/// </summary>
public class ArrangeEventsAnswerButton : MonoBehaviour, IDragHandler, IEndDragHandler {
	public Text AnswerText;
	public ArrangeEventsController arrangeEventsController;

	private bool startPositionKept;
	private Vector2 startPosition;
	private GameObject answerPlace;

	/// <summary>
	/// Shows the event and puts the button back at its start, in no place, so that a repeated
	/// question starts with four empty places. The index is the button's own among the four.
	/// </summary>
	public void Setup(int index, string text) {
		AnswerText.text = text;
		RectTransform rectTransform = GetComponent<RectTransform>();
		if (!startPositionKept) {
			startPosition = rectTransform.anchoredPosition;
			startPositionKept = true;
		}
		rectTransform.anchoredPosition = startPosition;
		FillAnswerPlace(null);
	}

	public void OnDrag(PointerEventData eventData) {
		GetComponent<RectTransform>().anchoredPosition = eventData.position;
	}

	/// <summary>
	/// Letting go leaves the former place; the controller puts the button into the place it lies on.
	/// </summary>
	public void OnEndDrag(PointerEventData eventData) {
		FillAnswerPlace(null);
		arrangeEventsController.DropAnswerButton(gameObject);
	}

	/// <summary>
	/// The former place is left empty, unless another button has taken it since.
	/// </summary>
	public void FillAnswerPlace(GameObject answerPlace) {
		if (this.answerPlace != null && this.answerPlace.GetComponent<ArrangeEventsAnswerPlace>().GetAnswerButtonFilled() == gameObject) {
			this.answerPlace.GetComponent<ArrangeEventsAnswerPlace>().FillAnswerButton(null);
		}
		this.answerPlace = answerPlace;
	}

	public string GetAnswerText() {
		return AnswerText.text;
	}
}
