/*
 * Builds the game's scene in code and then drives it from typed commands. build calls create,
 * which makes every object while each root is still inactive, adds the scripts and fills their
 * public fields. Only then does it activate the roots, so no script wakes up before its fields are
 * set. Objects made without a parent that are not roots stay inactive as templates. command feeds
 * a touch, key or button action to Host, advances it, and returns describe's text, which reads the
 * live scene through Host.findAll. The buttons table is shared: button and the language loop fill
 * it, and command reads it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using I2.Loc;

/// <summary>
/// Does what loading the game's scene does in Unity: makes its objects, wires the scripts' public
/// fields, then activates them, Init first; templates stay inactive. It also runs the example's typed
/// commands and prints the screen as text. The screen spans x -4..4 and y -2.4..2.4.
/// </summary>
public class SceneBuilder
{
	/// <summary>
	/// Player heights at rest: on a circle of radius 0.6, and on a dash ground whose top is at -0.8.
	/// </summary>
	public const float CircleRestY = 0.67f;
	/// <summary>
	/// describe subtracts these from the player's local y, so a player standing still reads as
	/// height 0.00.
	/// </summary>
	public const float DashRestY = -0.73f;
	/// <summary>
	/// Radius of the player's solid collider; hurdle sprites and sensors use triggers sized by the
	/// next two constants.
	/// </summary>
	const float PlayerRadius = 0.08f;
	const float HurdleRadius = 0.06f;
	/// <summary>
	/// Much larger than HurdleRadius, so the sensor's trigger region surrounds the sprite's.
	/// </summary>
	const float SensorRadius = 0.7f;

	public UI ui;
	public MainScene main;
	public GameOverScene gameOver;
	public RankBoard rankBoard;
	public GameRoot mainGame;
	/// <summary>
	/// Keyed by the word typed after "press". command only calls onClick while the object is
	/// activeInHierarchy. A second entry with the same key replaces the first.
	/// </summary>
	public readonly Dictionary<string, (GameObject button, Action onClick)> buttons = new Dictionary<string, (GameObject, Action)>();
	/// <summary>
	/// build activates these in the order they were added, which puts Init first and GameLayout
	/// last.
	/// </summary>
	readonly List<GameObject> roots = new List<GameObject>();
	/// <summary>
	/// Kept so describe can tell whether the splash is still shown.
	/// </summary>
	Init init;

	/// <summary>
	/// Roots are made inactive by make, so nothing runs while create wires fields; each root is
	/// switched on only afterwards.
	/// </summary>
	public static SceneBuilder build()
	{
		SceneBuilder scene = new SceneBuilder();
		scene.create();
		foreach (GameObject root in scene.roots)
			root.SetActive(true);
		return scene;
	}

	/// <summary>
	/// Coin and the two hurdle templates come first because hurdle needs the coin template and game
	/// needs a hurdle template.
	/// </summary>
	void create()
	{
		GameObject initObj = root("Init");
		root("Camera", z: -10).AddComponent<Camera>();
		GameObject music = root("MusicPlayer");
		GameObject uiObj = root("UI", true);
		GameObject layoutObj = root("GameLayout");

		music.AddComponent<MusicPlayer>();
		music.AddComponent<AudioSource>();

		// A null parent makes the coin an inactive template; it is never a root, so build never
		// activates it.
		GameObject coin = make("Coin", null);
		Coin coinScript = coin.AddComponent<Coin>();
		coinScript.text = text<TextMeshPro>("CoinText", coin, "");
		coinScript.diamondSprite = make("Diamond", coin).AddComponent<tk2dBaseSprite>();
		coinScript.addSprite = make("Plus", coin).AddComponent<tk2dBaseSprite>();
		GameObject spike = hurdle("Spike", false, 0.7f, coin);
		GameObject movableSpike = hurdle("MovableSpike", true, 0.26f, coin);

		ui = uiObj.AddComponent<UI>();
		main = scene<MainScene>("Main", uiObj, UI.Scene.Main, true);
		// The game shown on the title screen is a circle game under Main, so it shows and hides
		// with that scene.
		mainGame = game("MainGame", main.gameObject, false, spike);
		main.circleGameObject = mainGame;
		main.disableSound = make("SoundOff", main.gameObject, isUI: true);
		main.disableMusic = make("MusicOff", main.gameObject, isUI: true);
		button("sound", main.gameObject, main.onClickSound);
		button("music", main.gameObject, main.onClickMusic);
		button("rank", main.gameObject, main.onClickRank);
		main.cointObject = make("Coins", main.gameObject, isUI: true);
		main.cointObject.AddComponent<CoinButton>().coinText = text<TextMeshProUGUI>("CoinCount", main.cointObject, "");
		// z -1 puts the tap area nearer the camera (at z -10) than the game backgrounds at z 0.
		GameObject tapArea = make("TapToStart", main.gameObject, 0, 0, -1);
		// Covers the full 8 by 4.8 screen span.
		tapArea.AddComponent<BoxCollider>().size = new Vector3(8, 4.8f, 1);
		TabToStart tap = tapArea.AddComponent<TabToStart>();
		tap.text = text<TextMeshProUGUI>("TapText", tapArea, "TAP TO START");
		// The tap sends the method name in func to layoutObj, with the title screen's game as the
		// argument.
		tap.sendee = layoutObj;
		tap.func = "movedFromUI";
		tap.arg = mainGame;
		foreach (string language in new[] { "English", "Japanese" })
		{
			SetLanguage setLanguage = make(language, main.gameObject, isUI: true).AddComponent<SetLanguage>();
			setLanguage._Language = language;
			// The press key is the lowercased name ("english", "japanese"), while _Language keeps
			// the capitalised one.
			buttons[language.ToLowerInvariant()] = (setLanguage.gameObject, setLanguage.ApplyLanguage);
		}

		GameScene gameScene = scene<GameScene>("Game", uiObj, UI.Scene.Game, false);
		TextMeshProUGUI score = text<TextMeshProUGUI>("Score", gameScene.gameObject, "0");
		// The Score script gets the same text component its object carries; the text starts at
		// "0".
		score.gameObject.AddComponent<Score>().text = score;

		gameOver = scene<GameOverScene>("GameOver", uiObj, UI.Scene.GameOver, false);
		gameOver.scorePanel = make("ScorePanel", gameOver.gameObject, isUI: true);
		gameOver.scoreText = text<TextMeshProUGUI>("ScoreText", gameOver.scorePanel, "");
		gameOver.bestScoreText = text<TextMeshProUGUI>("BestText", gameOver.scorePanel, "");
		gameOver.retryPanel = make("RetryPanel", gameOver.gameObject, isUI: true);
		button("retry", gameOver.retryPanel, gameOver.onClickRetry);

		PopupMessage popup = make("Popup", uiObj, isUI: true).AddComponent<PopupMessage>();
		// The popup, rank board, its row template and the item panel are deactivated here, so they
		// start hidden even after their UI root is switched on.
		popup.gameObject.SetActive(false);
		popup.text = text<TextMeshProUGUI>("PopupText", popup.gameObject, "");
		popup.group = popup.gameObject.AddComponent<CanvasGroup>();
		// The cast succeeds only because make with isUI: true created the object with a
		// RectTransform.
		popup.transform = (RectTransform)popup.gameObject.transform;

		rankBoard = make("RankBoard", uiObj, isUI: true).AddComponent<RankBoard>();
		rankBoard.gameObject.SetActive(false);
		rankBoard.userListParent = make("List", rankBoard.gameObject, isUI: true);
		rankBoard.gridList = make("Grid", rankBoard.userListParent, isUI: true).AddComponent<GridLayoutGroup>();
		rankBoard.gridList.cellSize = new Vector2(600, 80);
		rankBoard.gridList.spacing = new Vector2(0, 10);
		// The row is a template under the board, kept inactive, separate from the Grid that rows
		// go into.
		rankBoard.userTemplete = make("Row", rankBoard.gameObject, isUI: true).AddComponent<RankListItem>();
		rankBoard.userTemplete.gameObject.SetActive(false);
		rankBoard.userTemplete.border = make("Border", rankBoard.userTemplete.gameObject, isUI: true).AddComponent<Image>();
		rankBoard.userTemplete.rankText = text<TextMeshProUGUI>("Rank", rankBoard.userTemplete.gameObject, "");
		rankBoard.userTemplete.nameText = text<TextMeshProUGUI>("Name", rankBoard.userTemplete.gameObject, "");
		rankBoard.userTemplete.scoreText = text<TextMeshProUGUI>("Score", rankBoard.userTemplete.gameObject, "");
		rankBoard.progress = make("Progress", rankBoard.gameObject, isUI: true);
		rankBoard.progress.AddComponent<Progress>();
		rankBoard.error = make("Error", rankBoard.gameObject, isUI: true);
		rankBoard.errorText = text<TextMeshProUGUI>("ErrorText", rankBoard.error, "");
		// The rank-retry button object doubles as the parent of RetryText.
		rankBoard.retryText = text<TextMeshProUGUI>("RetryText", button("rank-retry", rankBoard.error, rankBoard.retry), "");

		ItemParent items = make("Items", uiObj, isUI: true).AddComponent<ItemParent>();
		items.gameObject.SetActive(false);
		items.group = items.gameObject.AddComponent<CanvasGroup>();

		ui.scenes = new BaseScene[] { main, gameScene, gameOver };
		ui.popupMessage = popup;
		ui.rankBoard = rankBoard;
		ui.items = items;

		GameLayout layout = layoutObj.AddComponent<GameLayout>();
		layout.addGameReadyText = text<TextMeshPro>("Countdown", layoutObj, "");
		layout.addGameReadyText.gameObject.SetActive(false);
		// Both layout games are made without a parent, so they stay inactive templates and are
		// never roots.
		layout.portraitGames = new[] { game("CircleGame", null, false, spike) };
		layout.landscapeGames = new[] { game("DashGame", null, true, movableSpike) };
		layout.tweenTime = 0.5f;
		layout.easeType = LeanTweenType.easeOutQuart;

		// Init is wired last but activates first, because its root was the first one created.
		init = initObj.AddComponent<Init>();
		init.sprite = make("Splash", initObj).AddComponent<tk2dBaseSprite>();
		init.dummyList = new[] { gameScene.gameObject, gameOver.gameObject };
		init.cloneList = new[] { spike, movableSpike, coin };
	}

	/// <summary>
	/// A game: the background with its touch area, and the content (platform and player) that the
	/// layout scales. A circle's player turns on a pivot; a dash's player stands on the ground while
	/// the hurdles come.
	/// </summary>
	GameRoot game(string name, GameObject parent, bool dash, GameObject hurdle)
	{
		// With a null parent, as for the layout games, this game is an inactive template.
		GameObject obj = make(name, parent);
		GameRoot game = obj.AddComponent<GameRoot>();
		game.type = dash ? GameLayout.Type.Landscape : GameLayout.Type.Portrait;
		game.background = make("Background", obj);
		game.background.AddComponent<tk2dBaseSprite>();
		// Screen-sized collider, so a tap anywhere on the game reaches PlayerTouchArea.
		game.background.AddComponent<BoxCollider>().size = new Vector3(8, 4.8f, 1);
		PlayerTouchArea area = game.background.AddComponent<PlayerTouchArea>();
		game.parent = make("Content", obj);
		GameObject body;
		if (dash)
		{
			// The ground is 0.4 high and its centre is at y -1 inside Content, so its top is at
			// -0.8, the surface DashRestY refers to.
			DashPlatform platform = make("Platform", game.parent, 0, -1).AddComponent<DashPlatform>();
			platform.platform = make("Ground", platform.gameObject);
			platform.platform.tag = "Platform";
			platform.platform.AddComponent<BoxCollider2D>().size = new Vector2(8, 0.4f);
			platform.distanceHurdle = 1.5f;
			game.platform = platform;
			body = make("Player", game.parent, -2, DashRestY);
		}
		else
		{
			Circle platform = make("Platform", game.parent).AddComponent<Circle>();
			platform.gameObject.tag = "Platform";
			platform.gameObject.AddComponent<CircleCollider2D>().radius = 0.6f;
			// The pivot is a sibling of the platform, not its child. PlayerRotator turns the
			// pivot, and the player, placed at CircleRestY above the pivot, is carried around the
			// circle.
			platform.playerPivot = make("Pivot", game.parent);
			platform.playerPivot.AddComponent<PlayerRotator>().speed = 40;
			game.platform = platform;
			body = make("Player", platform.playerPivot, 0, CircleRestY);
		}
		// Set through the base type, so both platform kinds get their hurdle template the same
		// way.
		game.platform.hurdleTemplete = hurdle;
		body.tag = "Player";
		game.player = body.AddComponent<Player>();
		game.player.jumpAbility = 3;
		game.player.localGravity = 6;
		body.AddComponent<AudioSource>();
		body.AddComponent<CircleCollider2D>().radius = PlayerRadius;
		body.AddComponent<Rigidbody2D>();
		// Links the background's touch area to this game's player, so input reaches the right one
		// of several games.
		area.player = game.player;
		return game;
	}

	/// <summary>
	/// A hurdle template: child 0 is the sprite that ends the game, the other child the wider sensor
	/// that tells the hurdle when the player comes and when it has passed.
	/// </summary>
	static GameObject hurdle(string name, bool moving, float y, GameObject coin)
	{
		GameObject obj = make(name, null);
		// MovableSpike is a Spike, as the cast below shows, so both kinds share the coinTemplete
		// and sprite fields.
		Spike spike = moving ? obj.AddComponent<MovableSpike>() : obj.AddComponent<Spike>();
		if (moving)
			((MovableSpike)spike).speed = -1.5f;
		spike.coinTemplete = coin;
		obj.AddComponent<AudioSource>();
		GameObject sprite = make("Sprite", obj, 0, y);
		sprite.tag = "Hurdle";
		spike.sprite = sprite.AddComponent<tk2dBaseSprite>();
		trigger(sprite, HurdleRadius);
		// The sensor sits at the same offset as the sprite, so the two triggers are concentric.
		HurdleSensor sensor = make("Sensor", obj, 0, y).AddComponent<HurdleSensor>();
		sensor.sendee = obj;
		// The callbacks are method names sent to the hurdle's root object.
		sensor.onTriggerEnterCallback = "onCollisionHurdle";
		sensor.onTriggerExitCallBack = "onCompleteDodge";
		trigger(sensor.gameObject, SensorRadius);
		return obj;
	}

	static void trigger(GameObject obj, float radius)
	{
		CircleCollider2D collider = obj.AddComponent<CircleCollider2D>();
		collider.radius = radius;
		collider.isTrigger = true;
	}

	/// <summary>
	/// A root object stays inactive until the scene is wired; one without a parent that is not a
	/// root is a template and stays inactive.
	/// </summary>
	GameObject root(string name, bool isUI = false, float z = 0)
	{
		// A null parent leaves the object inactive until build switches it on.
		GameObject obj = make(name, null, 0, 0, z, isUI);
		roots.Add(obj);
		return obj;
	}

	static GameObject make(string name, GameObject parent, float x = 0, float y = 0, float z = 0, bool isUI = false)
	{
		// UI objects get a RectTransform at creation; the others keep a plain Transform.
		GameObject obj = isUI ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
		// A parentless object is deactivated at once. A child stays active itself and follows its
		// ancestors through activeInHierarchy.
		if (parent == null)
			obj.SetActive(false);
		else
			obj.transform.SetParent(parent.transform, false);
		// Set after parenting, so x, y and z are always local to the parent.
		obj.transform.localPosition = new Vector3(x, y, z);
		return obj;
	}

	static T text<T>(string name, GameObject parent, string value) where T : TMP_Text
	{
		// Only screen-space TextMeshProUGUI is built as a UI object; world-space TextMeshPro is
		// not.
		T text = make(name, parent, isUI: typeof(T) == typeof(TextMeshProUGUI)).AddComponent<T>();
		text.text = value;
		return text;
	}

	static T scene<T>(string name, GameObject parent, UI.Scene which, bool shown) where T : BaseScene
	{
		T scene = make(name, parent, isUI: true).AddComponent<T>();
		scene.scene = which;
		// Alpha and active state are both set from shown, so a hidden scene is also transparent;
		// describe's alpha check then skips its texts.
		scene.gameObject.AddComponent<CanvasGroup>().alpha = shown ? 1 : 0;
		scene.gameObject.SetActive(shown);
		return scene;
	}

	GameObject button(string name, GameObject parent, Action onClick)
	{
		GameObject obj = make(name, parent, isUI: true);
		// Registers the object as "press" target under its own name; the same name again
		// overwrites the entry.
		buttons[name] = (obj, onClick);
		return obj;
	}

	/// <summary>
	/// Runs one command (tap X Y, back, press NAME, wait SECONDS) and gives the screen after it.
	/// </summary>
	public string command(string line)
	{
		// Empty entries are dropped, so repeated spaces between words are accepted.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Both start at 0 because short-circuiting can leave either unassigned. For "wait 2" x
		// becomes 2 and y stays 0.
		float x = 0, y = 0;
		// && binds tighter than ||, so each line is one complete command shape. "press" needs a
		// registered name; "tap" and "wait" need numbers.
		bool isCommand = words.Length == 3 && words[0] == "tap" && number(words[1], out x) && number(words[2], out y)
			|| words.Length == 1 && words[0] == "back"
			|| words.Length == 2 && words[0] == "press" && buttons.ContainsKey(words[1])
			|| words.Length == 2 && words[0] == "wait" && number(words[1], out x);
		if (!isCommand)
			return "commands: tap X Y, back, press NAME (" + string.Join(", ", buttons.Keys) + "), wait SECONDS";
		string note = "";
		if (words[0] == "tap")
			Host.touch(new Vector2(x, y));
		else if (words[0] == "back")
			Host.pressKey(KeyCode.Escape);
		else if (words[0] == "press" && !buttons[words[1]].button.activeInHierarchy)
			note = words[1] + " is not on screen\n";
		else if (words[0] == "press")
			buttons[words[1]].onClick();
		Host.run(words[0] == "wait" ? x : 0);
		return note + describe();
	}

	static bool number(string word, out float value)
	{
		// The invariant culture makes "1.5" parse the same under any system locale.
		return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	/// <summary>
	/// The screen as text: the current screen, the splash while it shows, every visible text, the
	/// sound-off and music-off icons, each game, the coin effects and the rank board's rows.
	/// </summary>
	public string describe()
	{
		StringBuilder screen = new StringBuilder("screen: " + UI.CurrentScene + "\n");
		if (init.gameObject.activeInHierarchy)
			screen.Append("splash: " + format(init.sprite.color.a) + "\n");
		foreach (TMP_Text text in Host.findAll<TMP_Text>())
		{
			Transform owner = text.transform.parent;
			// Skips empty texts and texts whose CanvasGroup chain gives alpha 0. Also skips coin
			// and rank-row texts, which the lines below report in their own form.
			if (text.text != "" && 0 < alpha(text.transform) && owner.GetComponent<Coin>() == null && owner.GetComponent<RankListItem>() == null)
				screen.Append(text.gameObject.name + ": " + text.text + "\n");
		}
		if (main.disableSound.activeInHierarchy)
			screen.Append("sound: off\n");
		if (main.disableMusic.activeInHierarchy)
			screen.Append("music: off\n");
		foreach (GameRoot game in Host.findAll<GameRoot>())
			screen.Append(describe(game) + "\n");
		foreach (Coin coin in Host.findAll<Coin>())
			screen.Append("coin +" + coin.text.text + " at " + point(coin.transform.position) + "\n");
		// Reports loading only while the board is shown and its Progress object is set active.
		if (rankBoard.gameObject.activeInHierarchy && rankBoard.progress.activeSelf)
			screen.Append("rank board: loading\n");
		foreach (RankListItem row in Host.findAll<RankListItem>())
		{
			if (!row.IsEmpty)
				screen.Append("rank " + row.rankText.text + " " + row.nameText.text + " " + row.scoreText.text + (row.IsMe ? " (highlighted)" : "") + "\n");
		}
		// Drops the last newline.
		return screen.ToString().TrimEnd();
	}

	/// <summary>
	/// Slot position, size and colour, the player's height above rest, and each hurdle's distance
	/// ahead: degrees on a circle, units on a dash.
	/// </summary>
	static string describe(GameRoot game)
	{
		bool dash = game.type == GameLayout.Type.Landscape;
		// lossyScale times the background's 8 by 4.8 base size gives the on-screen slot size; a
		// scale of 0.5 prints "4.00 x 2.40".
		Vector3 size = game.background.transform.lossyScale;
		Color color = game.background.GetComponent<tk2dBaseSprite>().color;
		float height = game.player.transform.localPosition.y - (dash ? DashRestY : CircleRestY);
		StringBuilder line = new StringBuilder("game " + (dash ? "dash" : "circle") + " at " + point(game.transform.position)
			+ " size " + format(8 * size.x) + " x " + format(4.8f * size.y)
			+ string.Format(" colour #{0:X2}{1:X2}{2:X2}", (int)Math.Round(color.r * 255), (int)Math.Round(color.g * 255), (int)Math.Round(color.b * 255))
			+ " player " + format(height) + " hurdles:");
		Transform parent = hurdles(game);
		for (int i = 0; i < parent.childCount; i++)
			line.Append(" " + (dash ? format(ahead(game, parent.GetChild(i))) : Math.Round(ahead(game, parent.GetChild(i))) + "°"));
		return line.ToString();
	}

	/// <summary>
	/// The object that Platform.Awake makes to hold the hurdles: the only child of a circle's
	/// platform, or of a dash's ground.
	/// </summary>
	public static Transform hurdles(GameRoot game)
	{
		return (game.platform is DashPlatform dash ? dash.platform.transform : game.platform.transform).GetChild(0);
	}

	/// <summary>
	/// How far a hurdle is ahead of the player: degrees on a circle, units of the game on a dash.
	/// </summary>
	public static float ahead(GameRoot game, Transform hurdle)
	{
		if (game.platform is Circle circle)
			return (hurdle.localEulerAngles.z - circle.playerPivot.transform.localEulerAngles.z + 360) % 360;
		// Dividing the world-space gap by Content's scale undoes the layout's scaling. A 1.2 gap
		// at scale 0.5 reads 2.40.
		return (hurdle.position.x - game.player.transform.position.x) / game.parent.transform.localScale.x;
	}

	static float alpha(Transform transform)
	{
		CanvasGroup group = transform.GetComponent<CanvasGroup>();
		// Multiplies every CanvasGroup alpha up to the root; a missing group counts as 1, and any
		// group at 0 makes the whole result 0.
		return (group == null ? 1 : group.alpha) * (transform.parent == null ? 1 : alpha(transform.parent));
	}

	static string point(Vector3 p)
	{
		return "(" + format(p.x) + ", " + format(p.y) + ")";
	}

	static string format(float value)
	{
		return value.ToString("0.00", CultureInfo.InvariantCulture);
	}
}
