/*
 * Tests for the guess-the-word stage. Each test builds a one-question round with Scenes.Round and
 * types an answer by clicking free keyboard letters, then checks the result text, the slot colors
 * and what the credit hints do. The helpers read the answer slots and the clickable letters
 * straight from the scene's objects, so each step works on the live state left by the one before
 * it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GuessTests {
	/// <summary>
	/// Child objects in sibling order, which is the order the tests index slots by.
	/// </summary>
	private static List<GameObject> Children(Transform parent) {
		return Enumerable.Range(0, parent.childCount).Select(i => parent.GetChild(i).gameObject).ToList();
	}

	/// <summary>
	/// Keeps children that can take a letter or already show one. Index i then matches the i-th
	/// letter of the answer, as the COLOSSEUM and EIFFELTOWER checks below rely on.
	/// </summary>
	private static List<GameObject> Slots(GameScene scene) {
		return Children(scene.keyboard.answerButtonParent).Where(slot => slot.GetComponent<KeyboardAnswerButton>().IsFillable() || slot.GetComponent<Text>().text != "").ToList();
	}

	/// <summary>
	/// First clickable keyboard letter with this text. First throws if none is left, so typing a
	/// letter that is not free fails the test.
	/// </summary>
	private static GameObject FreeLetter(GameScene scene, char letter) {
		return scene.Clickable().First(node => node.GetComponent<KeyboardAvailableButton>() != null && node.GetComponent<Text>().text == letter.ToString());
	}

	private static void Type(GameScene scene, string letters) {
		foreach (char letter in letters) {
			scene.Click(FreeLetter(scene, letter));
		}
	}

	[Fact]
	public void RightGuessTurnsTheSlotsCorrect() {
		GameScene scene = Scenes.Round("landmarks-2");
		Assert.Equal("Which London clock tower is this?", scene.imageGuess.QuestionText.text);
		// Seven children but only six letters are typed, so one child is neither fillable nor
		// lettered, and Slots leaves it out.
		Assert.Equal(7, scene.keyboard.answerButtonParent.childCount);
		Assert.Equal(14, scene.keyboard.availableButtonParent.childCount);

		Type(scene, "BIGBE");
		// The result stays hidden until the last free slot is filled.
		Assert.False(scene.answerResult.gameObject.activeSelf);
		Type(scene, "N");

		Assert.Equal("Correct!", Scenes.Result(scene));
		// 0.6235294 is 159/255, compared to four decimal places on the green channel.
		Assert.All(Slots(scene), slot => Assert.Equal(0.6235294f, slot.GetComponent<Image>().color.g, 4));
	}

	[Fact]
	public void SlotsFitTheLongestLineOfTheAnswer() {
		GameScene scene = Scenes.New();
		scene.gameDataManager.questions.RemoveAll(question => question.uuid != "landmarks-1");
		scene.gameDataManager.questions[0].answer.properties["correctAnswer"] = "Constantinople\nHagia Sophia";
		scene.Start("landmarks");

		// 14 letters of "Constantinople" plus 12 characters of "Hagia Sophia" give 26 children;
		// the line break takes no slot.
		Assert.Equal(26, scene.keyboard.answerButtonParent.childCount);
		Assert.All(Children(scene.keyboard.answerButtonParent), slot => Assert.Equal(40f, slot.GetComponent<RectTransform>().sizeDelta.x));
		Assert.All(Children(scene.keyboard.answerButtonParent), slot => Assert.Equal(30, slot.GetComponent<Text>().fontSize));
	}

	[Fact]
	public void WrongGuessIsMarkedWrong() {
		GameScene scene = Scenes.Round("landmarks-2");
		// Every slot is filled, but the last two letters are swapped.
		Type(scene, "BIGBNE");

		Assert.Equal("Wrong!", Scenes.Result(scene));
		Assert.All(Slots(scene), slot => Assert.Equal(0.6235294f, slot.GetComponent<Image>().color.r, 4));
	}

	[Fact]
	public void ClickedSlotGivesItsLetterBack() {
		GameScene scene = Scenes.Round("landmarks-1");
		GameObject letter = FreeLetter(scene, 'C');
		scene.Click(letter);
		// While its letter sits in a slot, the keyboard button is not clickable.
		Assert.DoesNotContain(letter, scene.Clickable());
		Assert.Equal("C", Slots(scene)[0].GetComponent<Text>().text);

		scene.Click(Slots(scene)[0]);

		Assert.Equal("", Slots(scene)[0].GetComponent<Text>().text);
		Assert.Contains(letter, scene.Clickable());
	}

	[Fact]
	public void GivingUpAsksFirstAndCountsAsWrong() {
		GameScene scene = Scenes.Round("landmarks-1");
		scene.Click("Give up");
		scene.Click("No");
		Assert.False(scene.answerResult.gameObject.activeSelf);

		scene.Click("Give up");
		scene.Click("Yes, give up");
		Assert.Equal("Wrong!", Scenes.Result(scene));
	}

	[Fact]
	public void RemoveUselessLettersCostsTenCredits() {
		// Nine credits are one short, so the hint does nothing and all 14 letters stay.
		GameScene poor = Scenes.Round("landmarks-3", 9);
		poor.Click("Hint");
		Assert.Contains("Your credits: 9", poor.Screen());
		poor.Click("Remove useless letters (10 credits)");
		Assert.Equal(14, poor.Clickable().Count(node => node.GetComponent<KeyboardAvailableButton>() != null));

		GameScene scene = Scenes.Round("landmarks-3", 10);
		scene.Click("Hint");
		scene.Click("Remove useless letters (10 credits)");
		Assert.Equal(0, scene.gameDataManager.credits);
		List<string> letters = scene.Clickable().Where(node => node.GetComponent<KeyboardAvailableButton>() != null).Select(node => node.GetComponent<Text>().text).ToList();
		// The 11 letters left sorted are exactly the sorted letters of EIFFELTOWER, so every
		// letter not in the answer was removed.
		Assert.Equal(11, letters.Count);
		Assert.Equal("EEEFFILORTW", string.Concat(letters.OrderBy(letter => letter)));
	}

	[Fact]
	public void FillInLettersCostsFifteenCreditsAndFixesWrongLettersFirst() {
		// With 14 credits the hint neither charges nor fills anything.
		GameScene poor = Scenes.Round("landmarks-1", 14);
		poor.Click("Hint");
		poor.Click("Fill in letters (15 credits)");
		Assert.Equal(14, poor.gameDataManager.credits);
		Assert.All(Slots(poor), slot => Assert.Equal("", slot.GetComponent<Text>().text));

		GameScene scene = Scenes.Round("landmarks-1", 15);
		// A wrong "O" in the first slot of COLOSSEUM, which the hint must replace with "C".
		Type(scene, "O");
		scene.Click("Hint");
		scene.Click("Fill in letters (15 credits)");

		Assert.Equal(0, scene.gameDataManager.credits);
		List<string> slots = Slots(scene).Select(slot => slot.GetComponent<Text>().text).ToList();
		Assert.Equal("C", slots[0]);
		// Only two slots end up filled: the fixed first one and one more, each holding its own
		// letter.
		Assert.Equal(2, slots.Count(letter => letter != ""));
		Assert.All(Enumerable.Range(0, 9).Where(i => slots[i] != ""), i => Assert.Equal("COLOSSEUM"[i].ToString(), slots[i]));
	}

	[Fact]
	public void FillInLettersFreesTheWrongLetterOfTheSlotItFills() {
		GameScene scene = Scenes.Round("landmarks-3", 15);
		string answer = "EIFFELTOWER";
		List<string> keyboard = scene.Clickable().Where(node => node.GetComponent<KeyboardAvailableButton>() != null).Select(node => node.GetComponent<Text>().text).ToList();
		// two letters that the keyboard holds once each, typed into each other's slot
		List<int> swapped = Enumerable.Range(0, answer.Length).Where(i => keyboard.Count(letter => letter == answer[i].ToString()) == 1).Take(2).ToList();
		// Types the answer up to the second swapped position with the two letters exchanged. If
		// the positions were 1 and 5, six letters are typed and slots 1 and 5 each hold the
		// other's letter.
		char[] typed = answer.Substring(0, swapped[1] + 1).ToCharArray();
		typed[swapped[0]] = answer[swapped[1]];
		typed[swapped[1]] = answer[swapped[0]];
		Type(scene, new string(typed));

		scene.Click("Hint");
		scene.Click("Fill in letters (15 credits)");

		// one of the two slots now holds its own letter, and the letter it held is free again
		List<string> slots = Slots(scene).Select(slot => slot.GetComponent<Text>().text).ToList();
		// Single throws unless exactly one of the two slots was fixed.
		int fixedSlot = swapped.Single(i => slots[i] == answer[i].ToString());
		int emptySlot = swapped.Single(i => i != fixedSlot);
		Assert.Equal("", slots[emptySlot]);
		// This only works if the freed letter is clickable again, since the keyboard held it once.
		Type(scene, answer[emptySlot].ToString());
		Assert.Equal(answer[emptySlot].ToString(), Slots(scene).Select(slot => slot.GetComponent<Text>().text).ToList()[emptySlot]);
	}
}
