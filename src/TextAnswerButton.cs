using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One answer of a multiple-choice stage; a click answers the question.
/// </summary>
public class TextAnswerButton : MonoBehaviour {
	public Text answerText;

	private bool correct;
	private ABCDController abcdController;

	/// <summary>
	/// Shows the answer with the plain look, since the last question may have left it green.
	/// </summary>
	public void Setup(string text) {
		answerText.text = text;
		Color btnColor;
		ColorUtility.TryParseHtmlString("#7f765b", out btnColor);
		GetComponent<Image>().color = btnColor;
	}

	public void SetCorrect(bool correct) {
		this.correct = correct;
	}

	public bool IsCorrect() {
		return correct;
	}

	public void SetABCDController(ABCDController abcdController) {
		this.abcdController = abcdController;
	}

	public void HandleClick() {
		if (correct) {
			abcdController.Correct();
		} else {
			abcdController.Wrong();
		}
	}
}
