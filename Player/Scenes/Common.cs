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
	public static Monitor MonitorCanvas()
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

		m.resumeText = global::Build.Label("ResumeCountdown", W / 2, H / 2, 200, 100, c);
		m.image_loadingEffect = global::Build.Ui<Image>("LoadingBar", W / 2, 60, 300, 20, m.gameplayInterface);
		m.text_bulletInfo = global::Build.Label("BulletInfo", W - 120, 60, 160, 40, m.gameplayInterface);
		m.rawImg_ReloadButton = global::Build.Ui<RawImage>("Reload", W - 120, 160, 120, 120, m.gameplayInterface);
		m.rawImg_ReloadButton.gameObject.AddComponent<NewButtonResponder>().buttonNumber = 8;
		global::Build.Label("EnemiesKilled", W / 2, H - 30, 400, 40, m.gameplayInterface).gameObject.AddComponent<AkTextUpdater>().number = 1;
		global::Build.Button<ButtonResponder>("BackCam", 120, 160, 120, 80, m.gameplayInterface).buttonNumber = 4;

		// The doors start closed over the screen; Monitor.Start opens them.
		m.leftFrame = global::Build.Ui<RawImage>("LeftDoor", W / 2, H / 2, W, H, c).transform;
		m.rightFrame = global::Build.Ui<RawImage>("RightDoor", W / 2, H / 2, W, H, c).transform;
		return m;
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
}
