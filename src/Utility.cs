using System.Collections.Generic;

public class Utility {
	private static System.Random random = new System.Random();

	/// <summary>
	/// Shuffles a list or an array in place; every order is equally likely.
	/// </summary>
	public static void ShuffleList<T>(IList<T> list) {
		for (int i = list.Count - 1; i > 0; i--) {
			int j = random.Next(i + 1);
			T value = list[i];
			list[i] = list[j];
			list[j] = value;
		}
	}
}
