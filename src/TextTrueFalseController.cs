/*
 * Shows a text-only true/false question. It sets the text and animates the scroll view, clears
 * both reused buttons and marks the one matching the boolean "correctAnswer". It then hides both
 * buttons and enlarges them through the SetupButtons coroutine, True after 0.2s and False 0.1s
 * later. Correct and Wrong run the base behaviour, then report to gameController; Wrong passes an
 * empty list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextTrueFalseController : TrueFalseController
{
    public Image CategoryImage;
    public Text QuestionText;
    public GameObject QuestionScrollView;
    public GameObject TrueButton;
    public GameObject FalseButton;

    public override void Start()
    {
        base.Start();
    }

    void Update()
    {
    }

    public void ShowQuestion(Question question)
    {
        QuestionText.text = (string)question.properties["question"];
        Animator scrollAnimator = QuestionScrollView.GetComponent<Animator>();
        scrollAnimator.Play("enlarge-horizontal");

        bool correctAnswer = (bool)question.answer.properties["correctAnswer"];

        TrueFalseButton tfTrue = TrueButton.GetComponent<TrueFalseButton>();
        // Both flags are reset so a previous question's correct button does not stay marked.
        tfTrue.SetCorrect(false);
        Animator trueAnimator = TrueButton.GetComponent<Animator>();
        trueAnimator.Play("not-visible");

        TrueFalseButton tfFalse = FalseButton.GetComponent<TrueFalseButton>();
        tfFalse.SetCorrect(false);
        Animator falseAnimator = FalseButton.GetComponent<Animator>();
        falseAnimator.Play("not-visible");

        if (correctAnswer)
        {
            tfTrue.SetCorrect(true);
        }
        else
        {
            tfFalse.SetCorrect(true);
        }

        // The buttons start "not-visible" above, so they appear only once this coroutine enlarges
        // them.
        StartCoroutine(SetupButtons());
    }

    IEnumerator SetupButtons()
    {
        yield return new WaitForSeconds(0.2f);

        Animator trueAnimator = TrueButton.GetComponent<Animator>();
        trueAnimator.Play("enlarge");

        yield return new WaitForSeconds(0.1f);

        Animator falseAnimator = FalseButton.GetComponent<Animator>();
        falseAnimator.Play("enlarge");
    }

    public override void Correct()
    {
        base.Correct();
        gameController.Correct();
    }

    public override void Wrong()
    {
        base.Wrong();
        gameController.Wrong(new List<string>());
    }
}
