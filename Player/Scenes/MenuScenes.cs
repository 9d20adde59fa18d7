// The menu scene (FirstScene) and the help scene (HelpScene), built as the host's part.
using UnityEngine;
using UnityEngine.UI;

public static class MenuScenes
{
	/// <summary>
	/// Common.Build and Common.Bridges run before anything is built. The Play texture then gets its
	/// AudioSource and MainMenu, and MainMenu is handed the two door textures and the load screen
	/// through its fields.
	/// </summary>
	public static void FirstScene()
	{
		Common.Build();
		Common.Bridges();
		GUITexture play = Build.Gui("Play", 0.5f, 0.5f, 1, new Rect(-110, -45, 220, 90));
		play.gameObject.AddComponent<AudioSource>();
		MainMenu main = play.gameObject.AddComponent<MainMenu>();
		// The top door's rect starts at half the screen height and the bottom one's at zero, each
		// H/2 tall, so together they span the whole screen.
		main.gui_topDoor = Build.Gui("TopDoor", 0, 1, 5, new Rect(0, Common.H / 2, Common.W, Common.H / 2), false);
		main.gui_buttomDoor = Build.Gui("BottomDoor", 0, -1, 5, new Rect(0, 0, Common.W, Common.H / 2), false);
		main.loadScreen = Build.Gui("LoadScreen", 0, 0, 4, new Rect(0, 0, Common.W, Common.H), false);

		Transform canvas = Build.Panel("MenuCanvas", Common.W / 2, Common.H / 2, null);
		// Start and Help share ButtonResponder and differ only by buttonNumber, 1 and 2; FreeLife
		// uses ButtonResponderCS with 7.
		Build.Button<ButtonResponder>("Start", Common.W / 2, 450, 220, 80, canvas).buttonNumber = 1;
		Build.Button<ButtonResponder>("Help", Common.W / 2, 120, 220, 80, canvas).buttonNumber = 2;
		Build.Button<ButtonResponderCS>("FreeLife", Common.W - 120, 120, 180, 80, canvas).buttonNumber = 7;
		// The Lives label sits 80 above FreeLife, on the same x.
		Build.Label("Lives", Common.W - 120, 200, 180, 40, canvas).gameObject.AddComponent<AkTextUpdater>().number = 4;

		Build.Gui("Leaderboards", 0, 0, 1, new Rect(40, 40, 100, 100)).gameObject.AddComponent<GameCenterButton>();
		Build.Obj("RateUs", Vector3.zero, null, typeof(RateUs));
		// The share buttons anchor at (1, 1) with x offsets -300, -200 and -100, so the 80-wide
		// buttons stand 20 apart; all three carry the same text.
		Facebook_Sharing facebook = Build.Gui("Facebook", 1, 1, 1, new Rect(-300, -120, 80, 80)).gameObject.AddComponent<Facebook_Sharing>();
		facebook.text = "I am playing this cover shooter!";
		TwitterSharing twitter = Build.Gui("Twitter", 1, 1, 1, new Rect(-200, -120, 80, 80)).gameObject.AddComponent<TwitterSharing>();
		twitter.text = "I am playing this cover shooter!";
		NativeSharing share = Build.Gui("Share", 1, 1, 1, new Rect(-100, -120, 80, 80)).gameObject.AddComponent<NativeSharing>();
		share.Title = "Cover shooter";
		share.TextToShare = "I am playing this cover shooter!";
	}

	public static void HelpScene()
	{
		// Unlike FirstScene, only Common.Build runs here, not Common.Bridges.
		Common.Build();
		Transform canvas = Build.Panel("HelpCanvas", Common.W / 2, Common.H / 2, null);
		Build.Ui<RawImage>("HelpPage", Common.W / 2, Common.H / 2, 800, 500, canvas);
		Build.Button<ButtonResponder>("Back", 90, Common.H - 60, 140, 70, canvas).buttonNumber = 3;
	}
}
