/*
 * Shows a rate-the-game popup based on a shared counter held in GameDataManager. A positive
 * counter is counted down and the popup skipped, zero opens it and resets the counter to 5, and a
 * negative counter keeps it closed. The button handlers switch between the like, rate and sorry
 * panels or close the popup with the "shrink" animation, and some set the counter to -1.
 */
using UnityEngine;
using UnityEngine.UI;

public class RatePopupController : MonoBehaviour
{
    public Text QuestionText;
    public GameObject LikeButtonsPanel;
    public GameObject RateButtonsPanel;
    public GameObject SorryButtonsPanel;
    public GameObject UntouchableOverlay;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// Returns true only when the popup actually opens. Example: with the counter at 2, the first
    /// call lowers it to 1 and the second lowers it to 0, both returning false. The third call
    /// opens the popup and sets the counter to 5, so five more calls are skipped before it shows
    /// again.
    /// </summary>
    public bool Show()
    {
        var gameData = FindObjectOfType<GameDataManager>();

        var rectTransform = this.gameObject.GetComponent<RectTransform>();
        // The popup is repositioned before the counter check, so skipped calls move it too.
        rectTransform.anchoredPosition = new Vector2(0, 100);

        if (gameData.showRatePopupCounter > 0) {
            gameData.showRatePopupCounter--;
            return false;
        } else if (gameData.showRatePopupCounter == 0) {
            // The overlay stays active while the popup is open, and each closing handler
            // deactivates it.
            this.UntouchableOverlay.SetActive(true);

            this.LikeButtonsPanel.SetActive(true);
            this.RateButtonsPanel.SetActive(false);
            this.SorryButtonsPanel.SetActive(false);

            var animator = this.gameObject.GetComponent<Animator>();
            animator.Play("enlarge");

            gameData.showRatePopupCounter = 5;
            return true;
        }
        return false;
    }

    public void OnClickLikeYes()
    {
        FindObjectOfType<SoundManager>().PlayMenuClickSound();

        this.QuestionText.text = "Would you like to rate the game? It means very much to us!";
        this.LikeButtonsPanel.SetActive(false);
        this.RateButtonsPanel.SetActive(true);
    }

    public void OnClickLikeNo()
    {
        FindObjectOfType<SoundManager>().PlayMenuClickSound();

        // This handler swaps in the sorry panel but does not close the popup itself.
        this.QuestionText.text = "We're very sorry to hear that!\n\nPlease let us know what we can improve. It's very important to us!\n\nfeedback@quizstudio.example";
        this.QuestionText.fontSize = 30;
        this.LikeButtonsPanel.SetActive(false);
        this.SorryButtonsPanel.SetActive(true);

        var gameData = FindObjectOfType<GameDataManager>();
        // With -1 neither branch in Show matches, so later calls return false unless the counter
        // is set elsewhere.
        gameData.showRatePopupCounter = -1; // forever
    }

    public void OnClickRateYes()
    {
        FindObjectOfType<SoundManager>().PlayMenuClickSound();

        // GooglePlay
       Application.OpenURL("market://details?id=com.example.historyquiz");

        this.UntouchableOverlay.SetActive(false);

        var animator = this.gameObject.GetComponent<Animator>();
        animator.Play("shrink");

        var gameData = FindObjectOfType<GameDataManager>();
        gameData.showRatePopupCounter = -1; // forever
    }

    /// <summary>
    /// Closes without changing the counter, so the popup comes back after the counted skips.
    /// </summary>
    public void OnClickRateLater()
    {
        FindObjectOfType<SoundManager>().PlayMenuClickSound();

        this.UntouchableOverlay.SetActive(false);

        var animator = this.gameObject.GetComponent<Animator>();
        animator.Play("shrink");
    }

    public void OnClickRateNever()
    {
        FindObjectOfType<SoundManager>().PlayMenuClickSound();

        this.UntouchableOverlay.SetActive(false);

        var animator = this.gameObject.GetComponent<Animator>();
        animator.Play("shrink");

        var gameData = FindObjectOfType<GameDataManager>();
        gameData.showRatePopupCounter = -1; // forever
    }


    /// <summary>
    /// Closes without touching the counter, the same way OnClickRateLater does.
    /// </summary>
    public void OnClickClose()
    {
        FindObjectOfType<SoundManager>().PlayMenuClickSound();

        this.UntouchableOverlay.SetActive(false);

        var animator = this.gameObject.GetComponent<Animator>();
        animator.Play("shrink");
    }
}
