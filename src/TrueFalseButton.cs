using UnityEngine;

/// <summary>
/// An answer button of a two-button stage (true/false, pick earliest); a click answers through
/// the stage it belongs to.
/// </summary>
public class TrueFalseButton : MonoBehaviour
{
    public TrueFalseController trueFalseController;

    private bool correct;

    public void SetCorrect(bool correct)
    {
        this.correct = correct;
    }

    public void HandleClick()
    {
        if (correct)
        {
            trueFalseController.Correct();
        }
        else
        {
            trueFalseController.Wrong();
        }
    }
}
