/*
 * Tests for a whole round and what follows it. A round starts on a category and is played through
 * text multiple-choice answers until the score panel shows. The tests then check which questions
 * are picked, the scores and asked lists saved under the user data folder, unlocks, ads, the rate
 * popup, the Escape key, the shape of the shipped data and the background animations. Later runs
 * read the saved data by reusing the same persistentDataPath.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RoundTests {
	/// <summary>
	/// Answers every question of the round, right or wrong, and returns the questions shown.
	/// </summary>
	private static List<string> PlayRound(GameScene scene, bool correct) {
		List<string> asked = new List<string>();
		// The loop ends only when the score panel shows. Scenes.AnswerButton throws if a question
		// has no text answer buttons.
		while (!scene.gameplay.ScorePanel.activeSelf) {
			asked.Add(scene.textABCD.QuestionText.text);
			scene.Click(Scenes.AnswerButton(scene, correct));
			scene.Click("Next");
		}
		return asked;
	}

	[Fact]
	public void StartShowsTheFirstQuestionOnItsStage() {
		GameScene scene = Scenes.New();
		scene.Start("ancient-world");

		Assert.True(scene.textABCD.gameObject.activeSelf);
		Assert.Contains(scene.textABCD.QuestionText.text, scene.gameDataManager.questions.Where(question => question.category == "ancient-world").Select(question => question.properties["question"]));
		Assert.Contains("== Text multiple choice ==\n  QuestionScrollView <enlarge-horizontal>\n  " + scene.textABCD.QuestionText.text + "\n  [1] ", scene.Screen());
	}

	[Fact]
	public void RoundTakesTenUnaskedQuestionsOfTheCategoryOnly() {
		GameScene scene = Scenes.New();
		Question template = scene.gameDataManager.questions.First(question => question.uuid == "ancient-world-1");
		// Thirteen extra questions, "many-0" to "many-12", share one answer. The first child
		// category is renamed so the round can start on "many".
		for (int i = 0; i < 13; i++) {
			scene.gameDataManager.questions.Add(new Question { type = "text", answerType = "text_abcd", category = "many", uuid = "many-" + i,
				properties = new Dictionary<string, object> { { "question", "Question " + i } }, answer = template.answer });
		}
		scene.gameDataManager.categories[0].categories[0].id = "many";
		// Three of the thirteen are marked asked, which leaves exactly ten to draw.
		scene.gameDataManager.categoryQuestionsAsked["many"] = new List<string> { "many-0", "many-1", "many-2" };
		scene.Start("many");

		List<string> asked = PlayRound(scene, true);

		// Ten distinct questions, none of them already asked and none from another category.
		Assert.Equal(10, asked.Distinct().Count());
		Assert.DoesNotContain("Question 0", asked);
		Assert.DoesNotContain("Question 2", asked);
		Assert.All(asked, text => Assert.StartsWith("Question ", text));
	}

	[Fact]
	public void RoundEndsWithScoreSavedToTheParentCategoryAndKeptForTheNextRun() {
		GameScene scene = Scenes.New();
		scene.Start("ancient-world");

		List<string> asked = PlayRound(scene, true);

		// The category holds three shipped questions, so the round ends after three.
		Assert.Equal(3, asked.Count);
		Assert.Equal("Points: 6 / 6", scene.scorePanel.RoundPointsText.text);
		Assert.Equal("History: 6 / 4", scene.scorePanel.CategoryPointsText.text);
		// Points are stored under the parent category "history", not under the category played.
		Assert.Equal(6, scene.gameDataManager.categoryPoints["history"]);
		Assert.True(scene.ratePopup.LikeButtonsPanel.activeSelf);
		// The popups have to be closed before the menu button is reached.
		scene.Click("X");
		scene.Click("Close");
		scene.Click("Back to the menu");
		Assert.Equal("MenuScene", SceneManager.loadedScenes.Last());

		// the next run starts from the saved user data
		PlayerLoop.Quit();
		GameScene nextRun = Scenes.New(Application.persistentDataPath);
		Assert.Equal(6, nextRun.gameDataManager.categoryPoints["history"]);
		Assert.Equal(5, nextRun.gameDataManager.showRatePopupCounter);
		// All three were answered right, so all three stay in the asked list. Compare with the
		// wrong round below, which leaves the list empty.
		Assert.Equal(new[] { "ancient-world-1", "ancient-world-2", "ancient-world-3" }, nextRun.gameDataManager.categoryQuestionsAsked["ancient-world"].OrderBy(uuid => uuid));
	}

	[Fact]
	public void WrongAnswersAreAskedAgainInTheNextRound() {
		GameScene scene = Scenes.New();
		scene.Start("ancient-world");

		PlayRound(scene, false);

		Assert.Equal("Points: 0 / 6", scene.scorePanel.RoundPointsText.text);
		Assert.Empty(scene.gameDataManager.categoryQuestionsAsked["ancient-world"]);
		Assert.False(scene.newUnlockedPanel.activeSelf);
	}

	[Fact]
	public void RoundThatReachesACategoryUnlocksItWithTheWinSound() {
		GameScene scene = Scenes.New();
		// Two stored points let this one-question round reach the unlock.
		scene.gameDataManager.categoryPoints["history"] = 2;
		scene.gameDataManager.questions.RemoveAll(question => question.uuid != "ancient-world-1");
		scene.Start("ancient-world");

		PlayRound(scene, true);

		Assert.True(scene.newUnlockedPanel.activeSelf);
		Assert.Contains("Famous Places", scene.Screen());
		Assert.Equal("win", scene.gameController.GetComponent<AudioSource>().playedClips.Last().name);
		Assert.Equal("Unlocked: Famous Places", scene.scorePanel.NextCategoryText.text);
	}

	[Fact]
	public void InterstitialsStartOnceStoredAndRoundPointsReachFour() {
		// A new player with no stored points gets no interstitial after an answer.
		GameScene newPlayer = Scenes.Round("ancient-world-1");
		newPlayer.Click(Scenes.AnswerButton(newPlayer, true));
		Assert.Equal(0, newPlayer.adManager.interstitialsShown);

		GameScene scene = Scenes.New();
		scene.gameDataManager.categoryPoints["history"] = 2;
		scene.Start("ancient-world");
		scene.Click(Scenes.AnswerButton(scene, true));
		Assert.Equal(1, scene.adManager.interstitialsShown);
	}

	[Fact]
	public void RatePopupShowsByItsCounter() {
		GameScene scene = Scenes.New();
		scene.Start("ancient-world");
		// Of seven calls, only the first and the seventh show the popup.
		List<bool> shown = Enumerable.Range(0, 7).Select(i => scene.ratePopup.Show()).ToList();

		Assert.Equal(new[] { true, false, false, false, false, false, true }, shown);
		// Answering No sets the counter to -1, after which Show returns false and leaves the
		// overlay hidden.
		scene.Click("No");
		Assert.Contains("sorry", scene.ratePopup.QuestionText.text);
		Assert.Equal(-1, scene.gameDataManager.showRatePopupCounter);
		scene.Click("OK");
		Assert.False(scene.ratePopup.Show());
		Assert.False(scene.ratePopup.UntouchableOverlay.activeSelf);
	}

	[Fact]
	public void RateNowOpensTheStoreAndNeverAsksAgain() {
		GameScene scene = Scenes.New();
		scene.Start("ancient-world");
		scene.ratePopup.Show();

		scene.Click("Yes");
		scene.Click("Rate now");

		Assert.StartsWith("market://", Application.openedURLs.Last());
		Assert.Equal(-1, scene.gameDataManager.showRatePopupCounter);
		Assert.Equal("shrink", scene.ratePopup.GetComponent<Animator>().currentState);
	}

	[Fact]
	public void EscapeGoesToTheMenuUnlessTheShopIsOpen() {
		GameScene scene = Scenes.Round("ancient-world-1");
		int scenes = SceneManager.loadedScenes.Count;
		// With no credits the hint leads to the dialog that opens the shop.
		scene.Click("Hint (10 credits)");
		scene.Click("Get more credits");
		Assert.True(scene.shop.activeSelf);

		// Escape while the shop is open loads no scene.
		scene.PressEscape();
		Assert.Equal(scenes, SceneManager.loadedScenes.Count);

		scene.Click("Close");
		scene.PressEscape();
		Assert.Equal("MenuScene", SceneManager.loadedScenes.Last());
	}

	[Fact]
	public void ShippedDataHasEveryKindWithTheTypesTheStagesRead() {
		GameScene scene = Scenes.New();
		List<Question> questions = scene.gameDataManager.questions;

		// Seven distinct type and answer-type pairs among the shipped questions.
		Assert.Equal(7, questions.Select(question => question.type + "/" + question.answerType).Distinct().Count());
		foreach (Question question in questions) {
			// Each question's category must have the first top-level category as its parent.
			Assert.Same(scene.gameDataManager.categories[0], scene.gameDataManager.GetParentCategory(GameScene.FindCategory(scene.gameDataManager.categories, question.category)));
			Dictionary<string, object> answer = question.answer.properties;
			if (question.type == "image") {
				Assert.Equal(320, GameDataManager.LoadJPG((string) question.properties["image"]).width);
			}
			if (question.answerType == "text_abcd") {
				Assert.Equal(4, ((List<string>) answer["answers"]).Count);
				Assert.IsType<int>(answer["correctAnswer"]);
			} else if (question.answerType == "tf") {
				Assert.IsType<bool>(answer["correctAnswer"]);
			} else if (question.answerType == "guess") {
				Assert.IsType<string>(answer["correctAnswer"]);
			} else if (question.answerType == "pick_earliest") {
				Assert.IsType<int>(answer["correctAnswer"]);
				Assert.IsType<string>(answer["event2"]);
			} else {
				Assert.Equal("arrange_events", question.answerType);
				Assert.IsType<string>(answer["event4"]);
			}
		}
	}

	[Fact]
	public void BackgroundSlidesLeftAndRight() {
		GameScene scene = Scenes.New();

		// Each move sets the background animation and the statue animation together.
		scene.background.MoveLeft();
		Assert.Equal("move-left", scene.background.BackgroundImage.GetComponent<Animator>().currentState);
		Assert.Equal("move-left-statue", scene.background.BackgroundStatueImage.GetComponent<Animator>().currentState);
		scene.background.MoveRight();
		Assert.Equal("move-right", scene.background.BackgroundImage.GetComponent<Animator>().currentState);
		Assert.Equal("move-right-statue", scene.background.BackgroundStatueImage.GetComponent<Animator>().currentState);
	}
}
