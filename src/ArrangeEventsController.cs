/*
 * Runs the question where four events are dragged into four slots in order. ShowQuestion gives the
 * events to buttons in random positions and animates the slots, then the buttons, in.
 * DropAnswerButton snaps a dropped button into a nearby slot. Once every slot holds a button,
 * CheckAnswer compares slot k with event k+1. The outcome goes to the game controller, with a
 * retry offered only on the first attempt at a question.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ArrangeEventsController : TrueFalseController {
	public Image CategoryImage;
	public GameObject QuestionCircle;
	public GameObject[] AnswerButtons;
	public GameObject[] AnswerPlaces;

	public Question currentQuestion;

	/// <summary>
	/// 1 when a question is first shown and 0 when the same question is shown again, so try_again
	/// is offered once per question.
	/// </summary>
	private int answerTrials;
	private Question previousQuestion;

	// Start is called before the first frame update
	public override void Start() {
		base.Start();
	}

	// Update is called once per frame
	void Update() {
	}

	public void ShowQuestion(Question question) {
		currentQuestion = question;
		int[] answerNums = {0, 1, 2, 3};
		// Event k+1 goes to button answerNums[k]; e.g. order 2,0,3,1 puts event1 on button 2. Each
		// button is given its own index.
		Utility.ShuffleList(answerNums);
		AnswerButtons[answerNums[0]].GetComponent<ArrangeEventsAnswerButton>().Setup(answerNums[0], (string) question.answer.properties["event1"]);
		AnswerButtons[answerNums[1]].GetComponent<ArrangeEventsAnswerButton>().Setup(answerNums[1], (string) question.answer.properties["event2"]);
		AnswerButtons[answerNums[2]].GetComponent<ArrangeEventsAnswerButton>().Setup(answerNums[2], (string) question.answer.properties["event3"]);
		AnswerButtons[answerNums[3]].GetComponent<ArrangeEventsAnswerButton>().Setup(answerNums[3], (string) question.answer.properties["event4"]);

		QuestionCircle.GetComponent<Animator>().Play("enlarge");

		// Buttons start hidden. SetupButtons enlarges them after the slots, first at 0.2 s and
		// then 0.1 s apart.
		AnswerButtons[0].GetComponent<Animator>().Play("not-visible");
		AnswerButtons[1].GetComponent<Animator>().Play("not-visible");
		AnswerButtons[2].GetComponent<Animator>().Play("not-visible");
		AnswerButtons[3].GetComponent<Animator>().Play("not-visible");

		StartCoroutine(SetupButtons());

		answerTrials = 1;
		// A repeat of the last question, as RepeatQuestion in the mixed round produces, gets no
		// further retry.
		if (question.Equals(previousQuestion)) {
			answerTrials = 0;
		}
		previousQuestion = question;
	}

	private IEnumerator SetupButtons() {
		AnswerPlaces[0].GetComponent<Animator>().Play("enlarge");
		AnswerPlaces[1].GetComponent<Animator>().Play("enlarge");
		AnswerPlaces[2].GetComponent<Animator>().Play("enlarge");
		AnswerPlaces[3].GetComponent<Animator>().Play("enlarge");

		yield return new WaitForSeconds(0.2f);
		AnswerButtons[0].GetComponent<Animator>().Play("enlarge");
		yield return new WaitForSeconds(0.1f);
		AnswerButtons[1].GetComponent<Animator>().Play("enlarge");
		yield return new WaitForSeconds(0.1f);
		AnswerButtons[2].GetComponent<Animator>().Play("enlarge");
		yield return new WaitForSeconds(0.1f);
		AnswerButtons[3].GetComponent<Animator>().Play("enlarge");
	}

	public void DropAnswerButton(GameObject answerButton) {
		foreach (GameObject answerPlace in AnswerPlaces) {
			// A drop counts for a slot when the anchored positions are under 80 units apart. The
			// button is snapped there and the whole answer is checked again.
			if (Vector2.Distance(answerButton.GetComponent<RectTransform>().anchoredPosition, answerPlace.GetComponent<RectTransform>().anchoredPosition) < 80) {
				FillAnswerPlace(answerPlace, answerButton);
				CheckAnswer();
			}
		}
	}

	private void FillAnswerPlace(GameObject answerPlace, GameObject answerButton) {
		answerButton.GetComponent<RectTransform>().anchoredPosition = answerPlace.GetComponent<RectTransform>().anchoredPosition;
		// Both sides record the pairing; CheckAnswer reads it from the slot.
		answerButton.GetComponent<ArrangeEventsAnswerButton>().FillAnswerPlace(answerPlace);
		answerPlace.GetComponent<ArrangeEventsAnswerPlace>().FillAnswerButton(answerButton);
	}

	private void CheckAnswer() {
		foreach (GameObject answerPlace in AnswerPlaces) {
			// Nothing is judged until all four slots are filled.
			if (answerPlace.GetComponent<ArrangeEventsAnswerPlace>().GetAnswerButtonFilled() == null) {
				return;
			}
		}

		// Slots are compared in order with event1 to event4 by text, and the first mismatch
		// reports Wrong.
		if (!AnswerPlaces[0].GetComponent<ArrangeEventsAnswerPlace>().GetAnswerButtonFilled().GetComponent<ArrangeEventsAnswerButton>().GetAnswerText().Equals((string) currentQuestion.answer.properties["event1"])) {
			Wrong();
			return;
		}
		if (!AnswerPlaces[1].GetComponent<ArrangeEventsAnswerPlace>().GetAnswerButtonFilled().GetComponent<ArrangeEventsAnswerButton>().GetAnswerText().Equals((string) currentQuestion.answer.properties["event2"])) {
			Wrong();
			return;
		}
		if (!AnswerPlaces[2].GetComponent<ArrangeEventsAnswerPlace>().GetAnswerButtonFilled().GetComponent<ArrangeEventsAnswerButton>().GetAnswerText().Equals((string) currentQuestion.answer.properties["event3"])) {
			Wrong();
			return;
		}
		if (!AnswerPlaces[3].GetComponent<ArrangeEventsAnswerPlace>().GetAnswerButtonFilled().GetComponent<ArrangeEventsAnswerButton>().GetAnswerText().Equals((string) currentQuestion.answer.properties["event4"])) {
			Wrong();
			return;
		}

		Correct();
	}

	public override void Correct() {
		base.Correct();
		gameController.Correct();
	}

	public override void Wrong() {
		base.Wrong();

		// try_again is sent only while answerTrials is positive. The mixed round then shows the
		// retry result instead of a plain wrong one.
		List<string> args = new List<string>();
		if (answerTrials > 0) {
			args.Add("try_again");
		}

		gameController.Wrong(args);
	}
}
