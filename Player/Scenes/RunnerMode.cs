// The runner mode (GamePlayMadGun): no scene of the game holds it, so the host creates its object,
// the main camera, with what it links: the player, the two background sets with a door each, the
// enemy and label prefabs and the alert textures. Its missing screens are played by the host calling
// its public methods (ButtonPressed, ShootBullet, PopUpLabelFrom, PlayerDead, ResumeEveryThing).
using System.Linq;
using UnityEngine;

public static class RunnerMode
{
	public static GamePlayMadGun Create()
	{
		GamePlayMadGun run = null;
		Host.Build(() =>
		{
			Common.Bridges();
			GameObject cam = Build.Obj("Main Camera", new Vector3(0, 8, -10), null, typeof(Camera), typeof(AudioSource), typeof(SmoothLookAt));
			cam.tag = "MainCamera";
			run = cam.AddComponent<GamePlayMadGun>();
			run.smoothLookAtScript = cam.GetComponent<SmoothLookAt>();
			run.player = Build.Obj("Player", new Vector3(-3, 1.6f, -3.2f), null, typeof(Animation)).transform;
			run.playerAnglePoint = Build.Obj("Gun", run.player.position, run.player).transform;
			run.spawnPoint = Build.Obj("Muzzle", run.player.position + new Vector3(0, 0.5f, 1), run.playerAnglePoint).transform;
			run.bulletPrefab = Build.Prefab("Bullet", typeof(Rigidbody)).transform;
			run.enmStopper1 = Build.Obj("EnemyStopper1", new Vector3(0, 0, 30)).transform;
			run.enmStopper2 = Build.Obj("EnemyStopper2", new Vector3(0, 0, 30)).transform;
			run.backgroundSet1 = Build.Obj("Background1", Vector3.zero).transform;
			run.backgroundSet2 = Build.Obj("Background2", new Vector3(0, 0, 204)).transform;
			run.doorArray = new[] { Door(run.backgroundSet1), Door(run.backgroundSet2) };

			GameObject doll = Build.Prefab("PlayerRagdoll", typeof(Animation));
			Build.Obj("Hips", Vector3.zero, doll.transform);
			Build.Obj("Head", Vector3.up, Build.Obj("Spine", Vector3.up, doll.transform).transform);
			run.ragdollPlayer = doll.transform;

			// Seven enemy types and two background ones, two pool slots each.
			run.enemyPrefabs = Enumerable.Range(1, 9).Select(EnemyPrefab).ToArray();
			run.enemyArray = new Transform[18];
			run.popUpLabels = new AKLabel[5];
			run.botTexturesArray = Enumerable.Range(0, 24).Select(i => Build.Placeholder<Texture2D>("bot" + i)).ToArray();
			run.labelPrefab = Build.Prefab("Label", typeof(GUIText)).transform;
			run.labelPrefab.position = new Vector3(0.5f, 0.5f, 5);
			run.scoreLabel = Build.Obj("Score", new Vector3(0.5f, 0.5f, 5), null, typeof(GUIText)).guiText;

			Rect full = new Rect(0, 0, Common.W, Common.H);
			run.guiTexture_DeadAlert = Build.Gui("DeadAlert", 0, 0, 3, full);
			run.guiTexture_PauseAlert = Build.Gui("PauseAlert", 0, 0, 3, full);
			run.guiTexture_blackBg = Build.Gui("BlackBg", 0, 0, 2, full);
			run.guitexture_InappAlert = Build.Gui("InappAlert", 0, 0, 4, full);
			run.guitexture_help = Build.Gui("Help", 0, 0, 4, full, false);
			run.guitexture_redAlert = Build.Gui("RedAlert", 0, 0, 1, full);
			run.guiTexture_Loading = Build.Gui("Loading", 0, 0, 6, full, false);
			run.btn_Pause = Build.Gui("Pause", 1, 1, 1, new Rect(-100, -100, 80, 80));
			run.btn_reStart = Build.Gui("Restart", 0.5f, 0.3f, 5, new Rect(-110, -40, 100, 80));
			run.btn_Home = Build.Gui("Home", 0.5f, 0.3f, 5, new Rect(10, -40, 100, 80));
			Build.FillArt();
		});
		return run;
	}

	/// A door of a background set, ahead of the player, closed (tag "0"), with its two wings.
	static Transform Door(Transform set)
	{
		GameObject door = Build.Obj("Door", set.position + new Vector3(0, 0, 60), set);
		door.tag = "0";
		Build.Obj("LeftWing", door.transform.position + Vector3.left * 2, door.transform);
		Build.Obj("RightWing", door.transform.position + Vector3.right * 2, door.transform);
		return door.transform;
	}

	/// An enemy prefab: its Enemy script holds the pool status and type (the combat AI stays off
	/// here, the runner moves its enemies itself), with a body to take the type's texture.
	static Transform EnemyPrefab(int type)
	{
		GameObject e = Build.Prefab("Enemy" + type, typeof(Animation));
		Enemy enemy = e.AddComponent<Enemy>();
		enemy.enabled = false;
		enemy.body = Build.Obj("Body", Vector3.zero, e.transform, typeof(MeshRenderer)).transform;
		return e.transform;
	}
}
