/*
 * Runs a mixed round. It picks up to ten questions from the chosen category, preferring ones not
 * yet answered correctly, and shows them one at a time through GameController. Each answer report
 * updates points and shows the AnswerResult panel, after which SetupNextQuestion moves on or
 * RepeatQuestion shows the current question again. roundQuestions keeps the current question at
 * index 0 followed by the rest, and roundQuestionsAsked grows with each new question shown. At the
 * end the points are added to the parent category, the answered list is saved, and the score panel
 * shows a newly unlocked category or the next one to aim for.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameplayMixedRoundController : GameplayController {
	public GameController gameController;

	public GameObject AnswerResult;
	public GameObject ScorePanel;
	public GameObject NewUnlockedPanel;
	public RatePopupController RatePopupController;

	private Category currentMixedPointsCategory;
	private Category currentCategory;
	private List<Question> roundQuestions;
	private List<Question> roundQuestionsAsked;
	/// <summary>
	/// UUIDs of questions answered correctly. When the category already has an entry, this is the
	/// same list object stored in GameDataManager.categoryQuestionsAsked, so additions and the
	/// clear below change that list in place.
	/// </summary>
	private List<string> categoryQuestionsAskedUUIDs;
	/// <summary>
	/// Points earned so far this round, next to the most the round could earn.
	/// </summary>
	private int currentRoundPoints;
	private int allRoundPoints;

	public override void Start() {
		base.Start();
	}

	public override void StartGameplay() {
		base.StartGameplay();

		// Order matters: the question set must exist before NextQuestion reads roundQuestions[0].
		SetupLayout();
		SetupQuestionSet();
		NextQuestion();
	}

	public void SetupLayout() {
		AnswerResult.SetActive(false);
		ScorePanel.SetActive(false);
	}

	/*
	 * choose a random subset of the questions from the current active set (mixed points category)
	 */
	public void SetupQuestionSet() {
		// Questions come only from the chosen category. Its parent category receives the points
		// and owns the unlocks.
		GameDataManager gameDataManager = FindObjectOfType<GameDataManager>();
		currentCategory = (Category) gameDataManager.getProperty("game_category");
		currentMixedPointsCategory = gameDataManager.GetParentCategory(currentCategory);

		List<Question> allQuestions = new List<Question>();
		foreach (Question question in gameDataManager.questions) {
			if (question.category.Equals(currentCategory.id)) {
				allQuestions.Add(question);
			}
		}

		Utility.ShuffleList(allQuestions);

		// Round size is ten, or every question in the category if there are fewer; e.g. 7
		// questions give a round of 7.
		int numQuestion = 10;
		if (numQuestion > allQuestions.Count) {
			numQuestion = allQuestions.Count;
		}

		roundQuestions = new List<Question>();
		roundQuestionsAsked = new List<Question>();
		if (gameDataManager.categoryQuestionsAsked.ContainsKey(currentCategory.id)) {
			categoryQuestionsAskedUUIDs = gameDataManager.categoryQuestionsAsked[currentCategory.id];
		} else {
			categoryQuestionsAskedUUIDs = new List<string>();
		}

		// Takes unanswered questions in shuffled order. Each is removed from allQuestions and i
		// steps back so the next element is not skipped, which leaves allQuestions holding only
		// the rest.
		for (int i = 0; i < allQuestions.Count; i++) {
			if (!categoryQuestionsAskedUUIDs.Contains(allQuestions[i].uuid)) {
				roundQuestions.Add(allQuestions[i]);
				allQuestions.RemoveAt(i);
				i--;
			}

			if (roundQuestions.Count >= numQuestion) {
				break;
			}
		}

		// category finished, start from beginning
		if (roundQuestions.Count < numQuestion) {
			// If too few unanswered questions remain, the answered list is emptied and the gap is
			// filled from the leftover, already answered questions. E.g. 10 questions with 7
			// answered give 3 fresh plus 7 leftovers. The leftovers always suffice, since the
			// round size never exceeds the total.
			categoryQuestionsAskedUUIDs.Clear();

			int missingQuestions = numQuestion - roundQuestions.Count;
			for (int i = 0; i < missingQuestions; i++) {
				roundQuestions.Add(allQuestions[i]);
			}
		}

		currentRoundPoints = 0;
		// Assumes every question is answered correctly; e.g. 10 questions at 5 points each give
		// 50.
		allRoundPoints = roundQuestions.Count * currentCategory.mixedPointsForAnswer;
	}

	public void NextQuestion() {
		gameController.ShowQuestion(roundQuestions[0]);
		// Recorded when a question is first shown. RepeatQuestion shows without recording, so a
		// retry does not raise the count.
		roundQuestionsAsked.Add(roundQuestions[0]);
	}

	public override void Correct() {
		// Only correct answers mark a question as asked, so missed ones stay eligible for later
		// rounds.
		categoryQuestionsAskedUUIDs.Add(roundQuestions[0].uuid);
		currentRoundPoints += currentCategory.mixedPointsForAnswer;

		MixedRoundAnswerResultController answerResultController = AnswerResult.GetComponent<MixedRoundAnswerResultController>();
		// Progress is the number shown against the round total. The current question sits in both
		// lists, hence the minus one; e.g. the first of ten gives asked 1, remaining 10, total 10.
		answerResultController.Correct(currentCategory.mixedPointsForAnswer, roundQuestionsAsked.Count, roundQuestionsAsked.Count + roundQuestions.Count - 1);
		AnswerResult.SetActive(true);
		Animator answerResultAnimator = AnswerResult.GetComponent<Animator>();
		answerResultAnimator.Play("fade-in");

		int progressOverall = FindObjectOfType<GameDataManager>().GetProgressOverall() + currentRoundPoints;
		// An interstitial is requested once saved overall progress plus this round's points
		// reaches 4.
		if (progressOverall >= 4) {
			FindObjectOfType<AdManager>().ShowInterstitial();
		}
	}

	public override void Wrong(List<string> parameters) {
		// try_again comes from the arrange-events stage on a first attempt and selects the retry
		// result. No points are given and no question is marked either way.
		if (parameters.Contains("try_again")) {
			MixedRoundAnswerResultController answerResultController = AnswerResult.GetComponent<MixedRoundAnswerResultController>();
			answerResultController.TryAgain(roundQuestionsAsked.Count, roundQuestionsAsked.Count + roundQuestions.Count - 1);
		} else {
			MixedRoundAnswerResultController answerResultController = AnswerResult.GetComponent<MixedRoundAnswerResultController>();
			answerResultController.Wrong(roundQuestionsAsked.Count, roundQuestionsAsked.Count + roundQuestions.Count - 1);
		}

		AnswerResult.SetActive(true);
		Animator answerResultAnimator = AnswerResult.GetComponent<Animator>();
		answerResultAnimator.Play("fade-in");

		int progressOverall = FindObjectOfType<GameDataManager>().GetProgressOverall() + currentRoundPoints;
		if (progressOverall >= 4) {
			FindObjectOfType<AdManager>().ShowInterstitial();
		}
	}

	public void SetupNextQuestion() {
		// Input that was blocked during feedback is restored before the next question.
		SetButtonsEnabled(true);

		Animator answerResultAnimator = AnswerResult.GetComponent<Animator>();
		answerResultAnimator.Play("not-visible");
		AnswerResult.SetActive(false);

		// Drops the current question; the round ends when none remain.
		roundQuestions.RemoveAt(0);
		if (roundQuestions.Count > 0) {
			NextQuestion();
		} else {
			EndRound();
		}
	}

	/*
	 * by finishing a round, it is checked if a new category was unlocked or maybe even a tree was finished
	 */
	private void EndRound() {
		GameDataManager gameDataManager = FindObjectOfType<GameDataManager>();
		// New total for the parent category is the stored points plus this round's; e.g. 20 stored
		// and 15 earned give 35.
		int currentMixedPointsCategoryPoints = currentRoundPoints;
		if (gameDataManager.categoryPoints.ContainsKey(currentMixedPointsCategory.id)) {
			currentMixedPointsCategoryPoints += gameDataManager.categoryPoints[currentMixedPointsCategory.id];
		}

		// check if a next category will be unlocked with these new points
		Category nextUnlockedCategory = CheckNextCategoryUnlocked();

		// save player data
		gameDataManager.categoryPoints[currentMixedPointsCategory.id] = currentMixedPointsCategoryPoints;
		// CheckNextCategoryUnlocked has to run before the total is overwritten, because it reads
		// the stored points as the before value. The answered list is written back so that a newly
		// created list is kept.
		gameDataManager.categoryQuestionsAsked[currentCategory.id] = categoryQuestionsAskedUUIDs;
		gameDataManager.SaveUserData();

		//fallback in Percent-Bar if no category is unlocked anymore
		if (nextUnlockedCategory == null) {
			// Runs after the save, so it reads the new total and returns the first sub-category
			// still needing more points, or null if every threshold is reached.
			nextUnlockedCategory = CheckNearestCategoryToUnlock();
		}

		ScorePanel.SetActive(true);
		MixedRoundScorePanelController scorePanelController = ScorePanel.GetComponent<MixedRoundScorePanelController>();
		scorePanelController.Setup(currentRoundPoints, allRoundPoints, currentMixedPointsCategory, nextUnlockedCategory);

		// show RatePopup
		this.RatePopupController.Show();
	}

	public void NewUnlocked(Category categoryUnlocked) {
		NewUnlockedPanel.SetActive(true);
		MixedRoundNewUnlockedPanelController newUnlockedPanelController = NewUnlockedPanel.GetComponent<MixedRoundNewUnlockedPanelController>();
		newUnlockedPanelController.Setup(categoryUnlocked);
	}

	/*
	 * this is for a full screen showing a next category which is unlocked with new points
	 */
	private Category CheckNextCategoryUnlocked() {
		// Returns the first sub-category, in list order, whose threshold is above the stored
		// points and at or below stored plus round points. E.g. with 20 stored and 15 earned, a
		// category needing 30 is returned; one needing 20 or 40 is not.
		GameDataManager gameDataManager = FindObjectOfType<GameDataManager>();
		int currentMixedPointsCategoryPoints = 0;
		if (gameDataManager.categoryPoints.ContainsKey(currentMixedPointsCategory.id)) {
			currentMixedPointsCategoryPoints = gameDataManager.categoryPoints[currentMixedPointsCategory.id];
		}
		int newMixedPointsCategoryPoints = currentMixedPointsCategoryPoints + currentRoundPoints;

		foreach (Category category in currentMixedPointsCategory.categories) {
			if (category.categoryPointsNeeded > currentMixedPointsCategoryPoints && category.categoryPointsNeeded <= newMixedPointsCategoryPoints) {
				return category;
			}
		}
		return null;
	}

	/*
	 * this is for the nearest category which is unlockable by collecting more points
	 */
	private Category CheckNearestCategoryToUnlock() {
		GameDataManager gameDataManager = FindObjectOfType<GameDataManager>();
		int currentMixedPointsCategoryPoints = 0;
		if (gameDataManager.categoryPoints.ContainsKey(currentMixedPointsCategory.id)) {
			currentMixedPointsCategoryPoints = gameDataManager.categoryPoints[currentMixedPointsCategory.id];
		}

		foreach (Category category in currentMixedPointsCategory.categories) {
			if (category.categoryPointsNeeded > currentMixedPointsCategoryPoints) {
				return category;
			}
		}

		return null;
	}

	public void RepeatQuestion() {
		// Shows the current question again without removing or recording it, so the stage sees the
		// same question and offers no further retry.
		UntouchableOverlay.SetActive(false);
		AnswerResult.SetActive(false);
		gameController.ShowQuestion(roundQuestions[0]);
		Animator answerResultAnimator = AnswerResult.GetComponent<Animator>();
		answerResultAnimator.Play("not-visible");
	}

	public int GetCurrentRoundPoints() {
		return currentRoundPoints;
	}

	public int GetAllRoundPoints() {
		return allRoundPoints;
	}
}
