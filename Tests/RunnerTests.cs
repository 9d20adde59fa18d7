// Runner mode (job 21). No scene of the game holds GamePlayMadGun: the phone starts on an empty world,
// the host creates its object (RunnerMode) and calls its public methods as its missing screens would.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RunnerTests
{
	static GamePlayMadGun Runner()
	{
		GamePlayMadGun run = RunnerMode.Create();
		Host.Frame();
		return run;
	}

	static void DieAndWaitForTheOffer(GamePlayMadGun run, Phone phone)
	{
		run.StartCoroutine(run.PlayerDead());
		phone.Wait(4.5f);
		Assert.Contains("Use life keys to Continue the game ?", phone.Show());
	}

	[Fact]
	public void RunnerRunsShowsNewEnemiesPausesDiesAndContinuesWithBoughtKeys()
	{
		using var phone = new Phone("GamePlayMadGun");
		GamePlayMadGun run = Runner();
		Assert.Equal(Enumerable.Range(2, 18).Select(i => i / 2), run.enemyArray.Select(e => e.GetComponent<Enemy>().enmType));
		Assert.All(run.enemyArray, e => Assert.False(e.gameObject.activeSelf));
		Assert.All(run.popUpLabels, l => Assert.False(l.self.gameObject.activeSelf));
		Assert.Contains("text Score: Score : 0", phone.Show());

		// The help screen is tapped: the background scrolls and the door ahead opens.
		GamePlayMadGun.gameStatus = Status.allowRun;
		phone.Wait(3.5f);
		Assert.InRange(run.backgroundSet1.position.z, -17.5f, -16);
		Assert.Equal("2", run.doorArray[0].tag);
		Assert.Contains("audio one-shot doorOpenSound on Main Camera", Host.Events);

		// The first enemy is a new type: the game stops and the camera goes to it until the screen is tapped.
		phone.Wait(3.5f);
		Enemy first = run.enemyArray[0].GetComponent<Enemy>();
		Assert.Equal(EnemyStatus.paused, first.enemyStatus);
		Assert.Equal(Status.noStatus, GamePlayMadGun.gameStatus);
		Assert.InRange(Vector3.Distance(run.transform.position, first.transform.position), 0, 20);
		run.SendMessage("ResumeEveryThing");
		phone.Wait(1);
		Assert.Equal(Status.running, GamePlayMadGun.gameStatus);
		Assert.Equal(EnemyStatus.actived, first.enemyStatus);

		run.ShootBullet();
		Assert.Contains(Host.Objects, o => o.name == "Bullet(Clone)" && o.rigidbody.velocity.z > 100);
		run.PopUpLabelFrom(first.transform);
		string screen = phone.Show();
		Assert.Contains("text Score: Score : 50", screen);
		Assert.Contains("text Label(Clone): +50", screen);
		phone.Wait(1);

		run.ButtonPressed(RunnerButton.btnPaused);
		phone.Wait(1);
		Assert.Contains("text Label(Clone): Game  /  / Paused!!!", phone.Show());
		Assert.Equal(0, Time.timeScale);
		run.ButtonPressed(RunnerButton.btnResume);
		phone.Wait(1);
		Assert.Equal(1, Time.timeScale);
		Assert.DoesNotContain("Paused", phone.Show());
		// The label the pause hid in the middle of its fade comes back whole for the next kill.
		run.PopUpLabelFrom(first.transform);
		Assert.All(run.popUpLabels.Where(l => l.iTag == 1), l => Assert.True(l.opacity > 200));
		phone.Wait(2.5f);
		Assert.DoesNotContain("+50", phone.Show());

		// Death with no keys, just after a door opened: continuing offers the 25 keys pack, which
		// billing answers unpaid, then paid.
		run.StartCoroutine(run.ResumeITween());
		DieAndWaitForTheOffer(run, phone);
		Assert.Contains("ads interstitial shown", Host.Events);
		run.ButtonPressed(RunnerButton.btnContinue);
		Assert.Contains("You need More 1 Keys  / To Continue / Buy 25 Keys for $ 0.99", phone.Show());
		run.ButtonPressed(RunnerButton.btnPurchsed);
		phone.Wait(0.1f);
		Assert.Contains("billing purchase pack_1 unpaid", Host.Events);
		Assert.Equal(0, PlayerPrefs.GetInt("available_Keys"));
		Assert.False(run.guiTexture_Loading.enabled);
		UM_InAppPurchaseManager.SucceedNextPurchaseForTest();
		run.ButtonPressed(RunnerButton.btnPurchsed);
		phone.Wait(2.5f);
		Assert.Equal(24, PlayerPrefs.GetInt("available_Keys"));

		// Respawned: the hero walks on, the pool is parked, the ragdoll is gone; the background loops.
		Assert.Equal(Status.running, GamePlayMadGun.gameStatus);
		Assert.True(run.player.gameObject.activeSelf);
		Assert.All(run.enemyArray, e => Assert.False(e.gameObject.activeSelf));
		Assert.DoesNotContain(Host.Objects, o => o.name == "PlayerRagdoll(Clone)");
		Assert.False(run.allowEnmToSpawn);
		phone.Wait(20);
		Assert.Equal(run.backgroundSet2.position.z + 204, run.backgroundSet1.position.z, 1);
		Assert.Equal("0", run.doorArray[0].tag);
		Assert.DoesNotContain(Host.Events, e => e.StartsWith("exception"));
	}

	[Fact]
	public void EnemyTypeStepsUpEveryFiveSpawnsWithItsTexture()
	{
		using var phone = new Phone("GamePlayMadGun");
		GamePlayMadGun run = Runner();
		var types = new List<int>();
		for (int n = 0; n < 33; n++)
		{
			run.StartCoroutine(run.RespawnTheEnemies());
			Enemy e = run.enemyArray.Single(x => x.gameObject.activeSelf).GetComponent<Enemy>();
			types.Add(e.enmType);
			Texture tex = e.body.renderer.material.mainTexture;
			Assert.Equal(e.enmType <= 6 ? run.botTexturesArray[4 * (e.enmType - 1)] : null, tex);
			// Killed, as the enemy's own script would: back to the pool.
			e.enemyStatus = EnemyStatus.deActived;
			e.gameObject.SetActive(false);
		}
		Assert.Equal(Enumerable.Range(0, 33).Select(n => n / 5 + 1), types);
	}

	[Fact]
	public void EachContinueDoublesThePriceAndTheShortfallPicksThePack()
	{
		using var phone = new Phone("GamePlayMadGun");
		PlayerPrefs.SetInt("comeOnceFlag11", 1);
		PlayerPrefs.SetInt("available_Keys", 31);
		GamePlayMadGun run = Runner();
		int keys = 31;
		foreach (int price in new[] { 1, 2, 4, 8, 16 })
		{
			DieAndWaitForTheOffer(run, phone);
			Assert.Contains("text Label(Clone):  " + price + "\n", phone.Show());
			run.ButtonPressed(RunnerButton.btnContinue);
			phone.Wait(2.5f);
			Assert.Equal(keys -= price, PlayerPrefs.GetInt("available_Keys"));
		}
		// 32 keys short: the 75 keys pack (product 2) is offered, and buying it credits 75 and continues.
		DieAndWaitForTheOffer(run, phone);
		run.ButtonPressed(RunnerButton.btnContinue);
		Assert.Contains("You need More 32 Keys  / To Continue / Buy 75 Keys for $ 1.99", phone.Show());
		UM_InAppPurchaseManager.SucceedNextPurchaseForTest();
		run.ButtonPressed(RunnerButton.btnPurchsed);
		phone.Wait(2.5f);
		Assert.Contains("billing purchase pack_2 paid", Host.Events);
		Assert.Equal(75 - 32, PlayerPrefs.GetInt("available_Keys"));
		Assert.Equal(Status.running, GamePlayMadGun.gameStatus);
	}
}
