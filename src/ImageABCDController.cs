using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Multiple choice with the question's image; answered as TextABCDController is.
/// </summary>
public class ImageABCDController : TextABCDController
{
    public Image QuestionImage;
    public GameObject ImageQuestionPanel;

    public new void ShowQuestion(Question question)
    {
        ShowQuestionImage(QuestionImage, ImageQuestionPanel, (string)question.properties["image"]);
        base.ShowQuestion(question);
    }
}
