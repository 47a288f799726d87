using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the guess stages; the letter keyboard judges the answer and calls Correct or Wrong.
/// </summary>
public class GuessController : Controller
{
    public AnswerKeyboardController AnswerKeyboard;

    public override void Correct()
    {
        base.Correct();
        StartCoroutine(GameControllerAnswer(true));
    }

    public override void Wrong()
    {
        base.Wrong();
        StartCoroutine(GameControllerAnswer(false));
    }

    /// <summary>
    /// Input is off while the slots show the outcome for a second; then the game controller is told.
    /// </summary>
    private IEnumerator GameControllerAnswer(bool correct)
    {
        gameController.SetGameplayEnabled(false);
        if (correct)
        {
            AnswerKeyboard.StartCoroutine(AnswerKeyboard.Correct());
        }
        else
        {
            AnswerKeyboard.Wrong();
        }

        yield return new WaitForSeconds(1f);

        if (correct)
        {
            gameController.Correct();
        }
        else
        {
            gameController.Wrong(new List<string>());
        }
    }
}
