using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the answer stages: each one is handed the game controller before its question is
/// shown, and plays the answer's sound before it tells the game controller.
/// </summary>
public class Controller : MonoBehaviour {
	protected GameController gameController;

	public void SetGameController(GameController gameController) {
		this.gameController = gameController;
	}

	public virtual void Correct() {
		gameController.PlayCorrect();
	}

	public virtual void Wrong() {
		gameController.PlayWrong();
	}

	/// <summary>
	/// Shows the question's image as ImageTrueFalseController does: the former texture is
	/// destroyed, the sprite covers the whole new one and the panel enlarges.
	/// </summary>
	protected void ShowQuestionImage(Image questionImage, GameObject imageQuestionPanel, string imagePath) {
		if (questionImage.sprite != null && questionImage.sprite.texture != null) {
			GameObject.Destroy(questionImage.sprite.texture);
		}

		Texture2D texture = GameDataManager.LoadJPG(imagePath);
		questionImage.sprite = Sprite.Create(texture, new Rect(0.0f, 0.0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		questionImage.SetNativeSize();
		imageQuestionPanel.GetComponent<Animator>().Play("enlarge-vertical");
	}
}
