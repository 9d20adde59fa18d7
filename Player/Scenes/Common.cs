// What every scene holds, as the game's duplicate checks expect: the Monitor canvas with its screens,
// alerts and doors, the music objects, the lives keeper and the plugin bridges. The first copy of each
// stays across scene loads; later copies destroy themselves.
using UnityEngine;
using UnityEngine.UI;

public static class Common
{
	public const float W = 960, H = 640;

	public static void Build()
	{
		MonitorCanvas();
		global::Build.Obj("MusicPlayingScript", Vector3.zero, null, typeof(MusicPlayingScript));
		global::Build.Obj("MusicPlayer", Vector3.zero, null, typeof(AudioSource), typeof(MusicPlayer));
		global::Build.Obj("LiveScript", Vector3.zero, null, typeof(LiveScript));
	}

	/// The bridges to the mobile-services plugin; JCBridge first, as its Awake clears the requests.
	public static void Bridges()
	{
		global::Build.Obj("JCBridge", Vector3.zero, null, typeof(JCBridge));
		global::Build.Obj("Services", Vector3.zero, null, typeof(LocalAdManager), typeof(LocalPaymentManager), typeof(LocalGameServicesManager));
	}

	/// The Monitor canvas: screen centre, with every screen and alert that Monitor switches.
	public static void MonitorCanvas()
	{
		var canvas = new GameObject("Monitor", typeof(RectTransform));
		canvas.transform.position = new Vector3(W / 2, H / 2, 0);
		((RectTransform)canvas.transform).sizeDelta = new Vector2(W, H);
		canvas.AddComponent<Canvas>();
		Monitor m = canvas.AddComponent<Monitor>();
		Transform c = canvas.transform;

		m.gameplayInterface = global::Build.Panel("GameplayInterface", W / 2, H / 2, c);
		m.pauseMenu = global::Build.Panel("PauseMenu", W / 2, H / 2, c);
		m.gameWinMenu = global::Build.Panel("WinMenu", W / 2, H / 2, c);
		m.gameLooseMenu = global::Build.Panel("LoseMenu", W / 2, H / 2, c);
		m.wrongWay = global::Build.Panel("WrongWay", W / 2, H / 2, c);
		m.blackBg = global::Build.Ui<Image>("BlackBg", W / 2, H / 2, W, H, c).transform;
		m.loadingBg = global::Build.Ui<Image>("Loading", W / 2, H / 2, W, H, c).transform;
		global::Build.Label("LoadingText", W / 2, H / 2, 300, 60, m.loadingBg, "Loading...");

		m.responseAlert = Alert("Alert", c);
		m.responseAlert222 = Alert("MessageAlert", c);
		global::Build.Button<ButtonResponder>("OK", W / 2, H / 2 - 100, 160, 60, m.responseAlert222).buttonNumber = 103;
		m.responseAlert333 = Alert("QuitAlert", c);
		m.responseAlert444 = Alert("Alert444", c);
		m.responseAlert555 = Alert("Alert555", c);
		m.responseAlert666 = Alert("Alert666", c);
		// Which answers each alert offers, after the statuses their callers set: 2 "Not Enough Lifes!",
		// 6 the quit alert, 8 "Low Ammo!", 10 the bullets bought, 12 "Purchase Currency !".
		Buttons(m.responseAlert, H / 2 - 100, Row, ("Buy", 100), ("No", 101));
		Buttons(m.responseAlert333, H / 2 - 100, Row, ("No", 101), ("Retry", 102), ("Yes", 104), ("Home", 105));
		Buttons(m.responseAlert444, H / 2 - 100, Row, ("Buy", 106), ("No", 107));
		Buttons(m.responseAlert555, H / 2 - 100, Row, ("OK", 107));
		Buttons(m.responseAlert666, H / 2 - 100, Row, ("Buy", 108), ("No", 107));

		// The pause menu, and the win and lose menus whose GameOver types the heading.
		Buttons(m.pauseMenu, H / 2, new Vector2(0, -90), ("Resume", 6), ("Restart", 7), ("Menu", 9), ("GiveUp", 10), ("Quit", 11));
		LivesNeeded(W / 2 + 200, H / 2 + 90, m.pauseMenu);
		GameOver win = Over(m.gameWinMenu, "Win");
		win.timeTaken = global::Build.Label("TimeTaken", W / 2, H / 2 + 100, 500, 40, m.gameWinMenu);
		win.timeBest = global::Build.Label("Stats", W / 2, H / 2 - 20, 500, 180, m.gameWinMenu);
		win.star_1 = global::Build.Ui<RawImage>("Star1", W / 2 - 100, H - 80, 80, 80, m.gameWinMenu).transform;
		win.star_2 = global::Build.Ui<RawImage>("Star2", W / 2, H - 80, 80, 80, m.gameWinMenu).transform;
		win.star_3 = global::Build.Ui<RawImage>("Star3", W / 2 + 100, H - 80, 80, 80, m.gameWinMenu).transform;
		win.bestTimeBadge = global::Build.Ui<RawImage>("BestTimeBadge", W - 120, H - 80, 100, 100, m.gameWinMenu).transform;
		Buttons(m.gameWinMenu, 80, Row, ("Next", 8));
		Over(m.gameLooseMenu, "Lose");
		Buttons(m.gameLooseMenu, 80, Row, ("Restart", 7), ("Menu", 104));
		LivesNeeded(W / 2 - 275, 80, m.gameLooseMenu);

		m.resumeText = global::Build.Label("ResumeCountdown", W / 2, H / 2, 200, 100, c);
		m.image_loadingEffect = global::Build.Ui<Image>("LoadingBar", W / 2, 60, 300, 20, m.gameplayInterface);
		m.image_loadingEffect.type = Image.Type.Filled;
		m.text_bulletInfo = global::Build.Label("BulletInfo", W - 120, 60, 160, 40, m.gameplayInterface);
		m.rawImg_ReloadButton = global::Build.Ui<RawImage>("Reload", W - 120, 160, 120, 120, m.gameplayInterface);
		m.rawImg_ReloadButton.gameObject.AddComponent<NewButtonResponder>().buttonNumber = 8;
		global::Build.Button<ButtonResponder>("Pause", 60, H - 60, 80, 80, m.gameplayInterface).buttonNumber = 5;
		global::Build.Label("EnemiesKilled", W / 2, H - 30, 400, 40, m.gameplayInterface).gameObject.AddComponent<AkTextUpdater>().number = 1;
		global::Build.Button<ButtonResponder>("BackCam", 120, 160, 120, 80, m.gameplayInterface).buttonNumber = 4;

		// The doors start closed over the screen; Monitor.Start opens them.
		m.leftFrame = global::Build.Ui<RawImage>("LeftDoor", W / 2, H / 2, W, H, c).transform;
		m.rightFrame = global::Build.Ui<RawImage>("RightDoor", W / 2, H / 2, W, H, c).transform;
	}

	/// An alert panel with its heading and description texts (AkTextUpdater 101 and 102).
	public static Transform Alert(string name, Transform canvas)
	{
		Transform a = global::Build.Panel(name, W / 2, H / 2, canvas);
		global::Build.Ui<RawImage>(name + "Box", W / 2, H / 2, 600, 400, a);
		global::Build.Label(name + "Heading", W / 2, H / 2 + 140, 500, 60, a).gameObject.AddComponent<AkTextUpdater>().number = 101;
		global::Build.Label(name + "Description", W / 2, H / 2 + 40, 500, 120, a).gameObject.AddComponent<AkTextUpdater>().number = 102;
		return a;
	}

	/// The lives that Restart costs (AkTextUpdater 3), beside it.
	static void LivesNeeded(float x, float y, Transform menu) => global::Build.Label("LivesNeeded", x, y, 200, 40, menu).gameObject.AddComponent<AkTextUpdater>().number = 3;

	static readonly Vector2 Row = new Vector2(150, 0);

	/// ButtonResponders a step apart, centred on the middle of the screen at height y.
	static void Buttons(Transform panel, float y, Vector2 step, params (string name, int number)[] buttons)
	{
		for (int i = 0; i < buttons.Length; i++)
		{
			Vector2 at = new Vector2(W / 2, y) + step * (i - (buttons.Length - 1) / 2f);
			global::Build.Button<ButtonResponder>(buttons[i].name, at.x, at.y, 140, 60, panel).buttonNumber = buttons[i].number;
		}
	}

	/// A menu's GameOver with its heading and description.
	static GameOver Over(Transform menu, string name)
	{
		GameOver o = menu.gameObject.AddComponent<GameOver>();
		o.headingLabel = global::Build.Label(name + "Heading", W / 2, H / 2 + 200, 600, 80, menu);
		o.descriptionLabel = global::Build.Label(name + "Description", W / 2, H / 2 + 150, 600, 40, menu);
		return o;
	}
}
