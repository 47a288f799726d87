using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Guess from a picture: the question's text and image, answered with the letter keyboard.
/// </summary>
public class ImageGuessController : GuessController
{
    public Text QuestionText;
    public Image QuestionImage;
    public GameObject ImageQuestionPanel;

    public void ShowQuestion(Question question)
    {
        QuestionText.text = (string)question.properties["question"];
        ShowQuestionImage(QuestionImage, ImageQuestionPanel, (string)question.properties["image"]);
        AnswerKeyboard.SetGuessController(this);
        AnswerKeyboard.Setup(question);
    }
}
