/*
 * Tests for each question stage in turn: text and image multiple choice, true or false, picking
 * the earlier event and arranging events. Each test starts a one-question round with Scenes.Round
 * and answers it by clicking button text or dragging events, then reads the result panel. Some
 * tests also step the player loop by hand to watch the wrong-answer animation or check the credit
 * hint.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StageTests {
	/// <summary>
	/// The parse result is ignored, so a bad string gives whatever TryParseHtmlString leaves in
	/// color.
	/// </summary>
	private static Color Color(string html) {
		Color color;
		ColorUtility.TryParseHtmlString(html, out color);
		return color;
	}

	[Fact]
	public void TextMultipleChoiceWrongAnswerBlinksTheRightOne() {
		GameScene right = Scenes.Round("ancient-world-2");
		right.Click(Scenes.AnswerButton(right, true));
		Assert.Equal("Correct!", Scenes.Result(right));
		Assert.Equal("+2 points", right.answerResult.PointsText.text);

		GameScene wrong = Scenes.Round("ancient-world-2");
		GameObject rightButton = Scenes.AnswerButton(wrong, true);
		// After this click the result is still hidden, so the test advances time itself with
		// PlayerLoop.Run.
		wrong.Click(Scenes.AnswerButton(wrong, false), false);
		Assert.True(wrong.gameplay.UntouchableOverlay.activeSelf);
		// At 0.25 s and again at 0.55 s the right button shows two different colors, which is the
		// blink.
		PlayerLoop.Run(0.25f);
		Assert.Equal(Color("#7e9f61"), rightButton.GetComponent<Image>().color);
		PlayerLoop.Run(0.3f);
		Assert.Equal(Color("#7f765b"), rightButton.GetComponent<Image>().color);
		Assert.False(wrong.answerResult.gameObject.activeSelf);
		// The result appears only once the blink has run out, and the right button keeps its text.
		PlayerLoop.RunUntilIdle();
		Assert.Equal("Wrong!", Scenes.Result(wrong));
		Assert.Equal("Augustus", rightButton.GetComponent<Text>().text);
	}

	[Fact]
	public void ImageMultipleChoiceShowsTheImageAndTakesAnAnswer() {
		GameScene scene = Scenes.Round("famous-places-2");
		Assert.Equal(320, scene.imageABCD.QuestionImage.sprite.texture.width);
		// The image is 320 pixels wide, and the image object shown is 200 units tall.
		Assert.Equal(200f, scene.imageABCD.QuestionImage.GetComponent<RectTransform>().sizeDelta.y);

		scene.Click("Nile");
		Assert.Equal("Correct!", Scenes.Result(scene));

		scene = Scenes.Round("famous-places-2");
		scene.Click("Tiber");
		Assert.Equal("Wrong!", Scenes.Result(scene));
	}

	[Fact]
	public void TextTrueFalse() {
		GameScene scene = Scenes.Round("true-or-false-3");
		Assert.Equal("Alexander the Great founded the Roman Empire.", scene.textTrueFalse.QuestionText.text);
		scene.Click("False");
		Assert.Equal("Correct!", Scenes.Result(scene));
		Assert.Equal("correct", scene.gameController.GetComponent<AudioSource>().playedClips.Last().name);

		scene = Scenes.Round("true-or-false-3");
		scene.Click("True");
		Assert.Equal("Wrong!", Scenes.Result(scene));
		Assert.Equal("wrong", scene.gameController.GetComponent<AudioSource>().playedClips.Last().name);
	}

	[Fact]
	public void ImageTrueFalse() {
		GameScene scene = Scenes.Round("old-pictures-2");
		Assert.Equal(200, scene.imageTrueFalse.QuestionImage.sprite.texture.height);
		scene.Click("False");
		Assert.Equal("Correct!", Scenes.Result(scene));

		scene = Scenes.Round("old-pictures-2");
		scene.Click("True");
		Assert.Equal("Wrong!", Scenes.Result(scene));
	}

	[Fact]
	public void PickTheEarlierEvent() {
		GameScene scene = Scenes.Round("what-came-first-2");
		scene.Click("American Declaration of Independence");
		Assert.Equal("Correct!", Scenes.Result(scene));

		scene = Scenes.Round("what-came-first-2");
		scene.Click("French Revolution");
		Assert.Equal("Wrong!", Scenes.Result(scene));
	}

	private static void Arrange(GameScene scene, params string[] order) {
		// Drags the i-th named event onto place i. An event that is already placed moves away from
		// its old place.
		for (int i = 0; i < order.Length; i++) {
			scene.Drag(scene.arrangeEvents.AnswerButtons.First(button => button.GetComponent<Text>().text == order[i]), scene.arrangeEvents.AnswerPlaces[i]);
		}
	}

	[Fact]
	public void ArrangeEventsGivesOneRetryAfterAWrongOrder() {
		GameScene scene = Scenes.Round("timelines-3");
		Arrange(scene, "French Revolution", "Battle of Waterloo", "First World War", "First Moon landing");
		Assert.Equal("Correct!", Scenes.Result(scene));

		scene = Scenes.Round("timelines-3");
		// Three of four places are filled, so there is no result yet.
		Arrange(scene, "Battle of Waterloo", "French Revolution", "First World War");
		Assert.False(scene.answerResult.gameObject.activeSelf);
		// moving an event to another place leaves its former place empty
		Arrange(scene, "First World War");
		Assert.Null(scene.arrangeEvents.AnswerPlaces[2].GetComponent<ArrangeEventsAnswerPlace>().GetAnswerButtonFilled());
		Arrange(scene, "Battle of Waterloo", "French Revolution", "First World War", "First Moon landing");
		// The first wrong full order gives "Not quite!" instead of a final result.
		Assert.Equal("Not quite!", Scenes.Result(scene));

		// A retry clears every place and lifts the overlay.
		scene.Click("Try again");
		Assert.All(scene.arrangeEvents.AnswerPlaces, place => Assert.Null(place.GetComponent<ArrangeEventsAnswerPlace>().GetAnswerButtonFilled()));
		Assert.False(scene.gameplay.UntouchableOverlay.activeSelf);
		Arrange(scene, "Battle of Waterloo", "French Revolution", "First World War", "First Moon landing");
		// The second wrong order ends the question as Wrong.
		Assert.Equal("Wrong!", Scenes.Result(scene));
		Assert.Equal("1 / 1", scene.answerResult.QuestionNumberText.text);
	}

	[Fact]
	public void MultipleChoiceHintHidesUpToTwoWrongAnswersForTenCreditsEach() {
		// Nine credits are one short: the not-enough-credits dialog opens and all four answers
		// stay.
		GameScene poor = Scenes.Round("ancient-world-3", 9);
		poor.Click("Hint (10 credits)");
		Assert.Contains("== Not enough credits ==\n  Your credit: 9\n", poor.Screen());
		Assert.Equal(4, poor.Clickable().Count(node => node.GetComponent<TextAnswerButton>() != null));

		// 25 credits pay for two hints, 25 to 15 to 5. After that, two answers remain, one of them
		// correct, and the hint button is gone.
		GameScene scene = Scenes.Round("ancient-world-3", 25);
		scene.Click("Hint (10 credits)");
		Assert.Equal(15, scene.gameDataManager.credits);
		scene.Click("Hint (10 credits)");
		Assert.Equal(5, scene.gameDataManager.credits);
		List<GameObject> answers = scene.Clickable().Where(node => node.GetComponent<TextAnswerButton>() != null).ToList();
		Assert.Equal(2, answers.Count);
		Assert.Contains(answers, node => node.GetComponent<TextAnswerButton>().IsCorrect());
		Assert.DoesNotContain(scene.Clickable(), node => node.GetComponent<Text>().text == "Hint (10 credits)");
		// The credits left are saved, so a new scene on the same folder reads 5.
		Assert.Equal(5, Scenes.New(Application.persistentDataPath).gameDataManager.credits);
	}
}
