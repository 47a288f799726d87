/*
 * Builds a letter-tile puzzle from the question's "correctAnswer" string. Setup lays out pooled
 * answer slots line by line and deals a shuffled set of letter tiles: the answer's letters plus
 * random filler letters. FillNextAnswerButton places a given tile in the first empty letter slot.
 * When no slot is empty, CheckAnswer joins the slots and compares the result with the answer
 * stripped of spaces and newlines, then reports to the GuessController. Slot i in
 * answerButtonGameObjects matches character i of that stripped answer, and the hint, check and
 * wrong-slot logic all rely on this. Setup and SetGuessController must run before any tile is
 * placed or a hint is used.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine.UI;

public class AnswerKeyboardController : MonoBehaviour
{
    /// <summary>
    /// Null until SetGuessController is called; CheckAnswer and OnClickGiveUpConfirm dereference
    /// it.
    /// </summary>
    private GuessController guessController;
    /// <summary>
    /// Stored by Setup; CheckAnswer and the hint methods read "correctAnswer" from it again instead
    /// of caching the string.
    /// </summary>
    private Question question;

    public SimpleObjectPool answerButtonObjectPool;
    public SimpleObjectPool availableButtonObjectPool;
    public Transform answerButtonParent;
    public Transform availableButtonParent;
    public GameObject GiveUpPopup;
    public GameObject HintPopup;
    public Text HintPopupCreditsText;

    /// <summary>
    /// Every slot on screen, including the blank slots for spaces, so ClearAnswerButtons can return
    /// all of them to the pool.
    /// </summary>
    private List<GameObject> allAnswerButtonGameObjects = new List<GameObject>();
    /// <summary>
    /// Only the letter slots, in reading order, so their indices line up with the answer once
    /// spaces and newlines are removed.
    /// </summary>
    private List<GameObject> answerButtonGameObjects = new List<GameObject>();
    private List<GameObject> availableButtonGameObjects = new List<GameObject>();

    void Start()
    {
    }
	
    void Update()
    {
    }

    /// <summary>
    /// Both helpers first return the previous question's objects to their pools, so Setup can be
    /// called again for each new question.
    /// </summary>
    public void Setup(Question question)
    {
        this.question = question;
        SetupAnswerButtons(question);
        SetupAvailableButtons(question);
    }

    private void SetupAnswerButtons(Question question)
    {
        ClearAnswerButtons();

        string correctAnswer = (string)question.answer.properties["correctAnswer"];
        correctAnswer = correctAnswer.ToUpper();
        string[] answerLines = correctAnswer.Split('\n');
        // Defaults for answers whose lines are all 9 characters or shorter.
        float buttonWidth = 60f;
        int buttonFontSize = 40;
        foreach (string answerLine in answerLines)
        {
            // The longest line decides: over 12 characters gives 40px slots with font 30, and over
            // 9 gives 50px with font 36. Otherwise slots are 60px with font 40.
            if (answerLine.Length > 12)
            {
                buttonWidth = 40f;
                buttonFontSize = 30;
			} else if (answerLine.Length > 9 && buttonWidth > 50f)
            {
                // Reached only while the width is still 60, so a 10 to 12 character line never
                // widens slots that an earlier line over 12 characters shrank to 40.
                buttonWidth = 50f;
                buttonFontSize = 36;
            }
        }

        // Centre-to-centre step is the slot size plus a 10px gap, e.g. 60 + 10 = 70.
        float offset = buttonWidth + 10.0f;

        RectTransform answerRect = answerButtonParent.gameObject.GetComponent<RectTransform>();
        // The parent's height is rebuilt from zero: each answer line adds 70, e.g. two lines give
        // 140, whatever the slot size.
        answerRect.sizeDelta = new Vector2(0, 0);

        for (int i = 0; i < answerLines.Length; i++)
        {
            answerRect.sizeDelta = new Vector2(0, answerRect.sizeDelta.y + 70f);
            for (int j = 0; j < answerLines[i].Length; j++)
            {
                GameObject answerButtonGameObject = answerButtonObjectPool.GetObject();
                answerButtonGameObject.transform.SetParent(answerButtonParent, false);

                allAnswerButtonGameObjects.Add(answerButtonGameObject);

                KeyboardAnswerButton answerButton = answerButtonGameObject.GetComponent<KeyboardAnswerButton>();
                // Pooled slots may come back marked not fillable from an earlier space, so each
                // one is made fillable before a space can turn it off again.
                answerButton.SetFillable(true);
                Vector3 localPos = answerButton.GetComponent<RectTransform>().localPosition;
                // Centres the row on x = 0: with 3 slots and offset 70, x = j*70 - (105 - 35)
                // gives -70, 0 and 70.
                localPos.x = j * offset - (answerLines[i].Length * offset / 2 - offset / 2);
                // Row i sits at y = -offset*(i+1), so the first row is one step below the top,
                // e.g. -70.
                localPos.y = - offset - offset * i;

                RectTransform r = answerButton.GetComponent<RectTransform>();
                r.anchoredPosition = localPos;
                r.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, buttonWidth);
                r.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, buttonWidth);

                answerButton.SetFontSize(buttonFontSize);
                answerButton.ResetButton();
                // A space keeps its slot as a visual gap but is left out of the letter list, so it
                // is never filled, counted or checked.
                if (answerLines[i][j].Equals(' '))
                {
                    answerButton.SetFillable(false);
                }
                else
                {
                    answerButtonGameObjects.Add(answerButtonGameObject);
                }
            }
        }
    }

    private void ClearAnswerButtons()
    {
        // Each slot is reset before going back to the pool, so a reused slot shows no old letter;
        // the letter list is a subset and only needs clearing.
        while (allAnswerButtonGameObjects.Count > 0)
        {
            allAnswerButtonGameObjects[0].GetComponent<KeyboardAnswerButton>().ResetButton();
            answerButtonObjectPool.ReturnObject(allAnswerButtonGameObjects[0]);
            allAnswerButtonGameObjects.RemoveAt(0);
        }

        answerButtonGameObjects.Clear();
    }

    /// <summary>
    /// Deals one tile for each character of the shuffled string; that string has no spaces or
    /// newlines.
    /// </summary>
    private void SetupAvailableButtons(Question question)
    {
        ClearAvailableButtons();

        string correctAnswer = (string)question.answer.properties["correctAnswer"];
        correctAnswer = correctAnswer.ToUpper();

        string shuffledString = GetShuffledString(correctAnswer);

        System.Random random = new System.Random();
        for (int i = 0; i < shuffledString.Length; i++)
        {
            GameObject availableButtonGameObject = availableButtonObjectPool.GetObject();
            availableButtonGameObject.transform.SetParent(availableButtonParent, false);

            availableButtonGameObjects.Add(availableButtonGameObject);

            KeyboardAvailableButton availableButton = availableButtonGameObject.GetComponent<KeyboardAvailableButton>();
            availableButton.Setup(shuffledString[i].ToString());
            availableButton.SetAnswerKeyboard(this);
            // The float grows with the tile index and is 0 for the first tile; e.g. index 5 with a
            // draw of 40 gives 0.04 * 5 = 0.2. Other callers pass 0f.
            availableButton.ResetButton(random.Next(60) / 1000f * i);
        }
    }

    private void ClearAvailableButtons()
    {
        while (availableButtonGameObjects.Count > 0)
        {
            // Tiles go back to the pool without a reset; SetupAvailableButtons runs Setup and
            // ResetButton on each tile it takes out.
            availableButtonObjectPool.ReturnObject(availableButtonGameObjects[0]);
            availableButtonGameObjects.RemoveAt(0);
        }
    }

    // Just some logic for the random distribution available to fill in
    private string GetShuffledString(string input)
    {
        // Copy the characters from the input string to a List
        List<char> alphabet = new List<char>();
        foreach (char character in input.ToCharArray())
        {
            // Only real letters become tiles; spaces and line breaks never appear on the keyboard.
            if (!character.Equals(' ') && !character.Equals('\n'))
            {
                alphabet.Add(character);
            }
        }

        System.Random random = new System.Random();

        // Depending on the number of characters in the answer, the available characters to be chosen from will be a certain number
        int numberOfAvailableCharacters = 14;
        // The tile count is the first of 14, 21, 28… that is strictly greater than the letter
        // count, so there is always at least one filler: 5 letters give 14 tiles, 14 letters give
        // 21.
        while (alphabet.Count >= numberOfAvailableCharacters)
        {
            numberOfAvailableCharacters += 7;
        }

        // The number of missing characters
        int missingCharacterCount = numberOfAvailableCharacters - alphabet.Count;

        string acceptableCharacters = "QWERTYUIOPASDFGHJKLZXCVBNM";
        for (int i = 0; i < missingCharacterCount; i++)
        {
            // Fillers are drawn independently from the 26 capitals, so they may repeat each other
            // or the answer's letters.
            alphabet.Add(acceptableCharacters[random.Next(acceptableCharacters.Length)]);
        }

        string newAnswer = string.Empty;

        // Draws without replacement from the list, which produces a uniform random ordering of all
        // tiles.
        while (alphabet.Count > 0)
        {
            int nextLetterIndex = random.Next(alphabet.Count);
            newAnswer = newAnswer + alphabet[nextLetterIndex];
            alphabet.RemoveAt(nextLetterIndex);
        }

        return newAnswer;
    }

    // Using the selected available button to fill in the answer
    public void FillNextAnswerButton(KeyboardAvailableButton button)
    {
        // Only the first empty fillable slot is taken, after which the loop breaks. If that fill
        // completes the answer, CheckAnswer runs and the loop finds nothing left to fill. When no
        // slot is empty, the tile is ignored.
        for (int i = 0; i < answerButtonGameObjects.Count; i++)
        {
            KeyboardAnswerButton answerButton = answerButtonGameObjects[i].GetComponent<KeyboardAnswerButton>();
            if (answerButton.IsFillable() && string.IsNullOrEmpty(answerButton.buttonText.text))
            {
                answerButton.SetAvailableButton(button);
                if (IsAnswerComplete())
                {
                    CheckAnswer();
                } else {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Counts only letter slots; an answer with no letters counts as complete.
    /// </summary>
    private bool IsAnswerComplete()
    {
        foreach (GameObject answerButtonGameObject in answerButtonGameObjects)
        {
            KeyboardAnswerButton answerButton = answerButtonGameObject.GetComponent<KeyboardAnswerButton>();
            if (string.IsNullOrEmpty(answerButton.buttonText.text))
            {
                return false;
            }
        }
        return true;
    }

    private void CheckAnswer()
    {
        // Joined in slot order, e.g. slots N,E,W,Y,O,R,K give "NEWYORK", which matches a correct
        // answer of "New York".
        string playerAnswer = string.Empty;
        for(int i = 0; i < answerButtonGameObjects.Count; i++)
        {
            KeyboardAnswerButton answerButton = answerButtonGameObjects[i].GetComponent<KeyboardAnswerButton>();
            playerAnswer = playerAnswer + answerButton.buttonText.text;
        }

        string correctAnswer = (string)question.answer.properties["correctAnswer"];
        correctAnswer = correctAnswer.ToUpper();
        correctAnswer = correctAnswer.Replace(" ", string.Empty);
        correctAnswer = correctAnswer.Replace("\n", string.Empty);

        if (playerAnswer.Equals(correctAnswer))
        {
            guessController.Correct();
        }
        else
        {
            guessController.Wrong();
        }
    }

    /// <summary>
    /// Iterator method, so it must be started with StartCoroutine; it marks one slot every 0.05s,
    /// e.g. 7 slots finish after 0.35s.
    /// </summary>
    public IEnumerator Correct()
    {
        for(int i = 0; i < answerButtonGameObjects.Count; i++)
        {
            KeyboardAnswerButton answerButton = answerButtonGameObjects[i].GetComponent<KeyboardAnswerButton>();
            answerButton.MarkAsCorrect();
            yield return new WaitForSeconds(0.05f);
        }
    }

    public void Wrong()
    {
        for(int i = 0; i < answerButtonGameObjects.Count; i++)
        {
            KeyboardAnswerButton answerButton = answerButtonGameObjects[i].GetComponent<KeyboardAnswerButton>();
            answerButton.MarkAsWrong();
        }
    }

    /// <summary>
    /// Returns every tile and empties every slot without reshuffling, so the same tiles are reused.
    /// </summary>
    public void ResetKeyboard()
    {
        for (int i = 0; i < availableButtonGameObjects.Count; i++) {
            KeyboardAvailableButton availableButton = availableButtonGameObjects[i].GetComponent<KeyboardAvailableButton>();
            availableButton.ResetButton(0f);
        }

        for (int i = 0; i < answerButtonGameObjects.Count; i++)
        {
            KeyboardAnswerButton answerButton = answerButtonGameObjects[i].GetComponent<KeyboardAnswerButton>();
            answerButton.ResetButton();
        }
    }

    public void OnClickGiveUp()
    {
        GameObject.FindObjectOfType<SoundManager>().PlayMenuClickSound();
        // Opening one popup forces the other to "not-visible", so the two never show together.
        GiveUpPopup.GetComponent<Animator>().Play("enlarge");

        HintPopup.GetComponent<Animator>().Play("not-visible");
    }

    public void OnClickGiveUpConfirm()
    {
        // Giving up is reported as a wrong answer; unlike the other buttons, it plays no click
        // sound here.
        guessController.Wrong();
        GiveUpPopup.GetComponent<Animator>().Play("shrink");
    }

    public void OnClickGiveUpCancel()
    {
        GameObject.FindObjectOfType<SoundManager>().PlayMenuClickSound();
        GiveUpPopup.GetComponent<Animator>().Play("shrink");
    }

    public void OnClickHint()
    {
        GameObject.FindObjectOfType<SoundManager>().PlayMenuClickSound();
        GameDataManager gameDataManager = GameObject.FindObjectOfType<GameDataManager>();
        // Credits are read from the GameDataManager found in the scene each time the popup opens.
        HintPopupCreditsText.text = "Your credits: " + gameDataManager.credits;
        HintPopup.GetComponent<Animator>().Play("enlarge");

        GiveUpPopup.GetComponent<Animator>().Play("not-visible");
    }

    public void OnClickHintRemoveUseless()
    {
        GameObject.FindObjectOfType<SoundManager>().PlayMenuClickSound();
        GameDataManager gameDataManager = GameObject.FindObjectOfType<GameDataManager>();
        // The 10 credits are charged only if at least one unneeded tile or placed letter was
        // found; otherwise nothing is spent and the popup stays open.
        if (gameDataManager.credits >= 10)
        {
            List<Pair<GameObject, string>> buttonsToRemove = GetButtonsToRemove();
            if (buttonsToRemove.Count > 0)
            {
                gameDataManager.credits -= 10;
                gameDataManager.SaveUserData();
                RemoveSomeUselessLetters(buttonsToRemove);
                HintPopup.GetComponent<Animator>().Play("shrink");
            }
        }
    }

    public void OnClickHintFillIn()
    {
        GameObject.FindObjectOfType<SoundManager>().PlayMenuClickSound();
        GameDataManager gameDataManager = GameObject.FindObjectOfType<GameDataManager>();
        // The 15 credits are charged whenever the balance allows, even if no slot ends up changed.
        if (gameDataManager.credits >= 15)
        {
            gameDataManager.credits -= 15;
            gameDataManager.SaveUserData();
            FillInSomeLetters();
            HintPopup.GetComponent<Animator>().Play("shrink");
        }
    }

    public void OnClickHintCancel()
    {
        GameObject.FindObjectOfType<SoundManager>().PlayMenuClickSound();
        HintPopup.GetComponent<Animator>().Play("shrink");
    }

    public void OnClickHintGetMoreCredits()
    {
        HintPopup.GetComponent<Animator>().Play("shrink");
    }

    // Find the letters that are unnecessary and only eat up space
    private List<Pair<GameObject, string>> GetButtonsToRemove()
    {
        // Prepare the correct answer string
        string correctAnswer = (string)question.answer.properties["correctAnswer"];
        correctAnswer = correctAnswer.ToUpper();
        correctAnswer = correctAnswer.Replace(" ", string.Empty);
        correctAnswer = correctAnswer.Replace("\n", string.Empty);

        // Works as a bag of still-needed letters: each match removes one occurrence. For "BOOK", a
        // placed O leaves "BOK", a free O tile leaves "BK", and a second free O tile then has
        // nothing to match and is flagged.
        string answerString = correctAnswer;

        List<Pair<GameObject, string>> foundButtonsToRemove = new List<Pair<GameObject, string>>();

        // Find unnecessary answer buttons
        foreach (GameObject answerButtonGameObject in answerButtonGameObjects)
        {
            KeyboardAnswerButton answerButton = answerButtonGameObject.GetComponent<KeyboardAnswerButton>();
            // Letter slots are checked before tiles, so letters already placed claim their share
            // of the answer first.
            if (!answerButton.IsFillable())
            {
                if (answerString.Contains(answerButton.buttonText.text))
                {
                    // Remove one occurance from the answer string
                    Regex r = new Regex(Regex.Escape(answerButton.buttonText.text));
                    answerString = r.Replace(answerString, string.Empty, 1);
                } else
                {
                    // The tag tells RemoveSomeUselessLetters whether to detach the slot's tile or
                    // hide a keyboard tile.
                    foundButtonsToRemove.Add(new Pair<GameObject, string>(answerButtonGameObject, "answer"));
                }
            }
        }

        // Find unnecessary available buttons
        foreach (GameObject availableButtonGameObject in availableButtonGameObjects)
        {
            // Tiles that are no longer interactable are skipped, so they neither use up needed
            // letters nor get flagged.
            if (availableButtonGameObject.GetComponent<Button>().interactable)
            {
                KeyboardAvailableButton availableButton = availableButtonGameObject.GetComponent<KeyboardAvailableButton>();
                if (answerString.Contains(availableButton.buttonText.text))
                {
                    Regex r = new Regex(Regex.Escape(availableButton.buttonText.text));
                    answerString = r.Replace(answerString, string.Empty, 1);
                } else
                {
                    foundButtonsToRemove.Add(new Pair<GameObject, string>(availableButtonGameObject, "available"));
                }
            }
        }
        return foundButtonsToRemove;
    }

    private void RemoveSomeUselessLetters(List<Pair<GameObject, string>> buttonsToRemove)
    {
        if (buttonsToRemove.Count > 0)
        {
            List<GameObject> removedButtons = new List<GameObject>();
            System.Random rnd = new System.Random();
            // Removes up to three candidates picked at random, e.g. all 2 when only 2 were found,
            // or 3 of 5.
            while (removedButtons.Count < 3 && buttonsToRemove.Count > 0)
            {
                int index = rnd.Next(buttonsToRemove.Count);
                Pair<GameObject, string> buttonPair = buttonsToRemove[index];
                GameObject button = buttonPair.First;
                string buttonType = buttonPair.Second;
                if (!removedButtons.Contains(button))
                {
                    if (buttonType.Equals("answer"))
                    {
                        button.GetComponent<KeyboardAnswerButton>().DetachAvailableButton();
                    }
                    else if (buttonType.Equals("available"))
                    {
                        button.GetComponent<KeyboardAvailableButton>().HideButton();
                    }
                    removedButtons.Add(button);
                    buttonsToRemove.RemoveAt(index);
                }
            }
        }
    }

    private void FillInSomeLetters()
    {
        // Find answer buttons that are empty or with a wrong letter
        string correctAnswer = (string)question.answer.properties["correctAnswer"];
        correctAnswer = correctAnswer.ToUpper();
        correctAnswer = correctAnswer.Replace(" ", string.Empty);
        correctAnswer = correctAnswer.Replace("\n", string.Empty);

        // Convert.ToInt32 rounds half to even: 10 letters give 2.5 → 2 and 14 give 3.5 → 4; 2
        // letters give 0.5 → 0, which is raised to 1.
        int numberOfButtonsToFill = System.Convert.ToInt32(correctAnswer.Length / 4f);
        if (numberOfButtonsToFill < 1) {
            numberOfButtonsToFill = 1;
        }

        List<KeyboardAnswerButton> emptyAnswerButtons = new List<KeyboardAnswerButton>();
        List<KeyboardAnswerButton> wrongAnswerButtons = new List<KeyboardAnswerButton>();
        foreach (GameObject answerButtonGameObject in answerButtonGameObjects)
        {
            KeyboardAnswerButton answerButton = answerButtonGameObject.GetComponent<KeyboardAnswerButton>();
            if (IsAnswerButtonEmpty(answerButton))
            {
                emptyAnswerButtons.Add(answerButton);
            }
            else if (IsAnswerButtonWrong(answerButton, correctAnswer))
            {
                wrongAnswerButtons.Add(answerButton);
            }
        }

        // Caps the count at the number of slots that need help; with none, the loop below never
        // runs.
        if (emptyAnswerButtons.Count + wrongAnswerButtons.Count <= numberOfButtonsToFill)
        {
            numberOfButtonsToFill = emptyAnswerButtons.Count + wrongAnswerButtons.Count;
        }

        List<KeyboardAnswerButton> answerButtonsToFillIn = new List<KeyboardAnswerButton>();
        System.Random rnd = new System.Random();
        // Wrong slots are used up before empty ones; each pick leaves its list, so no slot is
        // chosen twice.
        while (answerButtonsToFillIn.Count < numberOfButtonsToFill)
        {
            if (wrongAnswerButtons.Count > 0)
            {
                int index = rnd.Next(wrongAnswerButtons.Count);
                if (!answerButtonsToFillIn.Contains(wrongAnswerButtons[index]))
                {
                    answerButtonsToFillIn.Add(wrongAnswerButtons[index]);
                }
                wrongAnswerButtons.Remove(wrongAnswerButtons[index]);
            }
            else
            {
                int index = rnd.Next(emptyAnswerButtons.Count);
                if (!answerButtonsToFillIn.Contains(emptyAnswerButtons[index]))
                {
                    answerButtonsToFillIn.Add(emptyAnswerButtons[index]);
                }
                emptyAnswerButtons.Remove(emptyAnswerButtons[index]);
            }
        }

        foreach (KeyboardAnswerButton answerButton in answerButtonsToFillIn)
        {
            int answerButtonIndex = answerButtonGameObjects.IndexOf(answerButton.gameObject);
            // The slot's index in the letter list is its position in the stripped answer.
            char letter = correctAnswer[answerButtonIndex];
            KeyboardAvailableButton availableOfSameChar = GetAvailableButtonForChar(letter);
            if (availableOfSameChar != null)
            {
                // A tile already sitting in the slot is freed first so it returns to the keyboard.
                if (answerButton.GetAvailableButton() != null)
                {
                    answerButton.GetAvailableButton().ResetButton(0f);
                }
                answerButton.SetCorrectAvailableButton(availableOfSameChar);
                availableOfSameChar.HideButton();
            }
            else
            {
                // If no free button has the letter, it is taken from a slot where it sits in the
                // wrong place, and that slot is cleared; the wrong letter in this slot is freed. If
                // neither exists, the slot is left as it is.
                KeyboardAnswerButton wrongAnswerButton = GetWrongAnswerButtonForChar(letter, correctAnswer);
                if (wrongAnswerButton != null)
                {
                    if (answerButton.GetAvailableButton() != null)
                    {
                        answerButton.GetAvailableButton().ResetButton(0f);
                    }
                    // The slot that held this letter in the wrong place is emptied, and its tile
                    // is moved into the slot being fixed.
                    KeyboardAvailableButton availableButton = wrongAnswerButton.GetAvailableButton();
                    wrongAnswerButton.ResetButton();
                    answerButton.SetCorrectAvailableButton(availableButton);
                }
            }
        }

        // A hint that fills the last empty slot finishes the puzzle, so the answer is checked here
        // as well.
        if (IsAnswerComplete())
        {
            CheckAnswer();
        }
    }

    private KeyboardAvailableButton GetAvailableButtonForChar(char character)
    {
        foreach (GameObject availableButtonGameObject in availableButtonGameObjects)
        {
            KeyboardAvailableButton availableButton = availableButtonGameObject.GetComponent<KeyboardAvailableButton>();
            // Returns the first interactable tile whose text contains the letter, in deal order,
            // or null if there is none.
            if (availableButtonGameObject.GetComponent<Button>().interactable &&
                availableButton.buttonText.text.IndexOf(character) != -1)
            {
                return availableButton;
            }
        }
        return null;
    }

    private KeyboardAnswerButton GetWrongAnswerButtonForChar(char answerLetter, string answerString)
    {
        foreach (GameObject answerButtonGameObject in answerButtonGameObjects)
        {
            KeyboardAnswerButton answerButton = answerButtonGameObject.GetComponent<KeyboardAnswerButton>();
            // Only slots that hold this letter and whose position expects a different letter
            // qualify; correct placements are never taken.
            if (answerButton.buttonText.text.Equals(answerLetter.ToString()) &&
                IsAnswerButtonWrong(answerButton, answerString))
            {
                return answerButton;
            }
        }
        return null;
    }

    private bool IsAnswerButtonEmpty(KeyboardAnswerButton button)
    {
        string buttonText = button.buttonText.text;
        return string.IsNullOrEmpty(buttonText);
    }

    /// <summary>
    /// An empty slot also counts as wrong here, which is why FillInSomeLetters tests for empty
    /// first.
    /// </summary>
    private bool IsAnswerButtonWrong(KeyboardAnswerButton button, string answerString)
    {
        int buttonIndex = answerButtonGameObjects.IndexOf(button.gameObject);
        string buttonText = button.buttonText.text;
        char correctLetter = answerString[buttonIndex];
        return !buttonText.Equals(correctLetter.ToString());
    }

    public void SetGuessController(GuessController gc)
    {
        this.guessController = gc;
    }
}
