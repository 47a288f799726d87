// The start: a round of the game scene in the console. It builds the scene, starts a round of the
// category named on the command line as the menu would, then plays typed commands, one a line.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program {
	private const string Help = "commands: N (click button N), drag N P (drag event N onto place P), escape, quit";

	public static int Main(string[] args) {
		GameScene scene = new GameScene();
		try {
			scene.Start(args.Length > 0 ? args[0] : "");
		} catch (ArgumentException) {
			Console.WriteLine("usage: QuizGame CATEGORY, one of: " + string.Join(", ", scene.gameDataManager.questions.Select(question => question.category).Distinct()));
			return 1;
		}
		Console.WriteLine(Help);
		Console.Write(scene.Screen());

		string line;
		while (SceneManager.loadedScenes.Count == 0 && (line = Console.ReadLine()) != null) {
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			List<GameObject> clickable = scene.Clickable();
			int number;
			int place;
			try {
				if (words.Length == 0) {
					continue;
				} else if (words[0] == "quit") {
					break;
				} else if (words[0] == "escape" || words[0] == "esc") {
					scene.PressEscape();
				} else if (words.Length == 3 && words[0] == "drag" && int.TryParse(words[1], out number) && int.TryParse(words[2], out place)
						&& number >= 1 && number <= clickable.Count && place >= 1 && place <= 4) {
					scene.Drag(clickable[number - 1], scene.arrangeEvents.AnswerPlaces[place - 1]);
				} else if (words.Length == 1 && int.TryParse(words[0], out number) && number >= 1 && number <= clickable.Count) {
					scene.Click(clickable[number - 1]);
				} else {
					Console.WriteLine(Help);
					continue;
				}
			} catch (InvalidOperationException e) {
				Console.WriteLine(e.Message);
				continue;
			}
			Console.WriteLine("> " + line.Trim());
			Console.Write(scene.Screen());
		}
		PlayerLoop.Quit();
		return 0;
	}
}
