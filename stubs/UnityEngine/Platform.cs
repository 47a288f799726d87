// Stand-in for Unity (the engine is not rebuilt): Input, Application and SceneManager. Keys are fed
// in by the start; opened addresses and loaded scenes are kept so that the start can report them.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public enum KeyCode {
		Escape = 27
	}

	public static class Input {
		private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key) {
			return keysDown.Contains(key);
		}

		/// <summary>
		/// The key is down for the next frame only.
		/// </summary>
		public static void PressKey(KeyCode key) {
			keysDown.Add(key);
		}

		internal static void EndFrame() {
			keysDown.Clear();
		}
	}

	public static class Application {
		public static string streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "data");

		/// <summary>
		/// The folder of the user data: PERSISTENT_DATA_PATH, else ~/.config/quiz-game.
		/// </summary>
		public static string persistentDataPath = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
			?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "quiz-game");

		public static readonly List<string> openedURLs = new List<string>();

		public static void OpenURL(string url) {
			openedURLs.Add(url);
		}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static readonly List<string> loadedScenes = new List<string>();

		public static void LoadScene(string sceneName) {
			loadedScenes.Add(sceneName);
		}
	}
}
