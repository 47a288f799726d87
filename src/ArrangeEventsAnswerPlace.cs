using UnityEngine;

/// <summary>
/// One of the four places of the arrange-events stage, holding at most one event.
/// </summary>
public class ArrangeEventsAnswerPlace : MonoBehaviour {
	private GameObject answerButtonFilled;

	public void FillAnswerButton(GameObject answerButton) {
		answerButtonFilled = answerButton;
	}

	public GameObject GetAnswerButtonFilled() {
		return answerButtonFilled;
	}
}
