/*
 * Drives whole levels and the Monitor screens through the Phone. Play writes the shop's prefs and
 * taps from the menu into level 1. The tests then shoot, pause, buy or win, and check the statics
 * on GamePlay, Monitor and EnemyManager, the prefs, the scene name and the on-screen texts.
 * Several tests set statics such as GamePlay.playerStatus or Monitor.requiredKeys directly, so
 * they reach a screen without playing up to it. Each test starts a fresh Phone. Waits and Until
 * advance Host frames, and Until gives up after seconds × 60 frames.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelMenuTests
{
	/// The menu's Play after a visit to the shop: gun 1 with its stats, then level 1 past its instructions.
	static Phone Play(int bullets = 100, int cash = 0, int lives = 3)
	{
		// Prefs are written after the Phone boots and before Play is tapped, so the level reads
		// gun 1, level 1, cash and lives from them. The one-second wait lets the instructions
		// appear before they are tapped away. The caller owns and disposes the phone.
		var phone = new Phone();
		Phone.Gun(bullets);
		foreach (var (key, v) in new[] { ("selectedLevel", 1), ("availableBalance", cash), ("remainingLives", lives) })
			PlayerPrefs.SetInt(key, v);
		phone.Tap("Play");
		phone.Wait(1);
		phone.Tap("Instructions");
		return phone;
	}

	/// Taps each named object in turn, giving the screen a moment to answer each.
	static void Taps(Phone phone, params string[] names) { foreach (string n in names) { phone.Tap(n); phone.Wait(0.1f); } }
	static string Text(Phone phone, string name) => phone.Object(name).GetComponent<Text>().text;
	/// <summary>
	/// Polls once per frame, for at most seconds × 60 frames (7200 by default), then asserts. A
	/// condition that is never met fails the test instead of hanging it.
	/// </summary>
	static void Until(Func<bool> done, float seconds = 120) { for (int f = 0; f < seconds * 60 && !done(); f++) Host.Frame(); Assert.True(done()); }
	static bool[] Shown(params Transform[] panels) => panels.Select(p => p.gameObject.activeSelf).ToArray();
	/// <summary>
	/// Only(1, 3) is {false, true, false}. Only(-1, n) is all false, which stands for no panel
	/// shown.
	/// </summary>
	static bool[] Only(int i, int n) => Enumerable.Range(0, n).Select(k => k == i).ToArray();

	[Fact]
	public void ShotUntilDeadTheRagdollFallsAndTheLoseScreenTypes()
	{
		using var phone = Play(bullets: 999);
		GamePlay gp = GamePlay.@delegate;
		phone.Device.Press("Fire");
		bool bled = false, faded = false;
		int blinks = 0;
		// was keeps the alert's state from the frame before, so blinks counts only off-to-on
		// edges. Each such edge must come while health is under 20%.
		for (bool was = false; GamePlay.playerStatus != PlayerStatus.deActived; Host.Frame())
		{
			Assert.True(Time.time < 120);
			bled |= gp.gui_bloodEffect.enabled;
			faded |= gp.gui_bloodEffect.enabled && gp.gui_bloodEffect.color.a < 0.2f;
			if (gp.gui_healthAlert.enabled && !was) { Assert.True(gp.healthFraction < 0.2f); blinks++; }
			was = gp.gui_healthAlert.enabled;
		}
		// The blood overlay must have shown and later faded below alpha 0.2, and the alert must
		// have switched on at least twice before death.
		Assert.True(bled && faded && blinks >= 2);
		Assert.True(gp.healthFraction <= 0.005f);
		// One more frame after death lets the player model hide and the camera switch to the
		// ragdoll.
		Host.Frame();
		Assert.False(gp.playerRenderer.gameObject.activeSelf);
		Assert.Equal("RagdollBody", gp.SmoothLookAtScript.target.name);
		Assert.Equal("texture_dead", gp.gui_healthAlert.texture.name);
		Assert.Contains("audio one-shot sound_playerDead on Player", Host.Events);
		// Three seconds after death Monitor.gameStatus is 24, and the lose heading reads exactly
		// as written, spelling included.
		phone.Wait(3);
		Assert.Equal(24, Monitor.gameStatus);
		Assert.Equal("You Loose", Text(phone, "LoseHeading"));
		Assert.True(phone.Shown("Restart"));
	}

	[Fact]
	public void DamageCountsOnlyWhileActiveRunningOrReloadingAndKillsAtHalf()
	{
		using var phone = new Phone("level_1");
		GamePlay gp = GamePlay.@delegate;
		foreach (PlayerStatus s in Enum.GetValues(typeof(PlayerStatus)))
		{
			GamePlay.playerStatus = s;
			float before = gp.healthFraction;
			gp.ReduceHealth(1);
			// Only actived, plrRunning and gunLoading lower health, and each of those three took
			// 1.
			Assert.Equal(s == PlayerStatus.actived || s == PlayerStatus.plrRunning || s == PlayerStatus.gunLoading, gp.healthFraction < before);
		}
		GamePlay.playerStatus = PlayerStatus.actived;
		gp.ReduceHealth(96);
		Assert.Equal(PlayerStatus.actived, GamePlay.playerStatus);
		// With 3 + 96 = 99 taken the player is still active. Another 0.5, 99.5 in all, kills.
		gp.ReduceHealth(0.5f);
		Assert.Equal(PlayerStatus.deActived, GamePlay.playerStatus);
	}

	[Fact]
	public void KillingEveryEnemyWinsAndNextOpensTheShop()
	{
		using var phone = Play();
		var cam = Camera.main.GetComponent<ShooterGameCamera>();
		while (GamePlay.playerStatus != PlayerStatus.win)
		{
			Assert.True(Time.time < 60);
			phone.Wait(0.5f);
			// Looks for the first active enemy every half second. When none is active yet, the
			// loop simply waits again.
			Enemy e = Host.Objects.Select(o => o.GetComponent<Enemy>()).FirstOrDefault(x => x != null && x.enemyStatus == EnemyStatus.actived);
			if (e == null) continue;
			phone.Device.Press("Fire");
			phone.Wait(0.3f);
			for (int i = 0; i < 3; i++)
			{
				Vector3 d = e.neckForType2.position - Camera.main.transform.position;
				// Each swipe is the yaw and pitch from the camera to the enemy's neck, minus the
				// camera's current angleH and angleV, times 2.5. Repeating it three times lets the
				// aim close in. Example: an enemy straight ahead at camera height gives atan2(0,
				// z) = 0, so with both angles at 0 the swipe is zero.
				phone.Device.Swipe((Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg - cam.angleH) * 2.5f, (Mathf.Atan2(d.y, new Vector2(d.x, d.z).magnitude) * Mathf.Rad2Deg - cam.angleV) * 2.5f);
			}
			phone.Wait(0.3f);
			phone.Device.Release("Fire");
		}
		Assert.Equal(3, EnemyManager.enemiesKilled);
		// Six seconds after the third kill the win screen has settled, with status 22.
		phone.Wait(6);
		Assert.Equal(22, Monitor.gameStatus);
		Assert.Equal("Mission Accomplished", Text(phone, "WinHeading"));
		// The win screen's time is the level's time, in hundredths: its seconds are the stats' completion time.
		string seconds = System.Text.RegularExpressions.Regex.Match(Text(phone, "Stats"), "Completion Time\t:\t\t(\\d+)").Groups[1].Value;
		// A completion time of 7 pads to "07", so the line must read Time Taken: 00:07: followed
		// by two digits.
		Assert.Matches("^Time Taken: 00:" + seconds.PadLeft(2, '0') + ":\\d\\d$", Text(phone, "TimeTaken"));
		Assert.Matches("^Enemies Killed\t:\t\t3\nBullets Used\t\t:\t\t\\d+\nHeadshots\t\t\t:\t\t\\d\nCompletion Time\t:\t\t\\d+\nLevel Cash\t\t\t:\t\t\\d+\nTotal Cash\t\t\t:\t\t\\d+$", Text(phone, "Stats"));
		phone.Tap("Next");
		// Next raises the saved level to 2 and opens the gun shop, not the level itself.
		Assert.Equal(2, PlayerPrefs.GetInt("selectedLevel"));
		Assert.Equal("GunSelection", phone.Scene);
	}

	[Fact]
	public void NextLevelShutsTheDoorsAndLoadsTheNextLevel()
	{
		using var phone = new Phone("level_2");
		GamePlay.playerStatus = PlayerStatus.finishedEnm;
		// 3.1 s after finishedEnm the black shade is up and the NextLevel button is reachable.
		phone.Wait(3.1f);
		Assert.True(GamePlay.@delegate.gui_blackBg.enabled);
		// A health alert blinking under 20% lies below the shade: one tap is enough.
		GamePlay.@delegate.gui_healthAlert.enabled = true;
		phone.Tap("NextLevel");
		phone.Wait(0.25f);
		// The top door is halfway down at 0.25 s, and level_3 has loaded by 0.55 s.
		Assert.InRange(phone.Object("TopDoor").transform.position.y, 0.3f, 0.7f);
		phone.Wait(0.3f);
		Assert.Equal("level_3", phone.Scene);
		Assert.Equal(3, EnemyManager.@delegate.level);
	}

	[Fact]
	public void PauseMenuSlowsTimeResumesGivesUpAndQuits()
	{
		using (var phone = Play())
		{
			Taps(phone, "Pause");
			Assert.Equal(10, Monitor.gameStatus);
			Assert.Matches("text LivesNeeded: You Need \\d", phone.Show());
			// Pausing slows time to 0.001 rather than stopping it, and Resume restores 1.
			Assert.Equal(0.001f, Time.timeScale);
			// Only events after the latest level_1 load count, so the menu's own interstitial
			// cannot satisfy this check.
			Assert.Contains("ads interstitial shown", Host.Events.Skip(Host.Events.LastIndexOf("-- scene level_1 loaded")));
			Taps(phone, "Resume");
			Assert.Equal(1, Monitor.gameStatus);
			Assert.Equal(1, Time.timeScale);
			Taps(phone, "Pause", "GiveUp");
			phone.Wait(3);
			Assert.Equal("You Loose", Text(phone, "LoseHeading"));
		}
		// Each block boots a fresh phone and level, so the three ways out of the pause menu are
		// tested apart.
		using (var phone = Play())
		{
			Taps(phone, "Pause", "Quit");
			Assert.Equal("Alert!", Text(phone, "QuitAlertHeading"));
			Assert.Equal("You will lose current game progress.", Text(phone, "QuitAlertDescription"));
			Taps(phone, "No");
			Assert.False(phone.Shown("QuitAlertBox"));
			// After No closes the alert, Quit and then Home go to FirstScene with timeScale back
			// at 1.
			Taps(phone, "Quit", "Home");
			Assert.Equal("FirstScene", phone.Scene);
			Assert.Equal(1, Time.timeScale);
		}
		using (var phone = Play())
		{
			Taps(phone, "Pause", "Menu");
			Assert.Equal("FirstScene", phone.Scene);
			// Leaving through Menu stores selectedLevel 2, although the run was on level 1.
			Assert.Equal(2, PlayerPrefs.GetInt("selectedLevel"));
		}
	}

	[Fact]
	public void RestartAndRetryTakeExactlyTheLivesNeededOrOfferAPack()
	{
		using var phone = Play(lives: 2);
		// With requiredKeys at 1, each restart or retry costs one life: 2 → 1 → 0. The third try
		// finds none.
		Monitor.requiredKeys = 1;
		GamePlay before = GamePlay.@delegate;
		Taps(phone, "Pause", "Restart");
		Assert.Equal(1, PlayerPrefs.GetInt("remainingLives"));
		Assert.Equal("level_1", phone.Scene);
		// A new GamePlay instance shows the scene was reloaded, not reset in place.
		Assert.NotSame(before, GamePlay.@delegate);

		phone.Wait(1);
		before = GamePlay.@delegate;
		Taps(phone, "Instructions", "Pause", "Quit", "Retry");
		Assert.Equal(0, PlayerPrefs.GetInt("remainingLives"));
		Assert.NotSame(before, GamePlay.@delegate);

		phone.Wait(1);
		Taps(phone, "Instructions", "Pause", "Quit", "Retry");
		// With 0 lives the 6-life pack at $0.99 is offered. Raising requiredKeys to 10 switches
		// the offer to the 12-life pack at $2.99.
		Assert.Equal("Not Enough Lifes!", Text(phone, "AlertHeading"));
		Assert.Equal("Buy 6 lifes for $0.99?", Text(phone, "AlertDescription"));
		Taps(phone, "No");
		Monitor.requiredKeys = 10;
		Taps(phone, "Restart");
		Assert.Equal("Buy 12 lifes for $2.99?", Text(phone, "AlertDescription"));
		Taps(phone, "Buy");
		// No test payment was arranged, so billing answers unpaid.
		Assert.Contains(Host.Events, e => e.StartsWith("billing purchase") && e.EndsWith("unpaid"));
	}

	[Fact]
	public void LowAmmoHaltsBuysWithCashAndResumesAfterTheCountdown()
	{
		using var phone = Play(bullets: 5, cash: 100);
		phone.Device.Press("Fire");
		// Fire is held until alertStatus reaches 9. Five bullets run out well within Until's
		// limit.
		Until(() => Monitor.alertStatus == 9);
		phone.Device.Release("Fire");
		Assert.Equal(PlayerStatus.tempHalt, GamePlay.playerStatus);
		Assert.Equal("Low Ammo!", Text(phone, "Alert444Heading"));
		// The offer is 90 bullets for 60. With 100 cash the purchase succeeds, and the balance
		// drops by exactly 60.
		Assert.Equal("You are running out of bullets.\nBuy 90 bullets for 60", Text(phone, "Alert444Description"));
		int cash = PlayerPrefs.GetInt("availableBalance");
		Taps(phone, "Buy");
		Assert.Equal("Successful Purchase !", Text(phone, "Alert555Heading"));
		Assert.Equal(90, PlayerPrefs.GetInt("availableBullets_1"));
		Assert.Equal(cash - 60, PlayerPrefs.GetInt("availableBalance"));
		phone.Tap("OK");
		string count = "";
		// A text is appended only when it differs from the end of what was collected. The
		// countdown 3, 2, 1, G0 ! therefore joins into "321G0 !", however many frames each step
		// lasts.
		for (int f = 0; f < 150; f++, Host.Frame())
			if (Monitor.delegateObject.resumeText.enabled && !count.EndsWith(Monitor.delegateObject.resumeText.text)) count += Monitor.delegateObject.resumeText.text;
		Assert.Equal("321G0 !", count);
		Assert.Equal(PlayerStatus.actived, GamePlay.playerStatus);
		Assert.Equal(0, Monitor.alertStatus);
	}

	[Fact]
	public void ExactlyEnoughCashIsRefusedAndCurrencyIsOffered()
	{
		using var phone = Play(bullets: 5);
		phone.Device.Press("Fire");
		Until(() => Monitor.alertStatus == 9);
		phone.Device.Release("Fire");
		// A balance equal to the 60 price is refused. The currency offer appears, and neither
		// balance nor bullets change.
		PlayerPrefs.SetInt("availableBalance", 60);
		Taps(phone, "Buy");
		Assert.Equal("Purchase  Currency !", Text(phone, "Alert666Heading"));
		Assert.Equal(60, PlayerPrefs.GetInt("availableBalance"));
		Assert.Equal(0, PlayerPrefs.GetInt("availableBullets_1"));
		Taps(phone, "Buy");
		Assert.Contains(Host.Events, e => e.StartsWith("billing purchase") && e.EndsWith("unpaid"));
	}

	[Fact]
	public void EachStatusShowsItsOnePanelAndTheDoorsMove()
	{
		using var phone = new Phone();
		Monitor m = Monitor.delegateObject;
		Transform[] alerts = { m.responseAlert, m.responseAlert222, m.responseAlert333, m.responseAlert444, m.responseAlert555, m.responseAlert666 };
		for (int i = 0; i < alerts.Length; i++)
		{
			// Each even alertStatus from 2 to 12 is consumed in one frame and becomes the odd
			// value after it (2 → 3 … 12 → 13). Only the matching alert panel and the black
			// background are shown.
			Monitor.alertStatus = 2 + 2 * i;
			Host.Frame();
			Assert.Equal(3 + 2 * i, Monitor.alertStatus);
			Assert.Equal(Only(i, alerts.Length), Shown(alerts));
			Assert.True(m.blackBg.gameObject.activeSelf);
		}
		// Status 1 shows the loading text with no alert. Status 0 hides both the loading text and
		// the background.
		Monitor.alertStatus = 1;
		Host.Frame();
		Assert.True(phone.Shown("LoadingText"));
		Assert.Equal(Only(-1, alerts.Length), Shown(alerts));
		Monitor.alertStatus = 0;
		Host.Frame();
		Assert.False(phone.Shown("LoadingText") || phone.Shown("BlackBg"));

		Transform[] menus = { m.gameplayInterface, m.pauseMenu, m.gameWinMenu, m.gameLooseMenu };
		// gameStatus 1, 10, 21 and 23 each show exactly one of the four menus, in the listed
		// order.
		int[] statuses = { 1, 10, 21, 23 };
		for (int i = 0; i < menus.Length; i++)
		{
			Monitor.gameStatus = statuses[i];
			Host.Frame();
			Assert.Equal(Only(i, menus.Length), Shown(menus));
		}

		m.closeDoor();
		phone.Wait(0.6f);
		// Closed, both frames meet at (480, 320). Open, they sit 960 to either side, at -480 and
		// 1440.
		Assert.Equal(new Vector3(480, 320, 0), m.leftFrame.position);
		Assert.Equal(new Vector3(480, 320, 0), m.rightFrame.position);
		m.openDoor();
		phone.Wait(0.6f);
		Assert.Equal(new Vector3(-480, 320, 0), m.leftFrame.position);
		Assert.Equal(new Vector3(1440, 320, 0), m.rightFrame.position);
	}

	[Fact]
	public void MonitorMusicAndLivesStaySingleAcrossLoads()
	{
		using var phone = new Phone();
		foreach (string scene in new[] { "HelpScene", "GunSelection", "AreaScene", "level_1", "FirstScene" })
		{
			// The copies that destroy themselves in Awake are gone as soon as the scene is loaded.
			Application.LoadLevel(scene);
			Host.Frame();
			Assert.Equal(scene, phone.Scene);
			// Each persistent kind must exist exactly once after every load, including the return
			// to FirstScene.
			foreach (Type t in new[] { typeof(Monitor), typeof(MusicPlayingScript), typeof(MusicPlayer), typeof(LiveScript) })
				Assert.Single(Host.Objects, o => o.GetComponent(t) != null);
		}
	}

	[Fact]
	public void GameOverWritesTheTimes()
	{
		using var phone = new Phone();
		// Times are in hundredths. 12345 is 123.45 s, written 02:03:45, and 6007 is 60.07 s,
		// written 01:00:07.
		Monitor.timeTaken = 12345;
		Monitor.prevTimeTaken = 6007;
		Monitor.finalLabel = "Enemies Killed 3";
		Monitor.gameStatus = 21;
		// Two frames take status 21 to 22 and write both texts.
		Host.Frames(2);
		Assert.Equal(22, Monitor.gameStatus);
		Assert.Equal("Time Taken: 02:03:45", Text(phone, "TimeTaken"));
		Assert.Equal("Enemies Killed 3\nPrevious Best Time: 01:00:07", Text(phone, "Stats"));
	}
}
