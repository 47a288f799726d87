using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An answer slot of the letter keyboard. It is fillable while it can take a letter; a click on a
/// slot with a letter gives the letter back to the keyboard.
/// </summary>
public class KeyboardAnswerButton : MonoBehaviour
{
    public Text buttonText;

    private bool fillable;
    private KeyboardAvailableButton availableButton;

    /// <summary>
    /// A slot that is not fillable from the start is a space: a gap that can't be clicked.
    /// </summary>
    public void SetFillable(bool fillable)
    {
        this.fillable = fillable;
        GetComponent<Button>().interactable = fillable;
    }

    public bool IsFillable()
    {
        return fillable;
    }

    public void SetFontSize(int fontSize)
    {
        buttonText.fontSize = fontSize;
    }

    /// <summary>
    /// An empty slot with the plain look.
    /// </summary>
    public void ResetButton()
    {
        availableButton = null;
        buttonText.text = string.Empty;
        SetFillable(true);
        SetColor("#7f765b");
    }

    public void SetAvailableButton(KeyboardAvailableButton button)
    {
        availableButton = button;
        buttonText.text = button.buttonText.text;
        fillable = false;
        button.GetComponent<Button>().interactable = false;
    }

    public KeyboardAvailableButton GetAvailableButton()
    {
        return availableButton;
    }

    /// <summary>
    /// The letter goes back to the keyboard and the slot is empty again.
    /// </summary>
    public void DetachAvailableButton()
    {
        availableButton.ResetButton(0f);
        ResetButton();
    }

    /// <summary>
    /// A letter placed by the fill-in hint: shown as correct, and it stays.
    /// </summary>
    public void SetCorrectAvailableButton(KeyboardAvailableButton button)
    {
        SetAvailableButton(button);
        GetComponent<Button>().interactable = false;
        MarkAsCorrect();
    }

    public void MarkAsCorrect()
    {
        SetColor("#7e9f61");
    }

    public void MarkAsWrong()
    {
        SetColor("#9f6161");
    }

    private void SetColor(string htmlColor)
    {
        Color color;
        ColorUtility.TryParseHtmlString(htmlColor, out color);
        GetComponent<Image>().color = color;
    }

    public void HandleClick()
    {
        if (availableButton != null)
        {
            DetachAvailableButton();
        }
    }
}
