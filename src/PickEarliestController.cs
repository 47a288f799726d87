/*
 * Runs a two-choice question round: both button labels come from the question's "event1" and
 * "event2" answer properties, and the "correctAnswer" property decides which button is flagged
 * correct. Both buttons start hidden and grow into view after a short delay. The Correct and Wrong
 * overrides run the base behaviour first, then report the outcome to the inherited gameController.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PickEarliestController : TrueFalseController
{
    public Image CategoryImage;
    public GameObject QuestionCircle;
    public GameObject Button1;
    public Text Button1Text;
    public GameObject Button2;
    public Text Button2Text;

    public override void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {

    }


    public void ShowQuestion(Question question)
    {
        Button1Text.text = (string)question.answer.properties["event1"];
        Button2Text.text = (string)question.answer.properties["event2"];

        var questionCircleAnimator = QuestionCircle.GetComponent<Animator>();
        questionCircleAnimator.Play("enlarge");

        // A value of 0 selects button 1, and any other value selects button 2. Both flags are
        // cleared first so exactly one button ends up correct, whatever the previous question set.
        var correctAnswer = (int)question.answer.properties["correctAnswer"];
        var button1 = Button1.GetComponent<TrueFalseButton>();
        button1.SetCorrect(false);
        var button1Animator = Button1.GetComponent<Animator>();
        button1Animator.Play("not-visible");
        var button2 = Button2.GetComponent<TrueFalseButton>();
        button2.SetCorrect(false);
        var button2Animator = Button2.GetComponent<Animator>();
        button2Animator.Play("not-visible");
        if (correctAnswer == 0) {
            button1.SetCorrect(true);
        } else {
            button2.SetCorrect(true);
        }

        // The buttons stay in their "not-visible" state until SetupButtons resumes 0.2 seconds
        // later, while the question circle is already enlarging.
        StartCoroutine(SetupButtons());
    }


    private IEnumerator SetupButtons()
    {
        yield return new WaitForSeconds(0.2f);

        var buttonLeftAnimator = Button1.GetComponent<Animator>();
        buttonLeftAnimator.Play("enlarge-horizontal");

        var buttonRightAnimator = Button2.GetComponent<Animator>();
        buttonRightAnimator.Play("enlarge-horizontal");
    }

    public override void Correct()
    {
        base.Correct();

        gameController.Correct();
    }

    public override void Wrong()
    {
        base.Wrong();

        // No strings are reported with a wrong answer; an empty list is passed.
        gameController.Wrong(new List<string>());
    }

}
