/*
 * Turns the HintStatus returned by ABCDController.UseHint into UI changes, and opens or closes the
 * not-enough-credit popup.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ABCDHintPanelController : MonoBehaviour {
	public ABCDController ABCDController;
	public GameObject ConfirmPopup;
	public Text CreditsText;

	public GameObject HintButton;

	public enum HintStatus {
		USED,
		USED_LAST,
		NOT_ENOUGH_CREDIT,
		UNKNOWN
	}

	void Start() {
	}

	// Update is called once per frame
	void Update() {
	}

	/// <summary>
	/// Only two outcomes change the UI: too few credits opens the popup showing the current
	/// balance, and the second hide shrinks the hint button. USED and UNKNOWN need nothing here.
	/// </summary>
	public void OnClickHint() {
		HintStatus result = ABCDController.UseHint();

		if (result.Equals(HintStatus.NOT_ENOUGH_CREDIT)) {
			FindObjectOfType<SoundManager>().PlayMenuClickSound();
			GameDataManager gameDataManager = FindObjectOfType<GameDataManager>();
			CreditsText.text = "Your credit: " + gameDataManager.credits;
			ConfirmPopup.GetComponent<Animator>().Play("enlarge");
		} else if (result.Equals(HintStatus.USED_LAST)) {
			HintButton.GetComponent<Animator>().Play("shrink");
		}
	}

	public void OnClickGetMoreCredits() {
		ConfirmPopup.GetComponent<Animator>().Play("shrink");
	}

	public void OnClickClose() {
		FindObjectOfType<SoundManager>().PlayMenuClickSound();
		ConfirmPopup.GetComponent<Animator>().Play("shrink");
	}
}
