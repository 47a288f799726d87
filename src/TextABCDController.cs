/*
 * Shows a text-only four-choice question: it sets the text, plays the scroll animation and hands
 * the choices to the inherited ShowAnswers. Correct and Wrong run the base behaviour, then report
 * through the GameControllerAnswer coroutine.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextABCDController : ABCDController
{
    public Text QuestionText;
    public GameObject QuestionScrollView;

    public override void Start()
    {
    }

	void Update()
	{
	}

    public void ShowQuestion(Question question)
    {
        QuestionText.text = (string)question.properties["question"];
        Animator scrollAnimator = QuestionScrollView.GetComponent<Animator>();
        scrollAnimator.Play("enlarge-horizontal");
        ShowAnswers(question);
    }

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
}
