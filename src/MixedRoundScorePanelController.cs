using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The end of a round: its points, and the parent category's points toward the next category.
/// </summary>
public class MixedRoundScorePanelController : MonoBehaviour {
	public GameController gameController;
	public GameplayMixedRoundController gameplayMixedRoundController;
	public Text RoundPointsText;
	public Text CategoryPointsText;
	public Text NextCategoryText;

	/// <summary>
	/// The round's points are saved to the parent category before this is called. A next category
	/// that those points reach was unlocked by this round.
	/// </summary>
	public void Setup(int roundPoints, int allRoundPoints, Category mixedPointsCategory, Category nextCategory) {
		RoundPointsText.text = "Points: " + roundPoints + " / " + allRoundPoints;
		int categoryPoints = FindObjectOfType<GameDataManager>().categoryPoints[mixedPointsCategory.id];
		if (nextCategory == null) {
			CategoryPointsText.text = mixedPointsCategory.name + ": " + categoryPoints + " points";
			NextCategoryText.text = "All categories unlocked";
			return;
		}

		CategoryPointsText.text = mixedPointsCategory.name + ": " + categoryPoints + " / " + nextCategory.categoryPointsNeeded;
		if (categoryPoints >= nextCategory.categoryPointsNeeded) {
			NextCategoryText.text = "Unlocked: " + nextCategory.name;
			gameplayMixedRoundController.NewUnlocked(nextCategory);
			gameController.PlayWin();
		} else {
			NextCategoryText.text = "Next: " + nextCategory.name;
		}
	}
}
