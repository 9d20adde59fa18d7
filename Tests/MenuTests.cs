/*
 * Checks the first scene's buttons, each test on a fresh Phone. Launching plays music and shows an
 * interstitial. Start opens the gun shop with level 1 saved and keys reset. Help and Back return
 * with the persistent music objects still reachable. Play glows while pressed and closes the doors
 * before level_1 loads.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void MenuPlaysMusicAndAsksForAnInterstitial()
	{
		using var phone = new Phone();
		Assert.Contains("audio play bgMusic on MusicPlayingScript (loop)", Host.Events);
		Assert.Contains("ads interstitial shown", Host.Events);
	}

	[Fact]
	public void StartShowsLoadingAndOpensTheGunShop()
	{
		using var phone = new Phone();
		// Start must reset a negative key count to 0.
		Monitor.availableKeys = -1;
		phone.Tap("Start");
		Assert.True(phone.Shown("Loading"));
		Assert.Equal(1, PlayerPrefs.GetInt("selectedLevel"));
		Assert.Equal(0, Monitor.availableKeys);
		Assert.Equal("GunSelection", phone.Scene);
		Assert.Contains("audio one-shot buttonSound on MusicPlayingScript", Host.Events);
	}

	[Fact]
	public void HelpAndBackReturnToTheMenu()
	{
		using var phone = new Phone();
		phone.Tap("Help");
		Assert.Equal("HelpScene", phone.Scene);
		phone.Wait(1);
		phone.Tap("Back");
		Assert.Equal("FirstScene", phone.Scene);
		// The music objects that stay are still the ones the buttons reach.
		Assert.False(MusicPlayingScript.@delegate == null || MusicPlayer.@delegate == null);
	}

	[Fact]
	public void PlayGlowsClosesTheDoorsAndLoadsLevelOne()
	{
		using var phone = new Phone();
		var play = phone.Object("Play").GetComponent<GUITexture>();
		phone.Device.Press("Play");
		Assert.Equal("texture_playGlow", play.texture.name);
		phone.Device.Release("Play");
		Assert.Equal("texture_playNormal", play.texture.name);
		var top = phone.Object("TopDoor").GetComponent<GUITexture>();
		Assert.True(top.enabled);
		phone.Wait(0.25f);
		// The top door is halfway down at 0.25 s, and the level has loaded by 0.55 s.
		Assert.InRange(top.transform.position.y, 0.3f, 0.7f);
		phone.Wait(0.3f);
		Assert.Equal("level_1", phone.Scene);
	}
}
