using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tells which category the round has unlocked.
/// </summary>
public class MixedRoundNewUnlockedPanelController : MonoBehaviour {
	public Text CategoryNameText;

	public void Setup(Category category) {
		CategoryNameText.text = category.name;
	}
}
