using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The game's data: the category tree and the questions read from the data folder, the properties
/// that the menu hands to the game scene, and the user data kept across runs.
/// </summary>
public class GameDataManager : MonoBehaviour {
	public Category[] categories;
	public List<Question> questions = new List<Question>();

	public Dictionary<string, List<string>> categoryQuestionsAsked = new Dictionary<string, List<string>>();
	public Dictionary<string, int> categoryPoints = new Dictionary<string, int>();
	public int credits;
	public int showRatePopupCounter;

	private Dictionary<string, object> properties = new Dictionary<string, object>();

	// One file for each kind of question, in the shape of its question list
	private static readonly Dictionary<string, System.Type> questionFiles = new Dictionary<string, System.Type> {
		{ "text_abcd.json", typeof(TextABCDQuestionList) },
		{ "image_text_abcd.json", typeof(ImageTextABCDQuestionList) },
		{ "text_tf.json", typeof(TextTrueFalseQuestionList) },
		{ "image_tf.json", typeof(ImageTrueFalseQuestionList) },
		{ "text_pick_earliest.json", typeof(PickEarliestQuestionList) },
		{ "text_arrange_events.json", typeof(ArrangeEventsQuestionList) },
		{ "image_guess.json", typeof(ImageGuessQuestionList) }
	};

	void Awake() {
		LoadGameData();
		LoadUserData();
	}

	void OnApplicationQuit() {
		SaveUserData();
	}

	public object getProperty(string name) {
		return properties[name];
	}

	public void setProperty(string name, object value) {
		properties[name] = value;
	}

	private void LoadGameData() {
		categories = JsonConvert.DeserializeObject<Category[]>(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "categories.json")));
		foreach (KeyValuePair<string, System.Type> questionFile in questionFiles) {
			object questionList = JsonConvert.DeserializeObject(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, questionFile.Key)), questionFile.Value);
			foreach (object typedQuestion in (System.Array) questionFile.Value.GetField("questions").GetValue(questionList)) {
				questions.Add(ToQuestion(typedQuestion));
			}
		}
	}

	/*
	 * a typed question becomes a Question: the fields that Question has are copied, the others go
	 * into properties, and the typed answer's own fields into answer.properties
	 */
	private static Question ToQuestion(object typedQuestion) {
		Question question = new Question();
		question.properties = new Dictionary<string, object>();
		question.answer = new Answer();
		question.answer.properties = new Dictionary<string, object>();
		foreach (FieldInfo field in typedQuestion.GetType().GetFields()) {
			object value = field.GetValue(typedQuestion);
			FieldInfo questionField = typeof(Question).GetField(field.Name);
			if (field.Name.Equals("answer")) {
				foreach (FieldInfo answerField in value.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
					question.answer.properties[answerField.Name] = answerField.GetValue(value);
				}
			} else if (questionField != null) {
				questionField.SetValue(question, value);
			} else {
				question.properties[field.Name] = value;
			}
		}
		return question;
	}

	/// <summary>
	/// The category whose categories hold the given one; null for a top category.
	/// </summary>
	public Category GetParentCategory(Category category) {
		return FindParentCategory(null, categories, category);
	}

	private static Category FindParentCategory(Category parent, Category[] children, Category category) {
		foreach (Category child in children ?? new Category[0]) {
			if (child.id.Equals(category.id)) {
				return parent;
			}
			Category found = FindParentCategory(child, child.categories, category);
			if (found != null) {
				return found;
			}
		}
		return null;
	}

	/// <summary>
	/// All points the player has collected, over every category.
	/// </summary>
	public int GetProgressOverall() {
		int progress = 0;
		foreach (int points in categoryPoints.Values) {
			progress += points;
		}
		return progress;
	}

	private static string UserDataPath() {
		return Path.Combine(Application.persistentDataPath, "userdata.json");
	}

	/// <summary>
	/// A new player starts with no credits, no points and the rate popup due.
	/// </summary>
	private void LoadUserData() {
		if (File.Exists(UserDataPath())) {
			JsonConvert.PopulateObject(File.ReadAllText(UserDataPath()), this);
		}
	}

	public void SaveUserData() {
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(UserDataPath(), JsonConvert.SerializeObject(new { credits, showRatePopupCounter, categoryPoints, categoryQuestionsAsked }, Formatting.Indented));
	}

	/// <summary>
	/// Reads a question's image, named relative to the data folder, into a texture.
	/// </summary>
	public static Texture2D LoadJPG(string filePath) {
		Texture2D texture = new Texture2D(2, 2);
		texture.LoadImage(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, filePath)));
		return texture;
	}
}
