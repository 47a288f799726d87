/*
 * Shows a true/false question with both text and an image. It frees the previous sprite's texture,
 * loads the JPG named in "image", plays the panel and scroll animations, and marks the correct
 * button from the boolean "correctAnswer". Both buttons are hidden, then SetupButtons enlarges
 * them in turn. Correct and Wrong run the base behaviour and then report to gameController.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ImageTrueFalseController : TrueFalseController
{
    public Text QuestionText;
    public Image QuestionImage;
    public GameObject ImageQuestionPanel;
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
        //Destroy current image texture
        if (QuestionImage.sprite != null)
        {
            Texture2D t = QuestionImage.sprite.texture;
            if (t != null)
            {
                GameObject.Destroy(t);
            }
        }

        QuestionText.text = (string)question.properties["question"];
        Texture2D texture = GameDataManager.LoadJPG((string)question.properties["image"]);
        // Uses the whole texture with a centred pivot; SetNativeSize then sizes the image to the
        // texture's pixel size.
        Sprite sprite = Sprite.Create(texture, new Rect(0.0f, 0.0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        QuestionImage.sprite = sprite;
        QuestionImage.SetNativeSize();
        Animator imageAnimator = ImageQuestionPanel.GetComponent<Animator>();
        imageAnimator.Play("enlarge-vertical");
        Animator scrollAnimator = QuestionScrollView.GetComponent<Animator>();
        scrollAnimator.Play("enlarge-horizontal");

        bool correctAnswer = (bool)question.answer.properties["correctAnswer"];

        TrueFalseButton tfTrue = TrueButton.GetComponent<TrueFalseButton>();
        // Both buttons are cleared first because they are reused across questions; only the one
        // matching "correctAnswer" is then set.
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

        StartCoroutine(SetupButtons());
    }

    IEnumerator SetupButtons()
    {
        // The True button appears 0.2s after the question and the False button 0.1s after that.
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
        // A wrong true/false answer is reported with an empty list.
        gameController.Wrong(new List<string>());
    }
}
