using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The result after each answer: the outcome, the points won and the question's place in the
/// round. The next button goes on to the next question, the try-again button repeats this one.
/// </summary>
public class MixedRoundAnswerResultController : MonoBehaviour {
	public Text ResultText;
	public Text PointsText;
	public Text QuestionNumberText;
	public GameObject NextButton;
	public GameObject TryAgainButton;

	public void Correct(int points, int questionsAsked, int questionsTotal) {
		Show("Correct!", "+" + points + " points", questionsAsked, questionsTotal, false);
	}

	public void Wrong(int questionsAsked, int questionsTotal) {
		Show("Wrong!", "+0 points", questionsAsked, questionsTotal, false);
	}

	public void TryAgain(int questionsAsked, int questionsTotal) {
		Show("Not quite!", "One more try", questionsAsked, questionsTotal, true);
	}

	private void Show(string result, string points, int questionsAsked, int questionsTotal, bool tryAgain) {
		ResultText.text = result;
		PointsText.text = points;
		QuestionNumberText.text = questionsAsked + " / " + questionsTotal;
		NextButton.SetActive(!tryAgain);
		TryAgainButton.SetActive(tryAgain);
	}
}
