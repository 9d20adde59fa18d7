// The combat levels level_1 … level_20: one builder for every N, as the host's part. The player faces +z
// from the left of two covers; enemies run from the far spawn points to cover points across the yard,
// snipers appear on the top points from level 3, bombers join from level 5, bots from 8, flying bots
// from 10. Level 1 starts behind the instruction screen.
using System;
using UnityEngine;
using B = Build;

public static class LevelScene
{
	const float W = Common.W, H = Common.H;

	/// <summary>
	/// Builds one whole level_N scene; Game wraps this in Build.FillArt, which then gives every art
	/// field left unset here a placeholder. Common.Build runs first so that the Monitor canvas and
	/// the shared objects exist before this level's objects are made. LevelMenus.Build comes after
	/// the EnemyManager, because the next-level button needs it.
	/// </summary>
	public static void Build(int level)
	{
		Common.Build();
		Common.Bridges();
		// The 1-high box centred at y -0.5 puts the ground's top at y 0. Its 60 depth around z 15
		// spans z -15 to 45, so it takes in the player, the covers and the wall at z 32.
		Box(B.Obj("Ground", new Vector3(0, -0.5f, 15), null, typeof(BoxCollider)), "land", new Vector3(80, 1, 60));
		Box(B.Obj("Wall", new Vector3(0, 5, 32), null, typeof(BoxCollider)), "building", new Vector3(60, 10, 1));
		Box(B.Obj("Container", new Vector3(-10, 1.5f, 16), null, typeof(BoxCollider), typeof(MeshRenderer)), "iron", new Vector3(3, 3, 3));
		// One smoke prefab serves as the hit, spark and cover effect of every script below.
		Transform fx = Fx("Smoke"), blast = Fx("Explosion"), grenade = Grenade(blast);

		// The player, its guns and its two covers.
		GameObject p = B.Obj("Player", new Vector3(-3, 0, 0), null, typeof(BoxCollider), typeof(CapsuleCollider), typeof(Animator), typeof(NavMeshAgent));
		// Layer 2 is Unity's built-in Ignore Raycast layer, which this scene also gives to
		// bullets, blast triggers and cover targets.
		p.tag = "shooterPlr"; p.layer = 2;
		// The standing box (0.8×2×0.8, centred at y 1) starts disabled. The 1-high crouching
		// capsule is the player's active collider at the start.
		Box(p, null, new Vector3(0.8f, 2, 0.8f), new Vector3(0, 1, 0)).GetComponent<BoxCollider>().enabled = false;
		var crouch = p.GetComponent<CapsuleCollider>(); crouch.center = new Vector3(0, 0.5f, 0); crouch.radius = 0.4f; crouch.height = 1;
		p.GetComponent<NavMeshAgent>().speed = 8;
		GamePlay gp = p.AddComponent<GamePlay>();
		// The three arrays run in parallel: index i holds gun i, its muzzle point (0.6 ahead) and
		// its flash (0.7 ahead), which starts inactive.
		gp.gunsArray = new Transform[5]; gp.spawnPointArray = new Transform[5]; gp.muzzleFlashArray = new Transform[5];
		for (int i = 0; i < 5; i++)
		{
			Transform gun = Child("Gun" + (i + 1), p.transform, new Vector3(0.3f, 1.5f, 0.3f), typeof(MeshRenderer));
			gp.gunsArray[i] = gun;
			gp.spawnPointArray[i] = Child("GunMuzzle", gun, new Vector3(0, 0, 0.6f));
			gp.muzzleFlashArray[i] = Child("MuzzleFlash", gun, new Vector3(0, 0, 0.7f), typeof(MeshRenderer), typeof(MuzzleFlashAnimate));
			gp.muzzleFlashArray[i].gameObject.SetActive(false);
		}
		gp.playerRenderer = Child("Model", p.transform, Vector3.zero);
		gp.lightEff = Child("GunLight", p.transform, new Vector3(0.3f, 1.5f, 1), typeof(Light));
		gp.winEffect = Child("WinEffect", p.transform, new Vector3(0, 2, 0));
		gp.winEffect.gameObject.SetActive(false);
		gp.botTarget = Child("BotTarget", p.transform, new Vector3(0, 1.2f, 0));
		// There are two covers, at x -3 and 3 and z 1.2. The player, at x -3 and z 0, starts
		// behind the left one. Each cover is 3 wide, and its 1-high collider spans y 0 to 1.
		foreach (float x in new[] { -3f, 3f })
		{
			var cover = Box(B.Obj("Cover", new Vector3(x, 0.5f, 1.2f), null, typeof(BoxCollider), typeof(MeshRenderer), typeof(PlayerCoverPointHealth)), null, new Vector3(3, 1, 1)).GetComponent<PlayerCoverPointHealth>();
			cover.effect = fx; cover.smokeEffect = fx;
		}
		// The cover targets sit at the same x as the covers, ±3, level with the player at z 0.
		gp.leftTarget = Target("leftTarget", -3); gp.rightTarget = Target("rightTarget", 3);
		gp.playerMoveTarget = B.Obj("MoveTarget", Vector3.zero).transform;

		// The camera around the player; fovCube's z is its field of view.
		GameObject cam = B.Obj("Main Camera", Vector3.zero, null, typeof(Camera), typeof(ShooterGameCamera), typeof(SmoothLookAt));
		cam.tag = "MainCamera";
		ShooterGameCamera sc = gp.camerScriptObj = cam.GetComponent<ShooterGameCamera>();
		sc.player = p.transform;
		// LateUpdate reads fovCube's z as the field of view, so the starting view is 60 degrees.
		sc.fovCube = B.Obj("FovCube", new Vector3(0, 0, 60)).transform;
		// The left and right offsets mirror each other in x: ±1.2 when sitting and ∓0.6 when
		// shooting.
		sc.pivotOffsetSitLeftSide = new Vector3(1.2f, 1.6f, -3); sc.pivotOffsetShootLeftHand = new Vector3(-0.6f, 2, -2.5f);
		sc.pivotOffsetSitRightSide = new Vector3(-1.2f, 1.6f, -3); sc.pivotOffsetShootRightHand = new Vector3(0.6f, 2, -2.5f);
		gp.SmoothLookAtScript = cam.GetComponent<SmoothLookAt>();
		// The aim point rides with the camera, 50 units ahead of it.
		gp.playerTarget = Child("AimPoint", cam.transform, new Vector3(0, 0, 50));

		// What the player's shots leave behind and what it becomes on death.
		GameObject tracer = B.Prefab("Tracer", typeof(MeshRenderer), typeof(PlayerBulletCollision));
		// The player's tracer has the same "1" tag as the enemies' bullet and is stretched to 4
		// long.
		tracer.tag = "1"; tracer.layer = 2; tracer.transform.localScale = new Vector3(0.05f, 0.05f, 4);
		gp.bulletPrefab = tracer.transform;
		gp.holeEffect = B.Prefab("Hole", typeof(MeshRenderer)).transform;
		gp.bulletHitEffect = gp.sparkEffect = gp.effect = fx;
		GameObject label = B.Prefab("ScoreLabel", typeof(RectTransform), typeof(Canvas), typeof(Label));
		B.Label("Score", 0, 0, 200, 40, label.transform);
		gp.labelPrefab = (RectTransform)label.transform;
		GameObject doll = B.Prefab("PlayerRagdoll", typeof(PlayerRagdoll));
		var pr = doll.GetComponent<PlayerRagdoll>();
		// The ragdoll carries its own five guns, indexed the same way as gp.gunsArray.
		pr.target = Child("RagdollBody", doll.transform, new Vector3(0, 1, 0), typeof(Rigidbody));
		pr.gunsArray = new Transform[5];
		for (int i = 0; i < 5; i++) pr.gunsArray[i] = Child("RagdollGun" + (i + 1), doll.transform, new Vector3(0.3f, 1, 0), typeof(MeshRenderer));
		gp.ragdoll = doll.transform;
		gp.bombPrefab = grenade;

		// The level's screen: doors, overlays, alert texts and the buttons.
		gp.gui_Health = B.Gui("Health", 0, 0, 2, new Rect(20, H - 40, 200, 20));
		// Insets are pixels from the bottom-left. The health bar sits near the top left (y 600 of
		// 640), and the grenade icon, hidden at first, sits centred at x 430 to 530.
		gp.gui_bomb = B.Gui("GrenadeIcon", 0, 0, 2, new Rect(W / 2 - 50, H - 160, 100, 100), false);
		gp.gui_Alert = B.Gui("Hint", 0, 0, 2, new Rect(0, 0, 10, 10), false);
		gp.gui_indicator = B.Gui("GrenadeIndicator", 0, 0, 2, new Rect(0, 0, 10, 10), false);
		// At viewport centre, z 6 is above every GUITexture made in this method (z 1 to 4).
		gp.text_Alert = B.Obj("HintText", new Vector3(0.5f, 0.5f, 6), null, typeof(GUIText)).GetComponent<GUIText>();
		// The cover buttons are 90 px squares at mid-height (y 270 to 360), 20 px in from the left
		// edge and, at x 850, from the right.
		gp.leftBtn = B.Gui("Left", 0, 0, 1, new Rect(20, 270, 90, 90));
		gp.leftBtn.gameObject.AddComponent<LeftClick>();
		gp.rightBtn = B.Gui("Right", 0, 0, 1, new Rect(W - 110, 270, 90, 90));
		gp.rightBtn.gameObject.AddComponent<RightClick>();
		B.Gui("Fire", 0, 0, 1, new Rect(670, 20, 105, 105)).gameObject.AddComponent<FireBullets>().cameraRotation = sc;
		// Only level 1 gets the instruction screen, a full-screen texture at z 4.
		if (level == 1) B.Gui("Instructions", 0, 0, 4, new Rect(0, 0, W, H)).gameObject.AddComponent<InstructionScreen>();

		// The enemies: their manager, points and prefabs.
		EnemyManager m = B.Obj("EnemyManager", Vector3.zero, null, typeof(EnemyManager)).GetComponent<EnemyManager>();
		m.level = level;
		// Level 1 needs 3 kills and level 20 needs 22.
		m.totalEnm = 2 + level;
		LevelMenus.Build(gp, m);
		m.txt_Info = B.Obj("KillInfo", new Vector3(0, 0, 6), null, typeof(GUIText)).GetComponent<GUIText>();
		// The spawn points lie far from the player, at x ±12 and z 26, in front of the wall at z
		// 32.
		m.enmSpnPointArray = Points("EnemySpawn", null, new Vector3(-12, 0, 26), new Vector3(12, 0, 26));
		m.enmCoverPtArray = Points("CoverPoint", "empty", new Vector3(-6, 0, 12), new Vector3(-2, 0, 12), new Vector3(2, 0, 12), new Vector3(6, 0, 12));
		foreach (Transform c in m.enmCoverPtArray)
		{
			// Each barricade stands 1 unit nearer the player than its cover point, at z 11, and is
			// 1.6 wide.
			var barricade = Box(B.Obj("Barricade", c.position + new Vector3(0, 0.5f, -1), null, typeof(BoxCollider), typeof(MeshRenderer), typeof(EnemyCoverPointHealth)), null, new Vector3(1.6f, 1, 0.6f)).GetComponent<EnemyCoverPointHealth>();
			barricade.hitEffect = barricade.smokeEffect = fx;
		}
		// The drum sits between the middle cover points. Its 6×3×4 child trigger on layer 2 is the
		// Blast area, and that Blast gets the drum as its blastable item.
		GameObject drum = Box(B.Obj("Drum", new Vector3(0, 0.6f, 12.5f), null, typeof(BoxCollider), typeof(MeshRenderer)), "drum", new Vector3(0.8f, 1.2f, 0.8f));
		GameObject drumBlast = Box(B.Obj("DrumBlast", drum.transform.position, drum.transform, typeof(BoxCollider), typeof(Blast)), null, new Vector3(6, 3, 4));
		drumBlast.GetComponent<BoxCollider>().isTrigger = true; drumBlast.layer = 2;
		drumBlast.GetComponent<Blast>().blastableItem = drum.transform; drumBlast.GetComponent<Blast>().effect = blast;

		Transform bullet = EnemyBullet(fx);
		Transform soldier = Soldier("Soldier", 1, bullet, fx, null);
		// Bombers join from level 5. Before that the only prefab is the soldier.
		m.enemyPrefabArray = level < 5 ? new[] { soldier } : new[] { soldier, Soldier("Bomber", 2, bullet, fx, grenade) };
		// Integer division steps the limit up: levels 5–9 give 1, 10–14 give 2, 15–19 give 3, and
		// 20 gives 4.
		m.maximumBomer = level < 5 ? 0 : 1 + (level - 5) / 5;
		// Below level 3 the manager gets empty arrays rather than null, and the same goes for bots
		// and flying bots below.
		m.topEnmCoverPtArray = level < 3 ? new Transform[0] : Points("TopPoint", "empty", new Vector3(-9, 6, 20), new Vector3(9, 6, 20));
		if (level >= 3) m.snipperEnemy = Soldier("Sniper", 0, bullet, fx, null);
		m.botsPrefabArray = level < 8 ? new Transform[0] : new[] { Bot(fx) };
		// Levels 8–11 allow 1 bot, 12–15 allow 2, 16–19 allow 3, and 20 allows 4.
		m.maximumBot = level < 8 ? 0 : 1 + (level - 8) / 4;
		m.flyingBotsArray = new Transform[0];
		// Below level 10 both fields share one empty array.
		m.flyingBotsCoverPointArray = m.flyingBotsSpawnPointArray = new Transform[0];
		if (level >= 10)
		{
			Transform fly = FlyingBot(bullet, blast);
			// Both entries are the same prefab.
			m.flyingBotsArray = new[] { fly, fly };
			// Levels 10–12 allow 2 flying bots, 13–15 allow 3, 16–18 allow 4, and 19–20 allow 5.
			m.maximumFlyingBots = 2 + (level - 10) / 3;
			m.flyingBotsCoverPointArray = Points("FlyingPoint", "empty", new Vector3(-5, 4, 10), new Vector3(0, 5, 10), new Vector3(5, 4, 10));
			// Each FlyingBotCoverPoint's Awake stores it in FlyingBots.fbTempArray at slot i,
			// growing that array to at least 3.
			for (int i = 0; i < 3; i++) m.flyingBotsCoverPointArray[i].gameObject.AddComponent<FlyingBotCoverPoint>().randomPos = i;
			m.flyingBotsSpawnPointArray = Points("FlyingSpawn", null, new Vector3(-15, 6, 25), new Vector3(15, 6, 25));
		}
	}

	/// A soldier (type 1), bomber (2) or sniper (0): body collider, a head to shoot, gun, muzzle, health bar and ragdoll.
	static Transform Soldier(string name, int type, Transform bullet, Transform fx, Transform grenade)
	{
		// As a prefab under the inactive holder, its Enemy script runs only in the copies the
		// manager makes.
		GameObject e = B.Prefab(name, typeof(MeshRenderer), typeof(CapsuleCollider), typeof(Animator), typeof(Enemy));
		// Snipers appear on their point and never move: they have no agent.
		if (type != 0) e.AddComponent<NavMeshAgent>().speed = 6;
		// The 1.5-high body spans y 0 to 1.5. The head box below, 1 × 0.4 scale at y 1.7, spans
		// 1.5 to 1.9, so a shot that high hits the head collider and not the body.
		var body = e.GetComponent<CapsuleCollider>(); body.center = new Vector3(0, 0.75f, 0); body.radius = 0.4f; body.height = 1.5f;
		Enemy en = e.GetComponent<Enemy>();
		en.enmType = type; en.body = e.transform; en.score = 10;
		en.bulletPrefab = bullet; en.effect = fx;
		en.gun = Child("EnemyGun", e.transform, new Vector3(0.3f, 1.3f, 0.3f), typeof(MeshRenderer));
		en.bulletSpawnPoint = Child("EnemyMuzzle", e.transform, new Vector3(0.3f, 1.4f, 0.8f));
		en.muzzleFlash = Child("EnemyFlash", e.transform, new Vector3(0.3f, 1.4f, 0.9f), typeof(MuzzleFlashAnimate));
		en.healthBar = Bar(e.transform, 2.2f);
		Transform head = Child("Head", e.transform, new Vector3(0, 1.7f, 0), typeof(BoxCollider), typeof(HeadParent));
		head.tag = "head"; head.localScale = Vector3.one * 0.4f;
		// HeadParent points back to the enemy's root, and every type, not only type 2, gets the
		// head as neckForType2.
		head.GetComponent<HeadParent>().parent = e.transform;
		en.neckForType2 = head;
		GameObject doll = B.Prefab(name + "Ragdoll", typeof(BoxCollider), typeof(Ragdoll));
		doll.GetComponent<Ragdoll>().mainPart = Child("Torso", doll.transform, new Vector3(0, 1, 0), typeof(Rigidbody));
		doll.GetComponent<Ragdoll>().head = Child("Skull", doll.transform, new Vector3(0, 1.7f, 0), typeof(Rigidbody));
		en.ragdoll = doll.transform;
		// The bomber's held grenade starts unseen. It is also the point the thrown grenade spawns
		// from.
		if (type == 2)
		{
			en.bomb = Child("HeldGrenade", e.transform, new Vector3(0.3f, 1.6f, 0.3f), typeof(MeshRenderer));
			en.bomb.renderer.enabled = false;
			en.bombSpawnPoint = en.bomb; en.bombPrefab = grenade;
		}
		// The sniper's laser runs 5 ahead of the body and starts inactive.
		if (type == 0)
		{
			en.actualLaser = Child("Laser", e.transform, new Vector3(0.3f, 1.4f, 5), typeof(MeshRenderer));
			en.actualLaser.gameObject.SetActive(false);
		}
		return e.transform;
	}

	/// The enemies' bullet: a trigger flying on its rigidbody, harming the cover or the standing player.
	static Transform EnemyBullet(Transform fx)
	{
		GameObject b = Box(B.Prefab("EnemyBullet", typeof(MeshRenderer), typeof(BoxCollider), typeof(Rigidbody), typeof(PlayerHarming)), "1", new Vector3(0.2f, 0.2f, 0.6f));
		// As a gravity-free trigger, the bullet only passes through things and reports overlaps.
		b.layer = 2; b.GetComponent<BoxCollider>().isTrigger = true;
		b.GetComponent<Rigidbody>().useGravity = false;
		var h = b.GetComponent<PlayerHarming>(); h.damageCpAmount = 1; h.damagePlrPercent = 5; h.coverEffect = fx;
		return b.transform;
	}

	/// A grenade on its arc; its blast is a short-lived trigger tagged "bomb".
	static Transform Grenade(Transform blast)
	{
		GameObject g = B.Prefab("Grenade", typeof(MeshRenderer), typeof(BombThrow));
		// The blast is a 3-unit cube trigger tagged "bomb" on layer 2, and DestroySelf is the
		// component that ends it.
		GameObject b = Box(B.Prefab("GrenadeBlast", typeof(BoxCollider), typeof(DestroySelf)), "bomb", new Vector3(3, 3, 3));
		b.layer = 2; b.GetComponent<BoxCollider>().isTrigger = true;
		g.GetComponent<BombThrow>().blastEffect = b.transform;
		return g.transform;
	}

	static Transform Bot(Transform fx)
	{
		// The bot's 1-unit box, centred at 0.5, spans y 0 to 1. At speed 4 it is slower than
		// soldiers (6) and the player (8).
		GameObject b = Box(B.Prefab("Bot", typeof(BoxCollider), typeof(NavMeshAgent), typeof(Bots)), "bot", Vector3.one, new Vector3(0, 0.5f, 0));
		b.GetComponent<NavMeshAgent>().speed = 4;
		Bots bs = b.GetComponent<Bots>();
		bs.health = 3; bs.score = 20; bs.effectPrefab = fx;
		bs.body = Child("BotBody", b.transform, new Vector3(0, 0.5f, 0), typeof(MeshRenderer));
		bs.animationObject = Child("BotLegs", b.transform, Vector3.zero, typeof(Animation));
		bs.healthBar = Bar(b.transform, 1.5f);
		// The tagged trigger is a 1.2 cube around the 1-unit body box, so it reaches 0.1 past the
		// body on each side.
		GameObject fuse = Box(Child("BotCollider", b.transform, Vector3.zero, typeof(BoxCollider)).gameObject, "botCollider", new Vector3(1.2f, 1.2f, 1.2f), new Vector3(0, 0.5f, 0));
		fuse.layer = 2; fuse.GetComponent<BoxCollider>().isTrigger = true;
		GameObject alert = B.Prefab("BotAlert", typeof(GUITexture));
		// Zero scale plus a position on the z 0.5 plane keeps the alert a pixel-inset GUITexture,
		// like those made by Build.Gui.
		alert.transform.localScale = Vector3.zero; alert.transform.position = new Vector3(0, 0, 0.5f);
		bs.guiTexture_alertPrefab = alert.transform;
		return b.transform;
	}

	static Transform FlyingBot(Transform bullet, Transform blast)
	{
		GameObject f = Box(B.Prefab("FlyingBot", typeof(MeshRenderer), typeof(BoxCollider), typeof(FlyingBots)), null, Vector3.one);
		FlyingBots fb = f.GetComponent<FlyingBots>();
		// Flying bots take 3 health like bots, but score 30 against the bot's 20 and the soldier's
		// 10.
		fb.enmHealth = 3; fb.bulletsPerSecond = 2; fb.score = 30;
		fb.body = f.transform; fb.bulletPrefab = bullet; fb.blastEffect = blast;
		fb.pointLight = Child("BotLight", f.transform, Vector3.zero, typeof(Light));
		fb.bulletSpawnPoint = Child("BotMuzzle", f.transform, new Vector3(0, 0, 0.8f));
		fb.healthBar = Bar(f.transform, 1);
		return f.transform;
	}

	/// A health bar: the bar under a holder that faces the camera and that the scripts show and hide.
	static Transform Bar(Transform owner, float height) =>
		Child("Bar", Child("HealthBar", owner, new Vector3(0, height, 0), typeof(LookToCamera)), Vector3.zero, typeof(MeshRenderer));

	/// <summary>
	/// The smoke and the explosion are the same kind of prefab, differing only in name.
	/// </summary>
	static Transform Fx(string name) => B.Prefab(name, typeof(DestroySelf)).transform;

	static Transform Child(string name, Transform parent, Vector3 local, params Type[] components)
	{
		// The object is made at the origin under the parent and only then gets a local position,
		// so each offset is relative to the parent.
		GameObject g = B.Obj(name, Vector3.zero, parent, components);
		g.transform.localPosition = local;
		return g.transform;
	}

	/// <summary>
	/// The object must already have a BoxCollider. A null tag leaves its tag unchanged, and
	/// returning the object lets calls chain.
	/// </summary>
	static GameObject Box(GameObject g, string tag, Vector3 size, Vector3 center = default)
	{
		if (tag != null) g.tag = tag;
		var box = g.GetComponent<BoxCollider>(); box.size = size; box.center = center;
		return g;
	}

	/// The left or right cover's target: a trigger that is on only while the player runs to it.
	static Transform Target(string tag, float x)
	{
		// The tag equals the name, "leftTarget" or "rightTarget". The trigger starts disabled.
		GameObject t = Box(B.Obj(tag, new Vector3(x, 0.5f, 0), null, typeof(BoxCollider)), tag, Vector3.one);
		t.layer = 2; t.collider.isTrigger = true; t.collider.enabled = false;
		return t.transform;
	}

	/// <summary>
	/// Each position gets one object, all with the same name, and the array keeps the argument
	/// order, so index 0 is the first position given.
	/// </summary>
	static Transform[] Points(string name, string tag, params Vector3[] at) =>
		Array.ConvertAll(at, v => { GameObject g = B.Obj(name, v); if (tag != null) g.tag = tag; return g.transform; });
}
