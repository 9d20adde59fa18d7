// Test helper: a fresh start of the game on the phone, with its prefs in a temp file, and the
// device that taps named objects as a user would.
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

	public void Tap(string name) { Assert.NotNull(Device.Find(name)); Device.Tap(name); }
	public void Wait(float seconds) => Host.Seconds(seconds);
	public string Prefs => prefs;
	public string Scene => Application.loadedLevelName;
	public GameObject Object(string name) => Host.Objects.FirstOrDefault(o => o.name == name);
	public bool Shown(string name) => Device.Find(name) != null;
	public string Show() { Screen.GetStringBuilder().Clear(); Device.Show(); return Screen.ToString(); }

	public void Dispose() { if (ownPrefs) File.Delete(prefs); }
}
