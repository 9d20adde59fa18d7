using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
	static string Text(string name) => Host.Objects.First(o => o.name == name).GetComponent<Text>().text;
	static float Width(string name) => ((RectTransform)Host.Objects.First(o => o.name == name).transform).sizeDelta.x;
	static float Spin(Phone phone) => phone.Object("Guns").transform.eulerAngles.y;

	/// Loads the scene again, as a later visit does, with the prefs as they are now.
	static void Visit(Phone phone, string scene) { Application.LoadLevel(scene); phone.Wait(0.5f); }

	[Fact]
	public void GunShopShowsGunsAndLeadsToTheMapAndTheMenu()
	{
		using var phone = new Phone();
		phone.Tap("Start");
		Assert.Equal("GunSelection", phone.Scene);
		phone.Wait(1);
		Assert.Equal(new[] { "100", "/", "/", "/", "/" }, Enumerable.Range(1, 5).Select(i => Text("Ammo" + i)));
		Assert.Equal("0", Text("Balance"));
		Assert.Equal("Not enough money", Text("Offer"));
		Assert.InRange(Spin(phone), 6, 8);

		phone.Tap("Gun2");
		Assert.Equal("STONER 63", Text("GunName"));
		Assert.Equal(120, Width("Damage"));
		Assert.Equal("2000 $", Text("Price"));
		Assert.True(phone.Shown("LockPanel") && !phone.Shown("AmmoPanel") && phone.Shown("STONER 63") && !phone.Shown("MP5"));
		phone.Tap("Buy");
		Assert.True(phone.Shown("CashShortAlert"));
		phone.Tap("OK");
		Assert.False(phone.Shown("CashShortAlert"));

		float before = Spin(phone);
		phone.Device.Swipe(-200, 0);
		Assert.InRange(Spin(phone) - before, 30, 90);

		phone.Tap("Menu");
		Assert.Equal("FirstScene", phone.Scene);
		phone.Tap("Start");
		phone.Tap("Back");
		Assert.Equal("AreaScene", phone.Scene);
		Assert.DoesNotContain(Host.Events, e => e.StartsWith("exception"));
	}

	[Fact]
	public void LevelMapMarksFinishedLevelsMovesTheMarkerAndLoadsTheLevel()
	{
		using var phone = new Phone();
		PlayerPrefs.SetInt("selectedLevel", 3);
		PlayerPrefs.SetInt("firstTime", 1);
		Visit(phone, "AreaScene");
		var map = phone.Object("Map").GetComponent<LevelsMap>();
		Assert.All(new[] { "Level1", "Level2" }, n => Assert.Same(map.completedTexture, phone.Object(n).GetComponent<RawImage>().texture));
		Assert.NotSame(map.completedTexture, phone.Object("Level3").GetComponent<RawImage>().texture);
		Assert.InRange(phone.Object("Marker").transform.position.x, phone.Object("Level2").transform.position.x, phone.Object("Level3").transform.position.x);
		phone.Wait(2);
		Assert.Equal(phone.Object("Level3").transform.position, phone.Object("Marker").transform.position);
		phone.Wait(1.2f);
		Assert.InRange(phone.Object("LeftDoor").transform.position.x, 200, Common.W / 2);
		phone.Wait(0.2f);
		Assert.Equal("level_3", phone.Scene);
	}
}
