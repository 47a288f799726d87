using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A letter of the keyboard; a click puts it into the next empty answer slot.
/// </summary>
public class KeyboardAvailableButton : MonoBehaviour
{
    public Text buttonText;

    private AnswerKeyboardController answerKeyboard;

    public void Setup(string letter)
    {
        buttonText.text = letter;
    }

    public void SetAnswerKeyboard(AnswerKeyboardController answerKeyboard)
    {
        this.answerKeyboard = answerKeyboard;
    }

    /// <summary>
    /// The letter disappears and comes back, usable, after the delay.
    /// </summary>
    public void ResetButton(float delay)
    {
        GetComponent<Button>().interactable = false;
        GetComponent<Animator>().Play("not-visible");
        Invoke("ShowButton", delay);
    }

    private void ShowButton()
    {
        GetComponent<Button>().interactable = true;
        GetComponent<Animator>().Play("enlarge");
    }

    public void HideButton()
    {
        GetComponent<Button>().interactable = false;
        GetComponent<Animator>().Play("shrink");
    }

    public void HandleClick()
    {
        answerKeyboard.FillNextAnswerButton(this);
    }
}
