using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the game scene as the start does, with its user data in a folder of its own.
/// </summary>
public static class Scenes {
	public static GameScene New(string userDataPath = null) {
		Application.persistentDataPath = userDataPath ?? Path.Combine(Path.GetTempPath(), "quiz-tests-" + Guid.NewGuid().ToString("N"));
		return new GameScene();
	}

	/// <summary>
	/// A round of the one shipped question with this uuid.
	/// </summary>
	public static GameScene Round(string uuid, int credits = 0) {
		GameScene scene = New();
		scene.gameDataManager.questions.RemoveAll(question => question.uuid != uuid);
		scene.gameDataManager.credits = credits;
		scene.Start(scene.gameDataManager.questions[0].category);
		return scene;
	}

	public static GameObject AnswerButton(GameScene scene, bool correct) {
		return scene.Clickable().First(node => node.GetComponent<TextAnswerButton>() != null && node.GetComponent<TextAnswerButton>().IsCorrect() == correct);
	}

	public static string Result(GameScene scene) {
		return scene.answerResult.ResultText.text;
	}
}
