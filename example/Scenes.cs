using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The Menu and Play scenes, built in code as their scene files would hold them: objects, components, field
/// values and button events. Art is a blank placeholder sprite named for what it shows; sounds are silent.
/// The UI lies under a root scaled 0.01, so UI units are pixels of a 720 x 1280 screen.
/// </summary>
public static class Scenes
{
	const int ButtonLayer = 5, BallLayer = 8, StickLayer = 9, LineLayer = 10, PauseLayer = 11;

	public static void Register()
	{
		EngineHost.RegisterScene("Menu", Menu);
		EngineHost.RegisterScene("Play", Play);
	}

	static void Menu()
	{
		Transform ui = Common("Menu");
		MainMenu menu = new GameObject("MainMenu").AddComponent<MainMenu>();
		Picture("Background", ui, 0, 0, 720, 1280);
		Label("Title", ui, 0, 460, "Brick Breaker", 600, 120);
		Button("Play", ui, 0, 270, 300, 100, menu.Play);
		Button("HighScore", ui, 0, 30, 300, 100, menu.HighScore);
		Button("Help", ui, 0, -90, 300, 100, menu.Help);
		string[] toggles = { "Music", "Sound", "WakeUp", "Shake", "Vibration", "Mute" };
		for (int i = 0; i < toggles.Length; i++)
		{
			OnOffButton toggle = Button(toggles[i], ui, -300 + i * 120, -220, 100, 100, null).AddComponent<OnOffButton>();
			toggle.type = (TypeOnOff)Enum.Parse(typeof(TypeOnOff), toggles[i]);
			toggle.OnOff = toggle.GetComponent<Image>();
			toggle.onStatus = EngineHost.Sprite(toggles[i] + "On", 1, 1);
			toggle.offStatus = EngineHost.Sprite(toggles[i] + "Off", 1, 1);
			toggle.GetComponent<ButtonAnimation>().clickedEvent.AddListener(toggle.ChangeStatus);
		}
		Button("Rate", ui, -170, -340, 300, 100, menu.Rate);
		Button("MoreGame", ui, 170, -340, 300, 100, menu.MoreGame);
		Button("Achievements", ui, -170, -470, 300, 100, menu.ShowAchievement);
		Button("Leaderboard", ui, 170, -470, 300, 100, menu.ShowLeaderboard);
		Button("Quit", ui, 0, -600, 300, 70, menu.QuitGame);

		menu.blackBackGround = BlackBackGround(ui);
		menu.continueModeDialog = Dialog("ContinueModeDialog", ui, 600, 400);
		Label("Text", menu.continueModeDialog.transform, 0, 100, "Continue the saved game?", 560, 60);
		Button("Continue", menu.continueModeDialog.transform, -140, -80, 240, 100, menu.continueMode);
		Button("NewGame", menu.continueModeDialog.transform, 140, -80, 240, 100, menu.NewGame);
		menu.exitDialog = Dialog("ExitDialog", ui, 600, 400);
		Label("Text", menu.exitDialog.transform, 0, 100, "Quit the game?", 560, 60);
		Button("Yes", menu.exitDialog.transform, -140, -80, 240, 100, menu.Yes);
		Button("No", menu.exitDialog.transform, 140, -80, 240, 100, menu.QuitGame);
		menu.highScoreDialog = HighScoreDialog(ui, menu.HighScore);

		Image help = Picture("HelpDialog", ui, -780, 0, 720, 1280);
		help.gameObject.AddComponent<TweenPosition>();
		menu.helpDialog = help.gameObject;
		menu.helpAnim = help.gameObject.AddComponent<Animator>();
		Label("Page", help.transform, 0, 300, "Move the paddle, break every brick, catch the pickups", 640, 200);
		menu.nextBack = Label("Text", Button("NextBack", help.transform, 170, -560, 240, 100, menu.NextBackHelp).transform, 0, 0, "Next");
		Button("CloseHelp", help.transform, -170, -560, 240, 100, menu.Help);
		UIViewport viewport = new GameObject("HelpCamera").AddComponent<Camera>().gameObject.AddComponent<UIViewport>();
		viewport.topLeft = Node("TopLeft", help.transform, -360, 640).transform;
		viewport.bottomRight = Node("BottomRight", help.transform, 360, -640).transform;
	}

	static void Play()
	{
		Transform ui = Common("Play");
		Sprite("Background", null, 0, 0, 7.2f, 12.8f);
		foreach (float x in new[] { -3.85f, 3.85f }) Box(Sprite(x < 0 ? "WallLeft" : "WallRight", null, x, 0, 0.5f, 12.8f, "Wall"), 0.5f, 12.8f);
		Box(Sprite("WallTop", null, 0, 5.65f, 7.2f, 0.5f, "Wall"), 7.2f, 0.5f);

		GameObject racketObject = Sprite("Racket", null, 0, -5f, 1.2f, 0.25f);
		racketObject.tag = "Racket";
		racketObject.AddComponent<Rigidbody2D>().isKinematic = true;
		Box(racketObject, 1.2f, 0.25f);
		Racket racket = racketObject.AddComponent<Racket>();
		racket.leftLimit = Node("LeftLimit", null, -3.6f, -5f).transform;
		racket.rightLimit = Node("RightLimit", null, 3.6f, -5f).transform;
		racket.extend = 0.6f;
		racket.layerSet = 1 << PauseLayer;
		GameObject line = Node("Line", racketObject.transform, 0, 0.1f);
		line.layer = LineLayer;
		Box(line, 1.2f, 0.05f).isTrigger = true;
		GameObject stick = Sprite("Stick", racketObject.transform, 0, 0.075f, 1.2f, 0.1f, "Glue");
		stick.layer = StickLayer;
		Box(stick, 1.2f, 0.1f).isTrigger = true;
		stick.AddComponent<Stick>().ballLayer = 1 << BallLayer;
		stick.SetActive(false);
		GameObject bullet = EngineHost.Prefab(Sprite("Bullet", null, 0, 0, 0.1f, 0.2f));
		bullet.tag = "ballShoot";
		bullet.AddComponent<Rigidbody2D>().gravityScale = 0;
		Box(bullet, 0.1f, 0.2f);
		bullet.AddComponent<BallShootLv4>();
		GameObject shoot = Node("Shoot", racketObject.transform, 0, 0);
		foreach (float x in new[] { -0.5f, 0.5f })
		{
			ShootLv4 gun = Sprite("Gun", shoot.transform, x, 0.2f, 0.1f, 0.2f).AddComponent<ShootLv4>();
			gun.ballShoot = bullet;
			gun.forceFire = 600f;
		}

		GameObject ball = Sprite("Ball", racketObject.transform, 0, 0.235f, 0.2f, 0.2f);
		ball.tag = "Ball";
		ball.layer = BallLayer;
		Rigidbody2D body = ball.AddComponent<Rigidbody2D>();
		body.isKinematic = true;
		body.gravityScale = 0;
		Box(ball, 0.2f, 0.2f).sharedMaterial = new PhysicsMaterial2D { bounciness = 1f };
		ball.AddComponent<Ball>().stickLayer = 1 << StickLayer;

		GameObject stock = Node("Stock", null, 0, -5.7f);
		for (int i = 0; i < 8; i++) Box(Sprite("Block", stock.transform, -3.15f + i * 0.9f, 0, 0.85f, 0.2f), 0.85f, 0.2f).gameObject.AddComponent<Block>();

		string[] kinds = { "2x", "4x", "6x", "8x", "diamond", "shoot", "stock", "ballpower", "ballsplite", "reducesspeed", "increasesspeed", "expands", "shrinks", "sticks", "extralife" };
		int[] scores = { 100, 200, 300, 500, 1000, 2000, 5000, -100, -500, -1000 };
		GameObject[] items = new GameObject[25];
		for (int i = 0; i < items.Length; i++)
		{
			string kind = i < 10 ? "score" : kinds[i - 10];
			items[i] = EngineHost.Prefab(Sprite("Item" + i, null, 0, 0, 0.4f, 0.4f, i < 10 ? "Score" + scores[i] : kind));
			items[i].AddComponent<Rigidbody2D>().gravityScale = 0.2f;
			AddScoreItem item = items[i].AddComponent<AddScoreItem>();
			item.type = kind;
			item.score = i < 10 ? scores[i] : 0;
			item.layerLine = 1 << LineLayer;
		}
		GameObject[] bricks = new GameObject[12];
		bricks[0] = EngineHost.Prefab(new GameObject("Empty"));
		for (int i = 1; i < bricks.Length; i++)
		{
			string name = i == 1 ? "StockBrick" : i == 2 ? "TwoHitBrick" : "Brick" + i;
			bricks[i] = EngineHost.Prefab(Sprite(name, null, 0, 0, 0.8f, 0.35f));
			Box(bricks[i], 0.8f, 0.35f);
			Brick brick = bricks[i].AddComponent<Brick>();
			brick.items = items;
			brick.ballLayer = 1 << BallLayer;
			brick.score = i == 1 ? 10 : i == 2 ? 150 : 50 * (i - 1);
			brick.isStock = i == 1;
			brick.StockBreaker = i == 1 ? EngineHost.Sprite("StockBrickBroken", 0.8f, 0.35f) : null;
			brick.imgReplace = i == 2 ? EngineHost.Sprite("TwoHitBrickCracked", 0.8f, 0.35f) : null;
		}

		GameMaster master = new GameObject("GameMaster").AddComponent<GameMaster>();
		GameObject grid = Node("Bricks", null, 0, 0);
		for (int row = 0; row < 10; row++)
			for (int column = 0; column < 8; column++) Node("Cell", grid.transform, -2.975f + column * 0.85f, 4.8f - row * 0.4f);
		ReadDataLv4 data = grid.AddComponent<ReadDataLv4>();
		data.bricks = bricks;
		data.stock = stock;
		data.shoot = shoot;
		data.stick = stick;
		data.racket = racketObject;
		data.ballbackup = ball.GetComponent<SpriteRenderer>().sprite;
		data.ballPower = EngineHost.Sprite("BallPower", 0.2f, 0.2f);
		data.diamond = EngineHost.Sprite("Diamond", 0.8f, 0.35f);
		data.listItems = new GameObject[14];
		for (int i = 0; i < data.listItems.Length; i++)
		{
			data.listItems[i] = Panel("Timer" + i, ui, -325 + i * 50, -615, 40, 40);
			Picture("Fill", data.listItems[i].transform, 0, 0, 40, 40, "Timer" + i);
		}
		data.levelText = Label("Level", ui, 250, 610, "");
		data.numberBlocks = Label("BricksLeft", ui, 250, 560, "");
		Text[] multipliers = new Text[4];
		for (int i = 0; i < 4; i++)
		{
			multipliers[i] = Label("x" + (2 * i + 2), ui, -300 + i * 100, 560, "x" + (2 * i + 2), 80, 40);
			multipliers[i].color = Color.yellow;
		}
		data.x2 = multipliers[0];
		data.x4 = multipliers[1];
		data.x6 = multipliers[2];
		data.x8 = multipliers[3];

		GameObject pause = Sprite("Pause", null, 3.2f, 6.1f, 0.5f, 0.5f);
		pause.layer = PauseLayer;
		Box(pause, 0.5f, 0.5f);
		PausedMenu paused = new GameObject("PausedMenu").AddComponent<PausedMenu>();
		paused.backBackGround = BlackBackGround(ui);
		paused.pauseDialog = Dialog("PauseDialog", ui, 500, 700);
		paused.pauseDialog.AddComponent<TweenPosition>();
		Button("Resume", paused.pauseDialog.transform, 0, 210, 300, 100, paused.Pause);
		Button("Restart", paused.pauseDialog.transform, 0, 70, 300, 100, paused.Restart);
		Button("Menu", paused.pauseDialog.transform, 0, -70, 300, 100, paused.MainMenu);
		Button("HighScore", paused.pauseDialog.transform, 0, -210, 300, 100, paused.HighScore);
		paused.confirmDialog = Dialog("ConfirmDialog", ui, 600, 400);
		Label("Text", paused.confirmDialog.transform, 0, 100, "Are you sure?", 560, 60);
		Label("Text", Button("Yes", paused.confirmDialog.transform, -140, -80, 240, 100, paused.Yes).transform, 0, 0, "");
		Button("No", paused.confirmDialog.transform, 140, -80, 240, 100, paused.BackConfirm);
		paused.highScoreDialog = HighScoreDialog(ui, paused.HighScore);

		master.balls.Add(ball);
		master.racket = racket;
		master.data = data;
		master.highScoreDialog = paused.highScoreDialog;
		master.scoreText = Label("Score", ui, -250, 610, "");
		master.liveText = Label("Life", ui, 0, 610, "");
		GameObject effect = EngineHost.Prefab(Panel("ScoreEffect", null, 0, 0, 120, 40));
		effect.transform.localScale = Vector3.one * 0.01f;
		master.scoreEffect = effect.AddComponent<AddScoreTextEffect>();
		master.scoreEffect.score = effect.AddComponent<Text>();
		master.gameOverDialog = Dialog("GameOverDialog", ui, 600, 600);
		Label("Title", master.gameOverDialog.transform, 0, 200, "Game Over");
		master.gameOverScore = Label("FinalScore", master.gameOverDialog.transform, 0, 60, "");
		Button("RestartGameOver", master.gameOverDialog.transform, -140, -150, 240, 100, paused.RestartGameOver);
		Button("MenuGameOver", master.gameOverDialog.transform, 140, -150, 240, 100, paused.MenuGameOver);
		master.gameOverDialog.SetActive(false);
	}

	/// <summary>The camera, the scripts every scene holds, and the UI root.</summary>
	static Transform Common(string screen)
	{
		GameObject camera = Node("Main Camera", null, 0, 0);
		camera.transform.localPosition = new Vector3(0, 0, -10);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>().orthographicSize = 6.4f;
		GameObject sound = new GameObject("SoundManager");
		sound.AddComponent<AudioSource>();
		SoundManager manager = sound.AddComponent<SoundManager>();
		foreach (FieldInfo clip in typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
			clip.SetValue(manager, AudioClip.Create(clip.Name, clip.Name.StartsWith("theme") ? 44100 * 120 : 4410 * 3, 1, 44100, false));
		new GameObject("PluginService").AddComponent<PluginService>();
		new GameObject("PluginJava").AddComponent<PluginJava>().ScreenName = screen;
		new GameObject("LoadingScreen").AddComponent<LoadingScreen>();
		new GameObject("ConvertScreen").AddComponent<ConvertScreen>();
		GameObject ui = Node("UI", null, 0, 0);
		ui.transform.localScale = Vector3.one * 0.01f;
		return ui.transform;
	}

	static GameObject Node(string name, Transform parent, float x, float y, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		if (parent) go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y);
		return go;
	}

	static GameObject Sprite(string name, Transform parent, float x, float y, float width, float height, string sprite = null)
	{
		GameObject go = Node(name, parent, x, y);
		go.AddComponent<SpriteRenderer>().sprite = EngineHost.Sprite(sprite ?? name, width, height);
		return go;
	}

	static BoxCollider2D Box(GameObject go, float width, float height)
	{
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		return box;
	}

	static GameObject Panel(string name, Transform parent, float x, float y, float width, float height)
	{
		GameObject go = Node(name, parent, x, y, typeof(RectTransform));
		((RectTransform)go.transform).sizeDelta = new Vector2(width, height);
		return go;
	}

	static Image Picture(string name, Transform parent, float x, float y, float width, float height, string sprite = null)
	{
		Image image = Panel(name, parent, x, y, width, height).AddComponent<Image>();
		image.sprite = EngineHost.Sprite(sprite ?? name, width / 100f, height / 100f);
		return image;
	}

	static Text Label(string name, Transform parent, float x, float y, string text, float width = 200, float height = 50)
	{
		Text label = Panel(name, parent, x, y, width, height).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static GameObject Button(string name, Transform parent, float x, float y, float width, float height, UnityAction onClick)
	{
		GameObject go = Picture(name, parent, x, y, width, height).gameObject;
		go.layer = ButtonLayer;
		// A trigger: ButtonAnimation's raycast hits it, the ball's physics doesn't.
		Box(go, width, height).isTrigger = true;
		ButtonAnimation button = go.AddComponent<ButtonAnimation>();
		button.layerButton = 1 << ButtonLayer;
		button.clickedEvent = new UnityEvent();
		if (onClick != null) button.clickedEvent.AddListener(onClick);
		return go;
	}

	/// <summary>A dialog hidden at scale zero until its TweenScale opens it.</summary>
	static GameObject Dialog(string name, Transform parent, float width, float height)
	{
		GameObject go = Picture(name, parent, 0, 0, width, height).gameObject;
		go.AddComponent<TweenScale>();
		go.transform.localScale = Vector3.zero;
		return go;
	}

	/// <summary>The dimmed screen behind a dialog; its collider keeps clicks from the buttons below.</summary>
	static GameObject BlackBackGround(Transform ui)
	{
		Image black = Picture("BlackBackGround", ui, 0, 0, 720, 1280);
		black.color = new Color(0, 0, 0, 0);
		black.gameObject.layer = ButtonLayer;
		Box(black.gameObject, 720, 1280).isTrigger = true;
		black.gameObject.AddComponent<TweenAlpha>();
		black.gameObject.SetActive(false);
		return black.gameObject;
	}

	static GameObject HighScoreDialog(Transform ui, UnityAction close)
	{
		GameObject dialog = Dialog("HighScoreDialog", ui, 600, 1000);
		for (int i = 1; i <= 10; i++)
			Label("Score", Label("" + i, dialog.transform, -100, 470 - i * 80, i + ".", 100, 60).transform, 250, 0, "...");
		Button("CloseHighScore", dialog.transform, 0, -440, 240, 80, close);
		return dialog;
	}
}
