/*
 * Plays whole levels through a simulated phone. Each test starts from Level, drives touches and
 * presses on phone.Device, moves time on with phone.Wait or Host.Frame, then checks the game's
 * static state, objects found by name in Host.Objects, PlayerPrefs and the strings in Host.Events.
 * The tests build their moves from Aim, Shoot, Hit and FireUntil; Hit skips aiming and hands a ray
 * straight to the player's shot handler. The ammo checks expect the prefs to hold clip plus
 * reserve, so 100 stored reads "30/70".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CombatTests
{
	/// A level played with the gun as the shop leaves it in the prefs; the random numbers start
	/// afresh with the level, so its waves come the same way each run.
	static Phone Level(int n, int stored = 100)
	{
		var phone = new Phone();
		Phone.Gun(stored);
		// Seeding before the scene loads puts every random roll of the level, from loading on, on
		// the same sequence.
		UnityEngine.Random.InitState(n);
		Host.LoadScene("level_" + n);
		// One second lets the level start up before the caller reads its objects.
		phone.Wait(1);
		return phone;
	}
	static GamePlay Player => GamePlay.@delegate;
	static ShooterGameCamera Cam => Player.camerScriptObj;
	static string Ammo => Monitor.delegateObject.text_bulletInfo.text;
	static string KillLabel => Host.Objects.First(o => o.name == "EnemiesKilled").GetComponent<Text>().text;
	/// <summary>
	/// Only root objects are scanned, so an Enemy component on a child object is not listed.
	/// </summary>
	static IEnumerable<Enemy> Enemies => Host.Objects.Where(o => o.transform.parent == null).Select(o => o.GetComponent<Enemy>()).Where(e => e != null);
	/// <summary>
	/// Pop-up score labels are the "Score" texts whose parent is a spawned "ScoreLabel(Clone)",
	/// which keeps other texts named Score out.
	/// </summary>
	static IEnumerable<string> Labels => Host.Objects.Where(o => o.name == "Score" && o.transform.parent.name == "ScoreLabel(Clone)").Select(o => o.GetComponent<Text>().text);
	/// <summary>
	/// Whole event strings are matched, so only one-shots played on the object named Player count.
	/// </summary>
	static int Sounds(string clip) => Host.Events.Count(e => e == "audio one-shot " + clip + " on Player");

	/// <summary>
	/// Polls every quarter second until find yields non-null or time runs out. find is called twice
	/// more afterwards, so it must answer the same on consecutive calls. Callers pass yes/no
	/// conditions by returning Player or null, because T must be a Unity object.
	/// </summary>
	static T WaitFor<T>(Phone phone, Func<T> find, float seconds = 30) where T : UnityEngine.Object
	{
		for (float t = 0; t < seconds && find() == null; t += 0.25f) phone.Wait(0.25f);
		Assert.NotNull(find());
		return find();
	}

	/// Swipes the sitting player's aim so that the standing camera's screen centre falls on p.
	static void Aim(Phone phone, Vector3 p)
	{
		// A pivot x at or below zero takes the left-hand shooting offset; otherwise the right-hand
		// one is used.
		Vector3 pivot = Cam.pivotOffset.x <= 0 ? Cam.pivotOffsetShootLeftHand : Cam.pivotOffsetShootRightHand;
		float yaw = Cam.angleH, pitch = 0;
		// The pivot is rotated by the yaw being solved, so each round re-aims from the shoulder
		// that the previous yaw gives; four rounds let the yaw settle.
		for (int i = 0; i < 4; i++)
		{
			Vector3 d = p - (Player.transform.position + Quaternion.Euler(0, yaw, 0) * pivot);
			yaw = Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg;
			pitch = Mathf.Atan2(d.y, new Vector2(d.x, d.z).magnitude) * Mathf.Rad2Deg;
		}
		// One degree takes 2.5 swipe units: swiping (50, 25) below reads as angles (20, 10).
		phone.Device.Swipe((yaw - Cam.angleH) * 2.5f, (pitch - Cam.angleV) * 2.5f);
	}

	static void Shoot(Phone phone, Vector3 at)
	{
		Aim(phone, at);
		phone.Device.Press("Fire");
		phone.Wait(0.5f);
		phone.Device.Release("Fire");
		phone.Wait(0.6f);
	}

	/// A shot's report as the tracer's ray gives it, from the camera straight onto the object.
	static void Hit(GameObject g)
	{
		Vector3 c = Camera.main.transform.position;
		// The ray runs from the camera to the centre of the collider's bounds, and the test fails
		// if it misses within 1000 units.
		Assert.True(g.collider.Raycast(new Ray(c, g.collider.bounds.center - c), out RaycastHit hit, 1000));
		Player.SendCollisionDetails(hit, new Ray(c, hit.point - c));
	}

	[Fact]
	public void HoldingFireStandsZoomsAndShootsAtTheGunsRate()
	{
		using var phone = Level(1);
		// Only the first of the five gun models shows at the start.
		Assert.Equal(new[] { true, false, false, false, false }, Player.gunsArray.Select(g => g.renderer.enabled));
		// The instructions screen holds the wave back until it is tapped, as the tutorial test
		// shows.
		phone.Tap("Instructions");
		phone.Device.Press("Fire");
		phone.Wait(0.3f);
		Assert.Equal(1, Player.animationStatus);
		for (int i = 0; i < 30 && Sounds("sound_Shoot") == 0; i++) Host.Frame();
		Assert.True(Player.muzzleFlashArray[0].gameObject.activeSelf);
		phone.Wait(1);
		Assert.Equal(30, Camera.main.fieldOfView, 3);
		Assert.Equal(7, Sounds("sound_Shoot"));
		// Each shot comes off the stored count at once: 100 - 7 = 93.
		Assert.Equal(93, PlayerPrefs.GetInt("availableBullets_1"));
		Assert.Contains(Host.Objects, o => o.name == "Tracer(Clone)");
		Assert.Contains(Host.Objects, o => o.name == "Hole(Clone)");
		phone.Device.Swipe(50, 25);
		Assert.Equal(20, Cam.angleH, 3);
		Assert.Equal(10, Cam.angleV, 3);
		phone.Device.Swipe(-200, -100);
		// From (20, 10), the second swipe would reach (-60, -30); the angles stop at -30
		// horizontally and -20 vertically.
		Assert.Equal((-30f, -20f), (Cam.angleH, Cam.angleV));
		phone.Device.Release("Fire");
		phone.Wait(0.3f);
		Assert.Equal(0, Player.animationStatus);
		Assert.Equal(60, Camera.main.fieldOfView, 3);
		int shots = Sounds("sound_Shoot");
		// The clip loses every shot, while the reserve stays at 70 = 100 stored - 30 in the clip.
		Assert.Equal((30 - shots) + "/70", Ammo);
		Assert.Equal(100 - shots, PlayerPrefs.GetInt("availableBullets_1"));
		phone.Device.Press("BackCam");
		phone.Wait(0.1f);
		// While BackCam is held the camera yaw reads 150; after release it reads 330, a half turn
		// away.
		Assert.Equal(150, Camera.main.transform.eulerAngles.y, 1);
		phone.Device.Release("BackCam");
		Assert.Equal(330, Camera.main.transform.eulerAngles.y, 1);

		// A finger that slides off Fire, stays in the fire zone and lifts stops the gun.
		Host.TouchDown(0, Host.ScreenPoint(phone.Object("Fire")).Value);
		phone.Wait(0.5f);
		Host.TouchMove(0, new Vector2(900, 300));
		Host.Frame();
		Host.TouchUp(0);
		phone.Wait(0.5f);
		// isFired is back at 0, so lifting anywhere ends the burst, not only lifting over the
		// button.
		Assert.Equal(0, FireBullets.isFired);
	}

	[Fact]
	public void AHeadShotKillsWithAHeadShotLabel()
	{
		using var phone = Level(1);
		phone.Tap("Instructions");
		Enemy enemy = WaitFor(phone, () => Enemies.FirstOrDefault(e => e.enemyStatus == EnemyStatus.actived));
		Shoot(phone, enemy.neckForType2.position);
		Assert.Equal(1, EnemyManager.enemiesKilled);
		Assert.Contains("Head shot", Labels);
		Assert.Equal(1, Sounds("sound_headShot"));
		Assert.Contains(Host.Objects, o => o.name == "SoldierRagdoll(Clone)");
		Assert.Equal("Enemies Killed : 1/3", KillLabel);
	}

	[Fact]
	public void ReloadRefillsTheClipAndAnEmptyClipReloadsByItself()
	{
		using var phone = Level(2);
		Image bar = Monitor.delegateObject.image_loadingEffect;
		// With a full clip the reload button is off; two shots turn it on.
		Assert.False(Monitor.delegateObject.rawImg_ReloadButton.enabled);
		phone.Device.Press("Fire");
		phone.Wait(0.5f);
		phone.Device.Release("Fire");
		phone.Wait(0.6f);
		Assert.Equal("28/70", Ammo);
		Assert.True(Monitor.delegateObject.rawImg_ReloadButton.enabled);
		phone.Tap("Reload");
		phone.Wait(1);
		// One second in, the fill is near half, so a reload takes about two seconds, and 2.2 s in
		// all sees it finished.
		Assert.InRange(bar.fillAmount, 0.4f, 0.6f);
		phone.Wait(1.2f);
		// The two spent bullets come out of the reserve: 70 - 2 = 68.
		Assert.Equal("30/68", Ammo);
		Assert.Equal(0, bar.fillAmount);
		Assert.Equal(Cam.pivotOffsetSitLeftSide, Cam.pivotOffset);
		phone.Device.Press("Fire");
		phone.Wait(6);
		// Six seconds of held fire empty the clip, and loading starts by itself while Fire is
		// still down.
		Assert.Equal(PlayerStatus.gunLoading, GamePlay.playerStatus);
		Assert.Equal("0/68", Ammo);
		phone.Wait(2.2f);
		Assert.Equal("30/38", Ammo);
		// The prefs keep clip plus reserve: 0 + 68 before the automatic reload and 30 + 38 after
		// it.
		Assert.Equal(68, PlayerPrefs.GetInt("availableBullets_1"));
		phone.Device.Release("Fire");
	}

	[Fact]
	public void RightAndLeftRunThePlayerToTheOtherCover()
	{
		using var phone = Level(1);
		phone.Tap("Instructions");
		// The player starts behind the left cover at x = -3, so only Right is on.
		Assert.False(Player.leftBtn.enabled);
		phone.Tap("Right");
		Assert.Equal(PlayerStatus.plrRunning, GamePlay.playerStatus);
		Assert.False(Player.rightBtn.enabled);
		phone.Wait(1.5f);
		Assert.Equal(3, Player.transform.position.x, 3);
		// At the right cover the player is mirrored on x and the camera takes the right-side
		// sitting offset.
		Assert.Equal(-1, Player.transform.localScale.x);
		Assert.Equal(Cam.pivotOffsetSitRightSide, Cam.pivotOffset);
		Assert.True(Player.leftBtn.enabled);
		Assert.Equal(PlayerStatus.actived, GamePlay.playerStatus);
		phone.Tap("Left");
		phone.Wait(1.5f);
		Assert.Equal(-3, Player.transform.position.x, 3);
		Assert.Equal(Cam.pivotOffsetSitLeftSide, Cam.pivotOffset);
		Assert.True(Player.rightBtn.enabled);
	}

	[Fact]
	public void SoldiersTakeFreeCoverPointsAndTheKillLabelStartsAtNone()
	{
		using var phone = Level(1);
		// A point held before the wave (the first one the spawner picks) must be passed over.
		Transform held = EnemyManager.@delegate.enmCoverPtArray[1];
		// A point tagged full before the wave counts as taken for the spawner.
		held.tag = "full";
		phone.Tap("Instructions");
		// Player is returned only to give WaitFor a non-null Unity object once three soldiers are
		// active.
		WaitFor(phone, () => Enemies.Count(e => e.enemyStatus == EnemyStatus.actived) == 3 ? Player : null);
		Enemy[] soldiers = Enemies.ToArray();
		Assert.Equal(3, soldiers.Select(e => e.enmTargetPoint).Distinct().Count());
		Assert.DoesNotContain(held, soldiers.Select(e => e.enmTargetPoint));
		Assert.All(soldiers, e => Assert.Equal("full", e.enmTargetPoint.tag));
		// Scaling by (1, 0, 1) drops the height, so each soldier must stand on his point's x and
		// z.
		Assert.All(soldiers, e => Assert.Equal(Vector3.zero, Vector3.Scale(e.transform.position - e.enmTargetPoint.position, new Vector3(1, 0, 1))));
		Assert.Equal("Enemies Killed : 0/3", KillLabel);

		// With every point taken, a soldier who wants to move stays where he is and fights on.
		foreach (Transform p in EnemyManager.@delegate.enmCoverPtArray) p.tag = "full";
		phone.Wait(10);
		var fought = new HashSet<Enemy>();
		// Over 180 frames, each of the three soldiers must be seen active at least once.
		for (int f = 0; f < 180; f++, Host.Frame()) fought.UnionWith(soldiers.Where(e => e.enemyStatus == EnemyStatus.actived));
		Assert.Equal(3, fought.Count);
	}

	[Fact]
	public void SoldiersBombersAndBotsWearDownCoverAndPlayer()
	{
		using var phone = Level(8);
		float health = 1, biggestDrop = 0;
		GameObject bot = null;
		// At most a hundred quarter seconds (25 s), ending early once the player is deactivated.
		for (int i = 0; i < 100 && GamePlay.playerStatus != PlayerStatus.deActived; i++)
		{
			phone.Wait(0.25f);
			// Keeps the largest loss between two samples; below, one step must take a third or
			// more.
			biggestDrop = Math.Max(biggestDrop, health - Player.healthFraction);
			health = Player.healthFraction;
			// The first bot seen is kept, so its later destruction can still be checked.
			bot = bot ?? Host.Objects.FirstOrDefault(o => o.name == "Bot(Clone)");
		}
		Assert.Contains(Host.Objects, o => o.GetComponent<PlayerCoverPointHealth>() is PlayerCoverPointHealth c && c.health < 5);
		Assert.True(health < 1);
		Assert.InRange(biggestDrop, 0.33f, 1);
		Assert.NotNull(bot?.transform);
		// Unity's == null turns true once the object is destroyed; with totalBotsKilled at 0, the
		// player did not shoot it.
		Assert.True(bot == null);
		Assert.Equal(0, EnemyManager.totalBotsKilled);

		// A repaired cover takes hits and breaks again.
		PlayerCoverPointHealth cover = Host.Objects.Select(o => o.GetComponent<PlayerCoverPointHealth>()).First(c => c != null);
		cover.DamageCover(10);
		cover.RepairShield();
		cover.DamageCover(2);
		Assert.Equal(6, cover.health);
	}

	[Fact]
	public void TutorialsStartTheLevelAndExplainGrenadesAndBots()
	{
		using (Phone phone = Level(1))
		{
			phone.Wait(3);
			// Three seconds in, with the instructions still up, no enemy has spawned.
			Assert.Empty(Enemies);
			phone.Tap("Instructions");
			Assert.False(phone.Object("Instructions").GetComponent<GUITexture>().enabled);
			WaitFor(phone, () => Enemies.FirstOrDefault(), 2);
		}
		using (Phone phone = Level(5))
		{
			WaitFor(phone, () => Player.text_Alert.enabled ? Player.text_Alert : null, 15);
			Assert.StartsWith("When you see a grenade", Player.text_Alert.text);
			Assert.True(Player.gui_bomb.enabled);
			WaitFor(phone, () => Player.gui_indicator.enabled ? Player.gui_indicator : null, 1);
			// While the grenade indicator shows, the Fire button is hidden.
			Assert.False(phone.Object("Fire").GetComponent<GUITexture>().enabled);
		}
		using (Phone phone = Level(8))
		{
			WaitFor(phone, () => Player.text_Alert.enabled ? Player.text_Alert : null, 20);
			Assert.StartsWith("When you see a Bot", Player.text_Alert.text);
		}
	}

	[Fact]
	public void LevelTenSendsSnipersAndFlyingBotsThatShootAndReturnToThePool()
	{
		using var phone = Level(10);
		bool bombShown = false;
		FlyingBots bot = null;
		// Runs up to 45 s at 60 frames a second, or until the first flying bot's point light is
		// on.
		for (int f = 0; f < 60 * 45 && !(bot != null && bot.pointLight.gameObject.activeSelf); f++)
		{
			Host.Frame();
			// Dodging as the hints teach: change cover when a grenade indicator shows or a bot comes close.
			bool danger = Player.gui_bomb.enabled && !bombShown || Host.Objects.Any(o => o.name == "Bot(Clone)" && Vector3.Distance(o.transform.position, Player.transform.position) < 3);
			bombShown = Player.gui_bomb.enabled;
			// Taps whichever move button is on; with both off the player is running and nothing is
			// tapped.
			if (danger && (Player.leftBtn.enabled || Player.rightBtn.enabled)) phone.Tap(Player.leftBtn.enabled ? "Left" : "Right");
			bot = bot ?? Host.Objects.Select(o => o.GetComponent<FlyingBots>()).FirstOrDefault(b => b != null && b.tag == "flyingBot_1");
		}
		Assert.True(bot.pointLight.gameObject.activeSelf);
		Assert.Contains(EnemyManager.@delegate.flyingBotsCoverPointArray, p => p.tag == "full");
		Assert.StartsWith("Skywrath", Player.text_Alert.text);
		Assert.Contains(Host.Objects, o => o.name == "Laser" && o.activeInHierarchy);
		Assert.Contains(EnemyManager.@delegate.topEnmCoverPtArray, p => p.tag == "full");
		for (int i = 0; i < 3; i++) Hit(bot.gameObject);
		Assert.Equal("flyingBot_0", bot.tag);
		// The killed bot is parked at x = -500 with its tag back to flyingBot_0. About three
		// seconds later its health is back to 3 and spawnFlyBots reads 1.
		Assert.Equal(-500, bot.transform.position.x);
		Assert.Equal(0, FlyingBots.countAvailableFlyBots);
		Assert.Equal(0, EnemyManager.@delegate.spawnFlyBots);
		phone.Wait(3.1f);
		Assert.Equal(3, bot.enmHealth);
		Assert.Equal(1, EnemyManager.@delegate.spawnFlyBots);

		// The low-ammo halt freezes the sniper too, and the resume wakes him again.
		Enemy sniper = Enemies.First(e => e.enmType == 0);
		// With no stored bullets, the level halts on the low-ammo offer within a second and the
		// sniper freezes. The cash set here lets Buy and OK resume the level.
		PlayerPrefs.SetInt("availableBullets_1", 0);
		PlayerPrefs.SetInt("availableBalance", 1000);
		phone.Wait(1);
		Assert.False(sniper.animator.enabled);
		phone.Tap("Buy");
		phone.Wait(0.1f);
		phone.Tap("OK");
		phone.Wait(2.5f);
		Assert.True(sniper.animator.enabled);
	}

	[Fact]
	public void AFlyingBotKilledOnItsWayStaysDead()
	{
		using var phone = Level(10);
		FlyingBots bot = WaitFor(phone, () => Host.Objects.Select(o => o.GetComponent<FlyingBots>()).FirstOrDefault(b => b != null && b.tag == "flyingBot_1"), 40);
		for (int i = 0; i < 3; i++) Hit(bot.gameObject);
		phone.Wait(5);
		// Status -1 and the parked spot still hold five seconds on, so the bot does not finish its
		// flight.
		Assert.Equal(-1, bot.status);
		Assert.Equal(-500, bot.transform.position.x);
	}

	[Fact]
	public void AFlyingBotPoolSmallerThanItsPointsSpawnsWhatItHas()
	{
		using var phone = Level(10);
		EnemyManager m = EnemyManager.@delegate;
		// The pool shrinks to one bot while the level keeps all its points.
		m.flyingBotsArray = new[] { m.flyingBotsArray[0] };
		// The second spawn finds the one pooled bot busy: nothing spawns and the game goes on.
		int Tries() => Host.Events.Count(e => e == "log: StillC");
		// Task.Run bounds the wait to 60 real seconds, while the loop gives up after 90 game
		// seconds.
		Assert.True(Task.Run(() => { for (int t = 0; t < 90 && Tries() < 2; t++) phone.Wait(1); }).Wait(TimeSpan.FromSeconds(60)));
		Assert.Equal(2, Tries());
		Assert.Equal(PlayerStatus.actived, GamePlay.playerStatus);
		Assert.Equal(1, FlyingBots.countAvailableFlyBots);
	}

	/// <summary>
	/// Holds Fire until the given count of shot sounds is reached, within 1200 frames, then waits
	/// for the last shot to settle.
	/// </summary>
	static void FireUntil(Phone phone, int shots)
	{
		phone.Device.Press("Fire");
		for (int f = 0; f < 1200 && Sounds("sound_Shoot") < shots; f++) Host.Frame();
		phone.Device.Release("Fire");
		phone.Wait(0.6f);
	}

	[Fact]
	public void ChangeGunLoadsAFullClipOrAllThatIsStored()
	{
		// With 0 stored, the level still starts with 50 bullets: 30 in the clip and 20 in reserve.
		using var phone = Level(2, stored: 0);
		Assert.Equal("30/20", Ammo);
		Assert.Equal(50, PlayerPrefs.GetInt("availableBullets_1"));
		PlayerPrefs.SetInt("availableBullets_3", 95);
		PlayerPrefs.SetInt("clipSize_3", 30);
		// Gun 3 fills its 30 clip from 95, leaving 65.
		Player.ChangeGun(3);
		Host.Frame();
		Assert.Equal("30/65", Ammo);
		PlayerPrefs.SetInt("availableBullets_4", 20);
		PlayerPrefs.SetInt("clipSize_4", 30);
		// Gun 4 holds only 20, fewer than a clip, so all 20 go in and none are left.
		Player.ChangeGun(4);
		Host.Frame();
		Assert.Equal("20/0", Ammo);
		Player.ChangeGun(0);
		Host.Frame();
		Assert.Equal("30/20", Ammo);
		Assert.Equal(Player.gunsArray[0], Player.playerGun);
	}

	[Fact]
	public void ManualReloadTopsUpAndAutomaticReloadTakesWhatIsLeft()
	{
		using (Phone phone = Level(2, stored: 40))
		{
			// From 40 the split is 30 + 10, and 18 shots leave 12 in the clip.
			FireUntil(phone, 18);
			Assert.Equal("12/10", Ammo);
			// A manual reload moves all 10 reserve bullets in, though the clip stays short of 30.
			phone.Tap("Reload");
			phone.Wait(2.2f);
			Assert.Equal("22/0", Ammo);
			Assert.Equal(22, PlayerPrefs.GetInt("availableBullets_1"));
		}
		using (Phone phone = Level(2, stored: 35))
		{
			// From 35 the split is 30 + 5; emptying the clip loads the last 5 by itself.
			FireUntil(phone, 30);
			phone.Wait(2.2f);
			Assert.Equal("5/0", Ammo);
			Assert.Equal(5, PlayerPrefs.GetInt("availableBullets_1"));
		}
	}

	[Fact]
	public void ShotsActByWhatTheyHit()
	{
		using var phone = Level(8);
		Enemy enemy = WaitFor(phone, () => Enemies.FirstOrDefault(e => e.enemyStatus == EnemyStatus.actived && e.enmType == 1));
		Hit(enemy.gameObject);
		phone.Wait(0.2f);
		// One body hit leaves the bar at 0.8, a fifth gone, and shows the bar.
		Assert.Equal(0.8f, enemy.healthBar.localScale.x, 3);
		Assert.True(enemy.healthBar.parent.gameObject.activeSelf);
		Assert.Matches(@"^\+ \d+$", Labels.Single());
		Assert.Equal(Monitor.score, PlayerPrefs.GetInt("availableBalance"));
		// Each body hit scores around the soldier's own 10 points, however often he is hit.
		for (int i = 0; i < 3; i++) { Hit(enemy.gameObject); phone.Wait(0.2f); }
		// Substring(2) skips the "+ " prefix of each label.
		Assert.All(Labels, l => Assert.InRange(int.Parse(l.Substring(2)), 7, 15));
		Hit(enemy.neckForType2.gameObject);
		phone.Wait(0.3f);
		Assert.Equal(1, EnemyManager.enemiesKilled);
		Assert.Contains("Head shot", Labels);

		Hit(phone.Object("Wall"));
		Assert.Equal(1, Sounds("sound_wall"));
		// The first hole takes the wall material; the ground plays the wall sound too.
		Assert.Equal(Player.wallHoleMaterial, Host.Objects.Single(o => o.name == "Hole(Clone)").renderer.material);
		Hit(phone.Object("Ground"));
		Assert.Equal(2, Sounds("sound_wall"));
		Hit(phone.Object("Container"));
		Assert.Equal(1, Sounds("sound_metal1"));
		Assert.Equal(Player.metalHoleMaterial, Host.Objects.Last(o => o.name == "Hole(Clone)").renderer.material);
		GameObject barricade = phone.Object("Barricade");
		// Five hits break the barricade, turning off both its collider and its renderer.
		for (int i = 0; i < 5; i++) Hit(barricade);
		Assert.False(barricade.collider.enabled || barricade.renderer.enabled);

		Bots bot = WaitFor(phone, () => Host.Objects.Select(o => o.GetComponent<Bots>()).FirstOrDefault(b => b != null && b.transform.parent == null));
		phone.Wait(0.1f);
		Hit(bot.gameObject);
		// One hit leaves the bot at 2; two more destroy it and count one bot kill.
		Assert.Equal(2, bot.health);
		Hit(bot.gameObject);
		Hit(bot.gameObject);
		phone.Wait(0.2f);
		Assert.True(bot == null);
		Assert.Equal(1, EnemyManager.totalBotsKilled);

		Enemy near = WaitFor(phone, () => Enemies.FirstOrDefault(e => e.blastableFlag == 1));
		// A soldier crouching with his collider off has not left the drum's reach.
		near.collider.enabled = false;
		Host.Frame();
		Assert.Equal(1, near.blastableFlag);
		near.collider.enabled = true;
		int killed = EnemyManager.enemiesKilled;
		GameObject drum = phone.Object("Drum");
		// Five hits blow up the drum, which removes the nearby soldier and adds one kill.
		for (int i = 0; i < 5; i++) Hit(drum);
		phone.Wait(0.3f);
		Assert.False(drum.renderer.enabled);
		Assert.True(near == null);
		Assert.Equal(killed + 1, EnemyManager.enemiesKilled);
	}

	[Fact]
	public void OneCoverPointIsAlwaysKeptFree()
	{
		using var phone = Level(4);
		int most = 0;
		var firstPoint = new Dictionary<Enemy, Transform>();
		bool moved = false;
		for (int i = 0; i < 120; i++)
		{
			phone.Wait(0.25f);
			// In each sample, the count of points tagged full must equal Enemy.availableEnemy.
			int full = EnemyManager.@delegate.enmCoverPtArray.Count(c => c.tag == "full");
			most = Math.Max(most, full);
			Assert.Equal(Enemy.availableEnemy, full);
			// Records each type 1 soldier's first point and notes whether he later holds a
			// different one.
			foreach (Enemy e in Enemies.Where(e => e.enmType == 1))
				if (firstPoint.TryGetValue(e, out Transform p)) moved |= p != e.enmTargetPoint;
				else firstPoint[e] = e.enmTargetPoint;
		}
		Assert.Equal(3, most);
		Assert.True(moved);
	}

	[Fact]
	public void TheLastSoldierKilledEndsTheLevelAndBotsDoNotCount()
	{
		using var phone = Level(2);
		EnemyManager.spawnEnemyFlag = 0;
		// Five kills of type 2 leave the level running; only the fourth type 1 kill wins it,
		// reading 4/4.
		for (int i = 0; i < 5; i++) EnemyManager.@delegate.CountEnemiesKilled(2);
		for (int i = 0; i < 3; i++) EnemyManager.@delegate.CountEnemiesKilled(1);
		phone.Wait(0.1f);
		Assert.Equal(PlayerStatus.actived, GamePlay.playerStatus);
		EnemyManager.@delegate.CountEnemiesKilled(1);
		phone.Wait(0.1f);
		Assert.Equal(PlayerStatus.win, GamePlay.playerStatus);
		Assert.Equal("Enemies Killed : 4/4", KillLabel);
		phone.Wait(2.5f);
		Assert.Equal(40, Camera.main.fieldOfView, 1);
	}

	[Fact]
	public void AGrenadeLandsWhereThePlayerWasWhenItWasThrown()
	{
		using var phone = Level(5);
		WaitFor(phone, () => Player.text_Alert.enabled ? Player.text_Alert : null, 15);
		Enemy bomber = Enemies.Single(e => e.enmType == 2);
		Vector3 old = Player.transform.position;
		phone.Tap("Right");
		Assert.False(Player.text_Alert.enabled || Player.gui_indicator.enabled || Player.gui_bomb.enabled);
		Assert.True(phone.Object("Fire").GetComponent<GUITexture>().enabled);
		GameObject blast = WaitFor(phone, () => Host.Objects.FirstOrDefault(o => o.name == "GrenadeBlast(Clone)"), 3);
		// The blast lands 0.5 above where the player stood at the throw, and the player who moved
		// keeps full health.
		Assert.Equal(old + new Vector3(0, 0.5f, 0), blast.transform.position);
		phone.Wait(0.5f);
		Assert.Equal(1, Player.healthFraction);
		Player.ThrowbombFrom(bomber.bombSpawnPoint.position, Player.transform.position);
		phone.Wait(3);
		// A grenade thrown at the player's spot takes a third of his health.
		Assert.Equal(2 / 3f, Player.healthFraction, 3);

		// A long throw halted twice by the low-ammo offer lands once the level runs again.
		Player.ThrowbombFrom(bomber.bombSpawnPoint.position + new Vector3(0, 0, 30), Player.transform.position);
		GameObject grenade = Host.Objects.Last(o => o.GetComponent<BombThrow>() != null);
		PlayerPrefs.SetInt("availableBalance", 1000);
		for (int halt = 0; halt < 2; halt++)
		{
			PlayerPrefs.SetInt("availableBullets_1", 0);
			phone.Wait(1);
			phone.Tap("Buy");
			phone.Wait(0.1f);
			phone.Tap("OK");
			phone.Wait(2.1f);
		}
		// The grenade still exists after both halts; five more seconds see it gone.
		Assert.False(grenade == null);
		phone.Wait(5);
		Assert.True(grenade == null);
	}
}
