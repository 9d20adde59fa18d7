using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelMenuTests
{
	static bool[] Shown(params Transform[] panels) => panels.Select(p => p.gameObject.activeSelf).ToArray();
	static bool[] Only(int i, int n) => Enumerable.Range(0, n).Select(k => k == i).ToArray();

	[Fact]
	public void EachStatusShowsItsOnePanelAndTheDoorsMove()
	{
		using var phone = new Phone();
		Monitor m = Monitor.delegateObject;
		Transform[] alerts = { m.responseAlert, m.responseAlert222, m.responseAlert333, m.responseAlert444, m.responseAlert555, m.responseAlert666 };
		for (int i = 0; i < alerts.Length; i++)
		{
			Monitor.alertStatus = 2 + 2 * i;
			Host.Frame();
			Assert.Equal(3 + 2 * i, Monitor.alertStatus);
			Assert.Equal(Only(i, alerts.Length), Shown(alerts));
			Assert.True(m.blackBg.gameObject.activeSelf);
		}
		Monitor.alertStatus = 1;
		Host.Frame();
		Assert.True(phone.Shown("LoadingText"));
		Assert.Equal(Only(-1, alerts.Length), Shown(alerts));
		Monitor.alertStatus = 0;
		Host.Frame();
		Assert.False(phone.Shown("LoadingText") || phone.Shown("BlackBg"));

		Transform[] menus = { m.gameplayInterface, m.pauseMenu, m.gameWinMenu, m.gameLooseMenu };
		int[] statuses = { 1, 10, 21, 23 };
		for (int i = 0; i < menus.Length; i++)
		{
			Monitor.gameStatus = statuses[i];
			Host.Frame();
			Assert.Equal(Only(i, menus.Length), Shown(menus));
		}

		m.closeDoor();
		phone.Wait(0.6f);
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
			Application.LoadLevel(scene);
			phone.Wait(0.1f);
			Assert.Equal(scene, phone.Scene);
			foreach (System.Type t in new[] { typeof(Monitor), typeof(MusicPlayingScript), typeof(MusicPlayer), typeof(LiveScript) })
				Assert.Single(Host.Objects, o => o.GetComponent(t) != null);
		}
	}

	[Fact]
	public void GameOverWritesTheTimes()
	{
		using var phone = new Phone();
		Monitor.timeTaken = 12345;
		Monitor.prevTimeTaken = 6007;
		Monitor.finalLabel = "Enemies Killed 3";
		Monitor.gameStatus = 21;
		Host.Frames(2);
		Assert.Equal(22, Monitor.gameStatus);
		Assert.Equal("Time Taken: 02:03:45", phone.Object("TimeTaken").GetComponent<Text>().text);
		Assert.Equal("Enemies Killed 3\nPrevious Best Time: 01:00:07", phone.Object("Stats").GetComponent<Text>().text);
		phone.Wait(3);
		Assert.Equal("Mission Accomplished", phone.Object("WinHeading").GetComponent<Text>().text);
	}
}
