/*
 * Drives the game scene. After a short delay it reads the game mode from GameDataManager and hands
 * the round to the matching gameplay controller, which sends questions back through ShowQuestion.
 * ShowQuestion hides the last stage and activates the stage object for the question's type and
 * answerType, wiring its controller back to this one. Stage controllers report answers through
 * Correct and Wrong, which pass straight to the gameplay controller, and call the Play methods for
 * sound. previousStage links one question to the next.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour {
	public enum GameMode {
		MIXED_ROUND
	}

	public GameMode gameMode;

	public GameplayMixedRoundController gameplayMixedRoundController;

	public GameObject TextABCD;
	public GameObject TextTrueFalse;

	public GameObject ImageGuess;
	public GameObject ImageABCD;
	public GameObject ImageTrueFalse;

	public GameObject PickEarliest;
	public GameObject ArrangeEvents;

	public BackgroundController backgroundController;

	public GameObject CategoryNameContainer;
	public Text CategoryNameText;

	public GameObject Shop;

	public AudioClip ShowQuestionSound;
	public AudioClip CorrectSound;
	public AudioClip WrongSound;
	public AudioClip WinSound;

	private GameplayController gameplayController;

	private GameObject previousStage;

	private bool setupDone;

	// Start is called before the first frame update
	void Start() {
		// setupDone stays false until StartGame runs 0.5 s later, so Escape is ignored before the
		// gameplay controller is chosen.
		setupDone = false;
		Invoke("StartGame", 0.5f);
	}

	// Update is called once per frame
	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			// Escape returns to the menu only after setup and while the shop is closed.
			if (setupDone && !Shop.activeSelf) {
				FindObjectOfType<SoundManager>().PlayMenuClickSound();
				GoToMenu();
			}
		}
	}

	public void StartGame() {
		setupDone = true;

		GameDataManager gameDataManager = FindObjectOfType<GameDataManager>();
		gameMode = (GameMode) gameDataManager.getProperty("game_mode");
		// MIXED_ROUND is the only mode. gameplayController is set only here, and every forwarding
		// method below depends on it.
		if (gameMode.Equals(GameMode.MIXED_ROUND)) {
			gameplayController = gameplayMixedRoundController;
		}
		gameplayController.StartGameplay();
	}

	public void ShowQuestion(Question question) {
		// Only one stage is shown at a time; previousStage is null only before the first question.
		if (previousStage != null) {
			previousStage.SetActive(false);
		}
		GetComponent<AudioSource>().PlayOneShot(ShowQuestionSound);

		// A question whose type or answerType matches no branch activates nothing, and
		// previousStage stays the now hidden last stage.
		if (question.type.Equals("text")) {
			ShowText(question);
		} else if (question.type.Equals("image")) {
			ShowImage(question);
		}
	}

	private void ShowText(Question question) {
		// Each branch activates the stage before calling its controller, gives it this controller
		// for callbacks, and records it so it is hidden next time.
		if (question.answerType.Equals("text_abcd")) {
			TextABCD.SetActive(true);
			TextABCDController textABCDController = TextABCD.GetComponent<TextABCDController>();
			textABCDController.SetGameController(this);
			textABCDController.ShowQuestion(question);
			previousStage = TextABCD;
		} else if (question.answerType.Equals("tf")) {
			TextTrueFalse.SetActive(true);
			TextTrueFalseController textTrueFalseController = TextTrueFalse.GetComponent<TextTrueFalseController>();
			textTrueFalseController.SetGameController(this);
			textTrueFalseController.ShowQuestion(question);
			previousStage = TextTrueFalse;
		} else if (question.answerType.Equals("pick_earliest")) {
			PickEarliest.SetActive(true);
			PickEarliestController pickEarliestController = PickEarliest.GetComponent<PickEarliestController>();
			pickEarliestController.SetGameController(this);
			pickEarliestController.ShowQuestion(question);
			previousStage = PickEarliest;
		} else if (question.answerType.Equals("arrange_events")) {
			ArrangeEvents.SetActive(true);
			ArrangeEventsController arrangeEventsController = ArrangeEvents.GetComponent<ArrangeEventsController>();
			arrangeEventsController.SetGameController(this);
			arrangeEventsController.ShowQuestion(question);
			previousStage = ArrangeEvents;
		}
	}

	private void ShowImage(Question question) {
		// answerType values overlap with ShowText: text_abcd picks TextABCD for a text question
		// and ImageABCD for an image one, so type is checked first.
		if (question.answerType.Equals("guess")) {
			ImageGuess.SetActive(true);
			ImageGuessController imageGuessController = ImageGuess.GetComponent<ImageGuessController>();
			imageGuessController.SetGameController(this);
			imageGuessController.ShowQuestion(question);
			previousStage = ImageGuess;
		} else if (question.answerType.Equals("text_abcd")) {
			ImageABCD.SetActive(true);
			ImageABCDController imageABCDController = ImageABCD.GetComponent<ImageABCDController>();
			imageABCDController.SetGameController(this);
			imageABCDController.ShowQuestion(question);
			previousStage = ImageABCD;
		} else if (question.answerType.Equals("tf")) {
			ImageTrueFalse.SetActive(true);
			ImageTrueFalseController imageTrueFalseController = ImageTrueFalse.GetComponent<ImageTrueFalseController>();
			imageTrueFalseController.SetGameController(this);
			imageTrueFalseController.ShowQuestion(question);
			previousStage = ImageTrueFalse;
		}
	}

	public void Correct() {
		gameplayController.Correct();
	}

	public void Wrong(List<string> parameters) {
		gameplayController.Wrong(parameters);
	}

	public void PlayCorrect() {
		GetComponent<AudioSource>().PlayOneShot(CorrectSound);
	}

	public void PlayWrong() {
		GetComponent<AudioSource>().PlayOneShot(WrongSound);
	}

	public void PlayWin() {
		GetComponent<AudioSource>().PlayOneShot(WinSound);
	}

	public void SetGameplayEnabled(bool enabled) {
		// GameControllerAnswer disables input through this while feedback plays, and
		// SetupNextQuestion re-enables it.
		gameplayController.SetButtonsEnabled(enabled);
	}

	public void DisableCurrentState() {
		// Requires a question to have been shown, since previousStage is null before that.
		previousStage.SetActive(false);
	}

	public void GoToMenu() {
		SceneManager.LoadScene("MenuScene");
	}
}
