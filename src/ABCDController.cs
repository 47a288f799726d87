/*
 * Sets up and runs four-choice answer buttons. ShowAnswers takes buttons from an object pool,
 * fills them from the question's answer properties and animates them in. UseHint hides up to two
 * wrong buttons in exchange for credits. GameControllerAnswer, run as a coroutine after a choice,
 * blocks input, plays feedback and then reports to the game controller. The button list,
 * correctButton and hiddenButtons hold state for one question, and ShowAnswers resets them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ABCDController : Controller {
	public SimpleObjectPool answerButtonObjectPool;
	public Transform answerButtonParent;
	public GameObject HintButton;

	protected GameObject correctButton;

	/// <summary>
	/// Active buttons in the same order as the answers list, so index i is answer i. UseHint relies
	/// on this order and on there being at least four entries.
	/// </summary>
	protected List<GameObject> answerButtonGameObjects = new List<GameObject>();

	/* Buttons which are hidden using the hint; list size can be from 0 to 2 */
	private List<GameObject> hiddenButtons = new List<GameObject>();

	// Start is called before the first frame update
	public virtual void Start() {
	}

	// Update is called once per frame
	void Update() {
	}

	public override void Correct() {
		base.Correct();
	}

	public override void Wrong() {
		base.Wrong();
	}

	protected void ShowAnswers(Question question) {
		// Returns the previous question's buttons to the pool first, so the list holds only this
		// question's buttons.
		ClearAnswerButtons();

		// correctAnswer is a zero-based index into answers; e.g. 2 marks the third button correct
		// and makes it correctButton.
		int correctAnswer = (int) question.answer.properties["correctAnswer"];
		List<string> answers = (List<string>) question.answer.properties["answers"];

		for (int i = 0; i < answers.Count; i++) {
			GameObject answerButtonGameObject = answerButtonObjectPool.GetObject();
			answerButtonGameObject.transform.SetParent(answerButtonParent, false);
			answerButtonGameObjects.Add(answerButtonGameObject);
			TextAnswerButton textAnswerButton = answerButtonGameObject.GetComponent<TextAnswerButton>();
			textAnswerButton.Setup(answers[i]);
			textAnswerButton.SetCorrect(i == correctAnswer);
			textAnswerButton.SetABCDController(this);
			if (i == correctAnswer) {
				correctButton = answerButtonGameObject;
			}
			// Buttons appear staggered: button i enlarges after 0.1*i seconds, so with four
			// answers the last starts at 0.3 s.
			StartCoroutine(ShowAnswerButton(answerButtonGameObject, i));
		}
		// Hints are counted per question, so buttons hidden in the last question no longer count
		// toward the limit of two.
		hiddenButtons.Clear();
		// Invoke looks the method up by name, so renaming ShowHintButton breaks this delayed call.
		Invoke("ShowHintButton", 0.5f);
	}

	IEnumerator ShowAnswerButton(GameObject button, int index) {
		yield return new WaitForSeconds(0.1f * index);
		button.GetComponent<Animator>().Play("enlarge");
	}

	void HideAnswerButton(GameObject button) {
		button.GetComponent<Animator>().Play("shrink");
	}

	void ClearAnswerButtons() {
		while (answerButtonGameObjects.Count > 0) {
			answerButtonObjectPool.ReturnObject(answerButtonGameObjects[0]);
			answerButtonGameObjects.RemoveAt(0);
		}
	}

	void ShowHintButton() {
		HintButton.GetComponent<Animator>().Play("enlarge");
	}

	protected IEnumerator GameControllerAnswer(bool correct) {
		// Input stays disabled for the whole feedback so no second answer can be sent meanwhile.
		gameController.SetGameplayEnabled(false);

		Color btnColor;
		ColorUtility.TryParseHtmlString("#7f765b", out btnColor);

		Color correctColor;
		ColorUtility.TryParseHtmlString("#7e9f61", out correctColor);

		// A right answer reports after 0.5 s. A wrong one flashes the correct button correct,
		// plain, correct over 1.4 s, then reports with an empty list, so no retry is offered.
		if (correct) {
			yield return new WaitForSeconds(0.5f);
			gameController.Correct();
		} else {
			yield return new WaitForSeconds(0.2f);
			correctButton.GetComponent<Image>().color = correctColor;
			yield return new WaitForSeconds(0.3f);
			correctButton.GetComponent<Image>().color = btnColor;
			yield return new WaitForSeconds(0.3f);
			correctButton.GetComponent<Image>().color = correctColor;
			yield return new WaitForSeconds(0.6f);
			gameController.Wrong(new List<string>());
		}
	}

	/*
	 * hide a random wrong answer
	 */
	public ABCDHintPanelController.HintStatus UseHint() {
		// A hint costs 10 credits, checked before anything changes, so a refused hint spends
		// nothing.
		GameDataManager gameDataManager = FindObjectOfType<GameDataManager>();
		if (gameDataManager.credits < 10) {
			return ABCDHintPanelController.HintStatus.NOT_ENOUGH_CREDIT;
		}

		// At most two wrong buttons are hidden per question. Past that, or if no unhidden wrong
		// button is found, UNKNOWN is returned and no credit is spent.
		if (hiddenButtons.Count < 2) {
			// choose a random order of the buttons
			int[] buttonOrder = {0, 1, 2, 3};
			// Taking the first unhidden wrong button in a shuffled order gives a random pick; e.g.
			// order 3,0,2,1 with 3 correct and 0 already hidden picks 2.
			Utility.ShuffleList(buttonOrder);

			// choose a random wrong button, which is not hidden yet
			GameObject chosenButton = null;
			for (int i = 0; i < buttonOrder.Length; i++) {
				if (!hiddenButtons.Contains(answerButtonGameObjects[buttonOrder[i]])) {
					TextAnswerButton answerButton = answerButtonGameObjects[buttonOrder[i]].GetComponent<TextAnswerButton>();
					if (!answerButton.IsCorrect()) {
						chosenButton = answerButtonGameObjects[buttonOrder[i]];
						break;
					}
				}
			}

			if (chosenButton != null) {
				FindObjectOfType<SoundManager>().PlayMenuClick2Sound();

				// hide and consume used credits
				HideAnswerButton(chosenButton);
				hiddenButtons.Add(chosenButton);
				// The deduction is persisted through SaveUserData right after the button is
				// hidden.
				gameDataManager.credits -= 10;
				gameDataManager.SaveUserData();

				// indicate if the last hint was used
				if (hiddenButtons.Count == 2) {
					return ABCDHintPanelController.HintStatus.USED_LAST;
				} else {
					return ABCDHintPanelController.HintStatus.USED;
				}
			}
		}
		return ABCDHintPanelController.HintStatus.UNKNOWN;
	}
}
