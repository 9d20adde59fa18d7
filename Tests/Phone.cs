// Test helper: a fresh start of the game on the phone, with its prefs in a temp file, and the
// device that taps named objects as a user would; the gun the shop leaves in the prefs.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Phone : IDisposable
{
	public readonly StringWriter Screen = new StringWriter();
	public readonly Device Device;
	readonly string prefs;
	readonly bool ownPrefs;

	/// prefs: the prefs file of an earlier run to launch again with (kept), else a fresh temp file.
	public Phone(string scene = "FirstScene", string prefs = null)
	{
		ownPrefs = prefs == null;
		this.prefs = prefs ?? Path.GetTempFileName();
		if (ownPrefs) File.Delete(this.prefs);
		Game.Boot(this.prefs);
		UnityEngine.Random.InitState(1);
		Device = new Device(Screen);
		if (scene == "FirstScene") Game.Launch();
		else { Host.LoadScene(scene); Host.Frame(); }
	}

	/// The gun as the shop leaves it in the prefs: gun 1 with the given bullets, a clip of 30 at 6
	/// shots a second, 15 a clip, damage 1, reload 2 s.
	public static void Gun(int bullets)
	{
		foreach (var (key, v) in new[] { ("selectedGun", 1), ("availableBullets_1", bullets), ("clipSize_1", 30), ("fireRate_1", 6), ("clipPrize_1", 15) })
			PlayerPrefs.SetInt(key, v);
		PlayerPrefs.SetFloat("damage_1", 1);
		PlayerPrefs.SetFloat("reloadDur_1", 2);
	}

	public void Tap(string name) { Assert.NotNull(Device.Find(name)); Device.Tap(name); }
	public void Wait(float seconds) => Host.Seconds(seconds);
	public string Prefs => prefs;
	public string Scene => Application.loadedLevelName;
	public GameObject Object(string name) => Host.Objects.FirstOrDefault(o => o.name == name);
	public bool Shown(string name) => Device.Find(name) != null;
	public string Show() { Screen.GetStringBuilder().Clear(); Device.Show(); return Screen.ToString(); }

	public void Dispose() { if (ownPrefs) File.Delete(prefs); }
}
