// The engine's part of the game scene, which Unity would load from the scene file: every object
// that the scripts' public fields name is built here in code, and each button is wired to the
// handler that the scene wires it to. It also reads the screen: what is shown and what can be
// clicked. The start and the tests both build the scene through this class.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each object of the game scene in code and drives it like a player. Top-level objects are
/// kept in creation order, and that order is the drawing order used by Shown, Clickable and Screen.
/// Click, Drag and PressEscape each run the player loop until it is idle before they return; Click
/// can skip this when settle is false. Screen then prints the visible tree and whatever is new
/// since the last call.
/// </summary>
public class GameScene {
	public GameController gameController;
	public GameDataManager gameDataManager;
	public GameplayMixedRoundController gameplay;
	public AdManager adManager;
	public BackgroundController background;
	public TextABCDController textABCD;
	public ImageABCDController imageABCD;
	public TextTrueFalseController textTrueFalse;
	public ImageTrueFalseController imageTrueFalse;
	public PickEarliestController pickEarliest;
	public ArrangeEventsController arrangeEvents;
	public ImageGuessController imageGuess;
	public AnswerKeyboardController keyboard;
	public MixedRoundAnswerResultController answerResult;
	public MixedRoundScorePanelController scorePanel;
	public GameObject newUnlockedPanel;
	public RatePopupController ratePopup;
	public GameObject shop;

	/// <summary>
	/// Objects created with no parent, in creation order; Shown walks them from the first to the
	/// last. Pool takes prefabs back out so that they are never listed.
	/// </summary>
	private readonly List<GameObject> roots = new List<GameObject>();
	// full-screen objects that take every click aimed at what lies under them
	private readonly List<GameObject> modals = new List<GameObject>();
	// panels whose name is shown as a title, and containers whose buttons stand on one line
	private readonly List<GameObject> titled = new List<GameObject>();
	/// <summary>
	/// A row's children are printed together on the row's line and never on lines of their own.
	/// </summary>
	private readonly List<GameObject> rows = new List<GameObject>();
	private readonly List<AudioSource> audioSources = new List<AudioSource>();
	/// <summary>
	/// For each audio source, how many of its played clips Screen has already printed, so that each
	/// clip is printed once.
	/// </summary>
	private readonly Dictionary<AudioSource, int> soundsReported = new Dictionary<AudioSource, int>();
	/// <summary>
	/// Counted when the scene is built, so URLs opened and scenes loaded before that are never
	/// printed.
	/// </summary>
	private int urlsReported = Application.openedURLs.Count;
	private int scenesReported = SceneManager.loadedScenes.Count;
	/// <summary>
	/// The interstitial count that Screen last printed; any count above it is printed again in
	/// full.
	/// </summary>
	private int adsReported;

	/// <summary>
	/// Roots are created bottom to top: background and stages first, then the overlays and popups,
	/// with the shop last. Since Clickable blocks everything before the last shown modal, this
	/// order decides which layer covers which.
	/// </summary>
	public GameScene() {
		PlayerLoop.Reset();

		GameObject backgroundNode = Node(null, "Background");
		background = backgroundNode.AddComponent<BackgroundController>();
		background.BackgroundImage = Animated(backgroundNode, "BackgroundImage", null);
		background.BackgroundStatueImage = Animated(backgroundNode, "BackgroundStatueImage", null);

		gameDataManager = Node(null, "GameData").AddComponent<GameDataManager>();
		SoundManager soundManager = Node(null, "SoundManager").AddComponent<SoundManager>();
		audioSources.Add(soundManager.gameObject.AddComponent<AudioSource>());
		soundManager.MenuClickSound = new AudioClip("menu-click");
		soundManager.MenuClick2Sound = new AudioClip("menu-click-2");
		adManager = Node(null, "AdManager").AddComponent<AdManager>();

		GameObject gameNode = Node(null, "GameController");
		gameController = gameNode.AddComponent<GameController>();
		audioSources.Add(gameNode.AddComponent<AudioSource>());
		gameController.ShowQuestionSound = new AudioClip("show-question");
		gameController.CorrectSound = new AudioClip("correct");
		gameController.WrongSound = new AudioClip("wrong");
		gameController.WinSound = new AudioClip("win");
		gameController.backgroundController = background;
		gameController.CategoryNameContainer = Node(null, "CategoryNameContainer");
		gameController.CategoryNameText = Label(gameController.CategoryNameContainer, "CategoryNameText", "");

		// Both multiple-choice stages get the same layout from ABCDStage; the image one only adds
		// an image panel on top of it.
		textABCD = ABCDStage<TextABCDController>("Text multiple choice");
		gameController.TextABCD = textABCD.gameObject;
		imageABCD = ABCDStage<ImageABCDController>("Image multiple choice");
		// The out parameter writes the new Image straight into the controller's field.
		imageABCD.ImageQuestionPanel = ImagePanel(imageABCD.gameObject, out imageABCD.QuestionImage);
		gameController.ImageABCD = imageABCD.gameObject;

		GameObject stage = Stage("Text true or false");
		textTrueFalse = stage.AddComponent<TextTrueFalseController>();
		textTrueFalse.CategoryImage = Node(stage, "CategoryImage").AddComponent<Image>();
		textTrueFalse.QuestionScrollView = Animated(stage, "QuestionScrollView", null);
		textTrueFalse.QuestionText = Label(textTrueFalse.QuestionScrollView, "QuestionText", "");
		textTrueFalse.TrueButton = TrueFalseButtonNode(stage, "True", textTrueFalse);
		textTrueFalse.FalseButton = TrueFalseButtonNode(stage, "False", textTrueFalse);
		gameController.TextTrueFalse = stage;

		stage = Stage("Image true or false");
		imageTrueFalse = stage.AddComponent<ImageTrueFalseController>();
		imageTrueFalse.ImageQuestionPanel = ImagePanel(stage, out imageTrueFalse.QuestionImage);
		imageTrueFalse.QuestionScrollView = Animated(stage, "QuestionScrollView", null);
		imageTrueFalse.QuestionText = Label(imageTrueFalse.QuestionScrollView, "QuestionText", "");
		imageTrueFalse.TrueButton = TrueFalseButtonNode(stage, "True", imageTrueFalse);
		imageTrueFalse.FalseButton = TrueFalseButtonNode(stage, "False", imageTrueFalse);
		gameController.ImageTrueFalse = stage;

		stage = Stage("Pick the earlier event");
		pickEarliest = stage.AddComponent<PickEarliestController>();
		pickEarliest.CategoryImage = Node(stage, "CategoryImage").AddComponent<Image>();
		pickEarliest.QuestionCircle = Animated(stage, "QuestionCircle", null);
		// This label's text never changes, so the controller is not given a reference to it.
		Label(pickEarliest.QuestionCircle, "Label", "Which came first?");
		// The label is empty here, so the controller fills in the event text. Button1Text is the
		// same Text component that ButtonNode added to the button.
		pickEarliest.Button1 = TrueFalseButtonNode(stage, "", pickEarliest);
		pickEarliest.Button1Text = pickEarliest.Button1.GetComponent<Text>();
		pickEarliest.Button2 = TrueFalseButtonNode(stage, "", pickEarliest);
		pickEarliest.Button2Text = pickEarliest.Button2.GetComponent<Text>();
		gameController.PickEarliest = stage;

		stage = Stage("Arrange the events");
		arrangeEvents = stage.AddComponent<ArrangeEventsController>();
		arrangeEvents.CategoryImage = Node(stage, "CategoryImage").AddComponent<Image>();
		arrangeEvents.QuestionCircle = Animated(stage, "QuestionCircle", null);
		Label(arrangeEvents.QuestionCircle, "Label", "Drag the events into order, earliest first");
		arrangeEvents.AnswerPlaces = new GameObject[4];
		arrangeEvents.AnswerButtons = new GameObject[4];
		// Places sit in a column at x = 200, with y = 150 - 100 * i: for i = 0..3 that is 150, 50,
		// -50, -150. Drag drops an event at its place's anchored position.
		for (int i = 0; i < 4; i++) {
			arrangeEvents.AnswerPlaces[i] = Animated(stage, "Place " + (i + 1), null);
			arrangeEvents.AnswerPlaces[i].AddComponent<ArrangeEventsAnswerPlace>();
			arrangeEvents.AnswerPlaces[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(200, 150 - 100 * i);
		}
		// Events start in a matching column at x = -200, so each starts beside its place. They
		// start "not-visible", so Shown skips them until their animator is in another state.
		for (int i = 0; i < 4; i++) {
			arrangeEvents.AnswerButtons[i] = Animated(stage, "Event " + (i + 1), "not-visible");
			ArrangeEventsAnswerButton answerButton = arrangeEvents.AnswerButtons[i].AddComponent<ArrangeEventsAnswerButton>();
			answerButton.AnswerText = arrangeEvents.AnswerButtons[i].AddComponent<Text>();
			answerButton.arrangeEventsController = arrangeEvents;
			arrangeEvents.AnswerButtons[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(-200, 150 - 100 * i);
		}
		gameController.ArrangeEvents = stage;

		BuildImageGuess();

		GameObject gameplayNode = Node(null, "GameplayMixedRound");
		gameplay = gameplayNode.AddComponent<GameplayMixedRoundController>();
		gameplay.gameController = gameController;
		gameController.gameplayMixedRoundController = gameplay;
		// Its node is created after the stages, so when it is shown it blocks every stage button.
		// The round panels built after it stay clickable.
		gameplay.UntouchableOverlay = Modal(Node(null, "UntouchableOverlay"), false);
		// Must come after gameplay is assigned, since the panels' buttons are bound to its
		// methods.
		BuildRoundPanels();

		// The overlay is created before the popup, so the popup is drawn above it and stays
		// clickable while the overlay blocks what lies under both.
		GameObject rateOverlay = Modal(Node(null, "RateOverlay"), false);
		GameObject rateNode = Title(Animated(null, "Rate the game", "not-visible"));
		ratePopup = rateNode.AddComponent<RatePopupController>();
		ratePopup.UntouchableOverlay = rateOverlay;
		ratePopup.QuestionText = Label(rateNode, "QuestionText", "Do you like the game?");
		ratePopup.LikeButtonsPanel = Row(rateNode, "LikeButtons");
		ButtonNode(ratePopup.LikeButtonsPanel, "Yes", null, ratePopup.OnClickLikeYes);
		ButtonNode(ratePopup.LikeButtonsPanel, "No", null, ratePopup.OnClickLikeNo);
		ratePopup.RateButtonsPanel = Row(rateNode, "RateButtons");
		ButtonNode(ratePopup.RateButtonsPanel, "Rate now", null, ratePopup.OnClickRateYes);
		ButtonNode(ratePopup.RateButtonsPanel, "Later", null, ratePopup.OnClickRateLater);
		ButtonNode(ratePopup.RateButtonsPanel, "Never", null, ratePopup.OnClickRateNever);
		ratePopup.SorryButtonsPanel = Row(rateNode, "SorryButtons");
		ButtonNode(ratePopup.SorryButtonsPanel, "OK", null, ratePopup.OnClickClose);
		ButtonNode(rateNode, "X", null, ratePopup.OnClickClose);
		gameplay.RatePopupController = ratePopup;

		// billing is not part of this program: the shop sells nothing
		shop = Modal(Title(Node(null, "Shop")), false);
		Label(shop, "Text", "Credits are bought here; the store is not part of this program.");
		// The lambda reads the field when clicked, after the field has been assigned.
		ButtonNode(shop, "Close", null, () => shop.SetActive(false));
		gameController.Shop = shop;
	}

	/// <summary>
	/// T must derive from TextABCDController, which lets the image stage reuse this layout. The
	/// constraint requires a parameterless constructor.
	/// </summary>
	private T ABCDStage<T>(string title) where T : TextABCDController, new() {
		GameObject stage = Stage(title);
		T controller = stage.AddComponent<T>();
		controller.QuestionScrollView = Animated(stage, "QuestionScrollView", null);
		controller.QuestionText = Label(controller.QuestionScrollView, "QuestionText", "");
		controller.answerButtonParent = Node(stage, "Answers").transform;

		// With no parent the prefab is first added to roots; Pool then removes it and parents it
		// under the pool's node.
		GameObject answerPrefab = ButtonNode(null, "", "not-visible");
		TextAnswerButton textAnswerButton = answerPrefab.AddComponent<TextAnswerButton>();
		textAnswerButton.answerText = answerPrefab.GetComponent<Text>();
		answerPrefab.GetComponent<Button>().onClick.AddListener(textAnswerButton.HandleClick);
		controller.answerButtonObjectPool = Pool(stage, answerPrefab);

		ABCDHintPanelController hintPanel = Node(stage, "HintPanel").AddComponent<ABCDHintPanelController>();
		hintPanel.ABCDController = controller;
		// The same button object is kept both by the stage controller and by the hint panel.
		controller.HintButton = hintPanel.HintButton = ButtonNode(hintPanel.gameObject, "Hint (10 credits)", "not-visible", hintPanel.OnClickHint);
		hintPanel.ConfirmPopup = Title(Animated(hintPanel.gameObject, "Not enough credits", "not-visible"));
		hintPanel.CreditsText = Label(hintPanel.ConfirmPopup, "CreditsText", "");
		// Listeners run in the order given, so the panel's handler runs first and then the shop
		// opens.
		ButtonNode(hintPanel.ConfirmPopup, "Get more credits", null, hintPanel.OnClickGetMoreCredits, OpenShop);
		ButtonNode(hintPanel.ConfirmPopup, "Close", null, hintPanel.OnClickClose);
		return controller;
	}

	private void BuildImageGuess() {
		GameObject stage = Stage("Guess from the picture");
		imageGuess = stage.AddComponent<ImageGuessController>();
		imageGuess.ImageQuestionPanel = ImagePanel(stage, out imageGuess.QuestionImage);
		imageGuess.QuestionText = Label(stage, "QuestionText", "");
		GameObject keyboardNode = Node(stage, "Keyboard");
		keyboard = imageGuess.AnswerKeyboard = keyboardNode.AddComponent<AnswerKeyboardController>();
		// Slots and letters are rows, so each prints as one line of buttons on the screen.
		keyboard.answerButtonParent = Row(keyboardNode, "Slots").transform;
		keyboard.availableButtonParent = Row(keyboardNode, "Letters").transform;

		// Slots start visible and letters start "not-visible"; both prefabs become inactive inside
		// their pools.
		GameObject slotPrefab = ButtonNode(null, "", null);
		KeyboardAnswerButton slot = slotPrefab.AddComponent<KeyboardAnswerButton>();
		slot.buttonText = slotPrefab.GetComponent<Text>();
		slotPrefab.GetComponent<Button>().onClick.AddListener(slot.HandleClick);
		keyboard.answerButtonObjectPool = Pool(keyboardNode, slotPrefab);
		GameObject letterPrefab = ButtonNode(null, "", "not-visible");
		KeyboardAvailableButton letter = letterPrefab.AddComponent<KeyboardAvailableButton>();
		letter.buttonText = letterPrefab.GetComponent<Text>();
		letterPrefab.GetComponent<Button>().onClick.AddListener(letter.HandleClick);
		keyboard.availableButtonObjectPool = Pool(keyboardNode, letterPrefab);

		GameObject tools = Row(keyboardNode, "Tools");
		ButtonNode(tools, "Clear", null, keyboard.ResetKeyboard);
		ButtonNode(tools, "Hint", null, keyboard.OnClickHint);
		ButtonNode(tools, "Give up", null, keyboard.OnClickGiveUp);
		keyboard.GiveUpPopup = Title(Animated(keyboardNode, "Do you really want to give up?", "not-visible"));
		ButtonNode(keyboard.GiveUpPopup, "Yes, give up", null, keyboard.OnClickGiveUpConfirm);
		ButtonNode(keyboard.GiveUpPopup, "No", null, keyboard.OnClickGiveUpCancel);
		keyboard.HintPopup = Title(Animated(keyboardNode, "Hints", "not-visible"));
		keyboard.HintPopupCreditsText = Label(keyboard.HintPopup, "CreditsText", "");
		ButtonNode(keyboard.HintPopup, "Remove useless letters (10 credits)", null, keyboard.OnClickHintRemoveUseless);
		ButtonNode(keyboard.HintPopup, "Fill in letters (15 credits)", null, keyboard.OnClickHintFillIn);
		ButtonNode(keyboard.HintPopup, "Get more credits", null, keyboard.OnClickHintGetMoreCredits, OpenShop);
		ButtonNode(keyboard.HintPopup, "Cancel", null, keyboard.OnClickHintCancel);
		gameController.ImageGuess = stage;
	}

	private void BuildRoundPanels() {
		// The result panel is titled, animated and modal at once; it starts inactive until the
		// round activates it.
		GameObject resultNode = Modal(Title(Animated(null, "Answer result", null)), false);
		answerResult = resultNode.AddComponent<MixedRoundAnswerResultController>();
		answerResult.ResultText = Label(resultNode, "ResultText", "");
		answerResult.PointsText = Label(resultNode, "PointsText", "");
		answerResult.QuestionNumberText = Label(resultNode, "QuestionNumberText", "");
		// Next and Try again call the round controller directly, not a handler on the panel.
		answerResult.NextButton = ButtonNode(resultNode, "Next", null, gameplay.SetupNextQuestion);
		answerResult.TryAgainButton = ButtonNode(resultNode, "Try again", null, gameplay.RepeatQuestion);
		gameplay.AnswerResult = resultNode;

		GameObject scoreNode = Modal(Title(Node(null, "Round over")), false);
		scorePanel = scoreNode.AddComponent<MixedRoundScorePanelController>();
		scorePanel.gameController = gameController;
		scorePanel.gameplayMixedRoundController = gameplay;
		scorePanel.RoundPointsText = Label(scoreNode, "RoundPointsText", "");
		scorePanel.CategoryPointsText = Label(scoreNode, "CategoryPointsText", "");
		scorePanel.NextCategoryText = Label(scoreNode, "NextCategoryText", "");
		ButtonNode(scoreNode, "Back to the menu", null, gameController.GoToMenu);
		gameplay.ScorePanel = scoreNode;

		newUnlockedPanel = Modal(Title(Node(null, "New category unlocked")), false);
		MixedRoundNewUnlockedPanelController newUnlocked = newUnlockedPanel.AddComponent<MixedRoundNewUnlockedPanelController>();
		newUnlocked.CategoryNameText = Label(newUnlockedPanel, "CategoryNameText", "");
		// Closing only deactivates the panel; no controller method runs.
		ButtonNode(newUnlockedPanel, "Close", null, () => newUnlockedPanel.SetActive(false));
		gameplay.NewUnlockedPanel = newUnlockedPanel;
	}

	private void OpenShop() {
		shop.SetActive(true);
	}

	/// <summary>
	/// With a parent, SetParent keeps the local values; without one, the node becomes a root in
	/// creation order.
	/// </summary>
	private GameObject Node(GameObject parent, string name) {
		GameObject node = new GameObject(name);
		if (parent != null) {
			node.transform.SetParent(parent.transform, false);
		} else {
			roots.Add(node);
		}
		return node;
	}

	/// <summary>
	/// A stage is a titled root that starts inactive, so Shown skips its whole subtree until it is
	/// made active.
	/// </summary>
	private GameObject Stage(string title) {
		GameObject stage = Title(Node(null, title));
		stage.SetActive(false);
		return stage;
	}

	/// <summary>
	/// With a null state nothing is played, and Screen adds no state tag while currentState is
	/// still null.
	/// </summary>
	private GameObject Animated(GameObject parent, string name, string state) {
		GameObject node = Node(parent, name);
		Animator animator = node.AddComponent<Animator>();
		if (state != null) {
			animator.Play(state);
		}
		return node;
	}

	private Text Label(GameObject parent, string name, string text) {
		Text label = Node(parent, name).AddComponent<Text>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// The label is used both as the object's name and as its shown text. Handlers are added in the
	/// order given; passing none leaves the button with no listener.
	/// </summary>
	private GameObject ButtonNode(GameObject parent, string label, string state, params Action[] onClick) {
		GameObject node = Animated(parent, label, state);
		node.AddComponent<Image>();
		node.AddComponent<Text>().text = label;
		Button button = node.AddComponent<Button>();
		foreach (Action call in onClick) {
			button.onClick.AddListener(call);
		}
		return node;
	}

	/// <summary>
	/// Buttons start "not-visible". HandleClick is their only listener, so clicks reach the
	/// true/false controller.
	/// </summary>
	private GameObject TrueFalseButtonNode(GameObject parent, string label, TrueFalseController controller) {
		GameObject node = ButtonNode(parent, label, "not-visible");
		TrueFalseButton trueFalseButton = node.AddComponent<TrueFalseButton>();
		trueFalseButton.trueFalseController = controller;
		node.GetComponent<Button>().onClick.AddListener(trueFalseButton.HandleClick);
		return node;
	}

	private GameObject ImagePanel(GameObject parent, out Image questionImage) {
		GameObject panel = Animated(parent, "ImageQuestionPanel", null);
		questionImage = Node(panel, "QuestionImage").AddComponent<Image>();
		return panel;
	}

	/// <summary>
	/// The prefab becomes inactive under a "Pool" node, so Shown never lists it. Removing it from
	/// roots does nothing if it already had a parent.
	/// </summary>
	private SimpleObjectPool Pool(GameObject parent, GameObject prefab) {
		GameObject poolNode = Node(parent, "Pool");
		roots.Remove(prefab);
		prefab.transform.SetParent(poolNode.transform, false);
		prefab.SetActive(false);
		SimpleObjectPool pool = poolNode.AddComponent<SimpleObjectPool>();
		pool.prefab = prefab;
		return pool;
	}

	private GameObject Modal(GameObject node, bool active) {
		modals.Add(node);
		node.SetActive(active);
		return node;
	}

	private GameObject Title(GameObject node) {
		titled.Add(node);
		return node;
	}

	private GameObject Row(GameObject parent, string name) {
		GameObject row = Node(parent, name);
		rows.Add(row);
		return row;
	}

	/// <summary>
	/// Sets the game mode and category as the menu does, then runs the scene until the first
	/// question is shown.
	/// </summary>
	public void Start(string categoryId) {
		// Searches the whole category tree, not just the top level. An unknown id, such as the
		// empty one Program passes when no argument is given, throws the ArgumentException that
		// Program catches.
		Category category = FindCategory(gameDataManager.categories, categoryId);
		if (category == null) {
			throw new ArgumentException("no category '" + categoryId + "'");
		}
		// Both properties are set before the loop runs, so the scripts find them when they start.
		gameDataManager.setProperty("game_mode", GameController.GameMode.MIXED_ROUND);
		gameDataManager.setProperty("game_category", category);
		PlayerLoop.RunUntilIdle();
	}

	/// <summary>
	/// Depth-first and in order: a category is checked before its subcategories, and the whole
	/// subtree of a category is searched before its next sibling. The first match wins, and a null
	/// array counts as empty.
	/// </summary>
	public static Category FindCategory(Category[] categories, string id) {
		foreach (Category category in categories ?? new Category[0]) {
			Category found = category.id == id ? category : FindCategory(category.categories, id);
			if (found != null) {
				return found;
			}
		}
		return null;
	}

	/// <summary>
	/// What is on the screen, in drawing order: shown objects are active and not shrunk away by
	/// their animator.
	/// </summary>
	private List<GameObject> Shown() {
		List<GameObject> shown = new List<GameObject>();
		foreach (GameObject root in roots) {
			Collect(root, shown);
		}
		return shown;
	}

	/// <summary>
	/// A node that is inactive, or whose animator is in "not-visible" or "shrink", hides its whole
	/// subtree. Otherwise the parent is listed before its children, which keeps drawing order.
	/// </summary>
	private static void Collect(GameObject node, List<GameObject> shown) {
		Animator animator = node.GetComponent<Animator>();
		if (!node.activeSelf || (animator != null && (animator.currentState == "not-visible" || animator.currentState == "shrink"))) {
			return;
		}
		shown.Add(node);
		for (int i = 0; i < node.transform.childCount; i++) {
			Collect(node.transform.GetChild(i).gameObject, shown);
		}
	}

	/// <summary>
	/// The buttons and events that a click or drag reaches: shown, interactable, and above the
	/// last full-screen object that is shown.
	/// </summary>
	public List<GameObject> Clickable() {
		return Clickable(Shown());
	}

	/// <summary>
	/// FindLastIndex gives -1 when no modal is shown, so nothing is skipped. Example: shown =
	/// [stage, A, overlay, popup, B] with overlay modal gives top = 2, which keeps [popup, B], and
	/// only B if it alone is a button. The modal itself is always skipped. Events count as
	/// clickable without a Button.
	/// </summary>
	private List<GameObject> Clickable(List<GameObject> shown) {
		int top = shown.FindLastIndex(node => modals.Contains(node));
		return shown.Skip(top + 1).Where(node => (node.GetComponent<Button>() != null && node.GetComponent<Button>().interactable)
			|| node.GetComponent<ArrangeEventsAnswerButton>() != null).ToList();
	}

	/// <summary>
	/// The node must be clickable at this moment. Otherwise nothing is invoked. With settle false,
	/// the caller sees the state before the loop runs.
	/// </summary>
	public void Click(GameObject node, bool settle = true) {
		if (!Clickable().Contains(node)) {
			throw new InvalidOperationException("'" + node.name + "' can't be clicked now");
		}
		node.GetComponent<Button>().onClick.Invoke();
		if (settle) {
			PlayerLoop.RunUntilIdle();
		}
	}

	/// <summary>
	/// Clicks the button that shows this text.
	/// </summary>
	public void Click(string text, bool settle = true) {
		// The first clickable whose text matches exactly wins. The error message calls Screen,
		// which also marks sounds, URLs, scenes and ads as already reported.
		GameObject node = Clickable().FirstOrDefault(button => button.GetComponent<Text>().text == text);
		if (node == null) {
			throw new InvalidOperationException("no button '" + text + "' to click\n" + Screen());
		}
		Click(node, settle);
	}

	/// <summary>
	/// Drags an event of the arrange-events stage onto one of its places and lets go.
	/// </summary>
	public void Drag(GameObject answerButton, GameObject answerPlace) {
		if (!Clickable().Contains(answerButton) || answerButton.GetComponent<ArrangeEventsAnswerButton>() == null) {
			throw new InvalidOperationException("'" + answerButton.name + "' can't be dragged now");
		}
		// Only the position is filled in. OnDrag moves the event onto the place, and OnEndDrag
		// lets the controller find the place it lies on.
		PointerEventData eventData = new PointerEventData();
		eventData.position = answerPlace.GetComponent<RectTransform>().anchoredPosition;
		answerButton.GetComponent<ArrangeEventsAnswerButton>().OnDrag(eventData);
		answerButton.GetComponent<ArrangeEventsAnswerButton>().OnEndDrag(eventData);
		PlayerLoop.RunUntilIdle();
	}

	/// <summary>
	/// The key press is only handled by the loop that runs next.
	/// </summary>
	public void PressEscape() {
		Input.PressKey(KeyCode.Escape);
		PlayerLoop.RunUntilIdle();
	}

	/// <summary>
	/// The screen as text: a line for each shown object with something to show, buttons numbered
	/// as Clickable() orders them, then what was heard, opened or loaded since the last screen.
	/// </summary>
	public string Screen() {
		List<GameObject> shown = Shown();
		// Clickable is computed from the same shown list, so button numbers match the ones that
		// Clickable() returns.
		List<GameObject> clickable = Clickable(shown);
		StringBuilder screen = new StringBuilder();
		foreach (GameObject node in shown) {
			// The title line comes before the node's own line, so a titled button prints both.
			if (titled.Contains(node)) {
				screen.AppendLine("== " + node.name + " ==");
			}
			Transform parent = node.transform.parent;
			// A row prints its shown direct children, in drawing order and joined by spaces.
			// Nothing is printed when none of them is shown.
			if (rows.Contains(node)) {
				string row = string.Join(" ", shown.Where(child => child.transform.parent == node.transform).Select(child => Token(child, clickable)));
				if (row != "") {
					screen.AppendLine("  " + row);
				}
			} else if (parent == null || !rows.Contains(parent.gameObject)) {
				string line = Token(node, clickable);
				Animator animator = node.GetComponent<Animator>();
				// Example: an image panel with no text, in state "enlarge-vertical", prints
				// "ImageQuestionPanel <enlarge-vertical>". A titled node with an empty token
				// prints only its title line.
				if (animator != null && animator.currentState != null && (line != "" || !titled.Contains(node))) {
					line = (line == "" ? node.name : line) + " <" + animator.currentState + ">";
				}
				if (line != "") {
					screen.AppendLine("  " + line);
				}
			}
		}

		foreach (AudioSource source in audioSources) {
			// A source never reported before starts at 0, so all of its clips are printed.
			int reported = soundsReported.GetValueOrDefault(source);
			Report(screen, "sounds of " + source.gameObject.name, source.playedClips.Select(clip => clip.name).ToList(), ref reported);
			soundsReported[source] = reported;
		}
		Report(screen, "opened", Application.openedURLs, ref urlsReported);
		Report(screen, "scene loaded", SceneManager.loadedScenes, ref scenesReported);
		// Only the new total is printed, not how many ads were added since the last screen.
		if (adManager.interstitialsShown > adsReported) {
			adsReported = adManager.interstitialsShown;
			screen.AppendLine("(interstitial ads shown: " + adsReported + ")");
		}
		return screen.ToString();
	}

	/// <summary>
	/// Checks run in order: place, then button or event, then an image with a sprite, then plain
	/// text. The number is the 1-based position in clickable, or 0 when the node can't be clicked.
	/// Example: the third clickable "Next" gives "[3] Next"; a blocked "Hint" gives "(Hint)". An
	/// empty label shows as "_" when clickable and " " otherwise.
	/// </summary>
	private static string Token(GameObject node, List<GameObject> clickable) {
		Text text = node.GetComponent<Text>();
		Image image = node.GetComponent<Image>();
		ArrangeEventsAnswerPlace place = node.GetComponent<ArrangeEventsAnswerPlace>();
		int number = clickable.IndexOf(node) + 1;
		if (place != null) {
			GameObject filled = place.GetAnswerButtonFilled();
			return node.name + ": " + (filled == null ? "-" : filled.GetComponent<Text>().text);
		}
		if (node.GetComponent<Button>() != null || node.GetComponent<ArrangeEventsAnswerButton>() != null) {
			string label = text.text == "" ? (number > 0 ? "_" : " ") : text.text;
			return number > 0 ? "[" + number + "] " + label : "(" + label + ")";
		}
		if (image != null && image.sprite != null) {
			return "[image " + image.sprite.texture.width + "x" + image.sprite.texture.height + "]";
		}
		return text == null ? "" : text.text;
	}

	/// <summary>
	/// Prints only the items past the reported count. Example: with 5 items and reported 3, it
	/// prints items 4 and 5 and sets reported to 5. Nothing is printed when there is nothing new.
	/// </summary>
	private static void Report(StringBuilder screen, string what, List<string> all, ref int reported) {
		if (all.Count > reported) {
			screen.AppendLine("(" + what + ": " + string.Join(", ", all.Skip(reported)) + ")");
			reported = all.Count;
		}
	}
}
