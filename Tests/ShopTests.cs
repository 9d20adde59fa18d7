/*
 * Drives the gun shop and the level map end to end through a Phone that taps objects by name,
 * waits game seconds and swipes. PlayerPrefs carries state between steps: a test seeds keys, then
 * Visit reloads a scene so that it reads them, and taps write the results that the asserts read
 * back. The helpers find objects by name in Host.Objects.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
	/// <summary>
	/// First takes the earliest object with that name and throws if none exists.
	/// </summary>
	static string Text(string name) => Host.Objects.First(o => o.name == name).GetComponent<Text>().text;
	static float Width(string name) => ((RectTransform)Host.Objects.First(o => o.name == name).transform).sizeDelta.x;
	/// <summary>
	/// eulerAngles.y lies between 0 and 360, so the spin checks hold only while the yaw does not
	/// wrap past 360.
	/// </summary>
	static float Spin(Phone phone) => phone.Object("Guns").transform.eulerAngles.y;

	/// Loads the scene again, as a later visit does, with the prefs as they are now.
	static void Visit(Phone phone, string scene) { Application.LoadLevel(scene); phone.Wait(0.5f); }

	/// <summary>
	/// With fresh prefs gun 1 holds 100 bullets and guns 2 to 5 show "/". The balance is 0, so the
	/// offer reads "Not enough money" and Buy is hidden. After one second the guns have turned 6 to
	/// 8 degrees.
	/// </summary>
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
		Assert.False(phone.Shown("Buy"));
		Assert.InRange(Spin(phone), 6, 8);

		phone.Tap("Gun2");
		Assert.Equal("STONER 63", Text("GunName"));
		Assert.Equal(120, Width("Damage"));
		Assert.Equal("2000 $", Text("Price"));
		Assert.True(phone.Shown("LockPanel") && !phone.Shown("AmmoPanel") && phone.Shown("STONER 63") && !phone.Shown("MP5"));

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

	/// <summary>
	/// With selectedLevel 3, levels 1 and 2 show the completed texture. Timed from the reload, the
	/// marker is between levels 2 and 3 at 0.5 s and on level 3 at 2.5 s. The left door is within x
	/// 200 to half the screen width at 3.7 s, and level_3 has loaded by 3.9 s.
	/// </summary>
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

	/// <summary>
	/// The first open of the shop writes the gun keys. Values written afterwards must survive a
	/// reload, so 70 bullets and an owned gun 2 are read back instead of being reseeded.
	/// </summary>
	[Fact]
	public void FirstVisitSeedsEveryGunOnce()
	{
		using var phone = new Phone("GunSelection");
		Assert.Equal((1, 100, 1, 0), (PlayerPrefs.GetInt("selectedGun"), PlayerPrefs.GetInt("availableBullets_1"), PlayerPrefs.GetInt("gunStatus_1"), PlayerPrefs.GetInt("gunStatus_5")));
		Assert.Equal((4f, 45, 2.5f, 12, 150), (PlayerPrefs.GetFloat("damage_3"), PlayerPrefs.GetInt("clipSize_5"), PlayerPrefs.GetFloat("reloadDur_2"), PlayerPrefs.GetInt("fireRate_4"), PlayerPrefs.GetInt("clipPrize_2")));
		PlayerPrefs.SetInt("availableBullets_1", 70);
		PlayerPrefs.SetInt("gunStatus_2", 1);
		PlayerPrefs.SetInt("availableBalance", 500);
		Visit(phone, "GunSelection");
		Assert.Equal(("70", "100", "500"), (Text("Ammo1"), Text("Ammo2"), Text("Balance")));
		Assert.Equal(Color.red, phone.Object("Ammo1").GetComponent<Text>().color);
		Assert.False(phone.Shown("Lock2"));
		Assert.True(phone.Shown("Lock3"));
	}

	[Fact]
	public void BulletOfferIsCutNear999WithLowerPrices()
	{
		using var phone = new Phone("GunSelection");
		PlayerPrefs.SetInt("availableBalance", 1000);
		// The offered amount is 30, cut to fit below 999. At 968 there is room for 31, so 30 is
		// offered; 975, 985 and 995 leave room for 24, 14 and 4, each at its own price. At 999 the
		// offer reads full and Buy hides.
		foreach (var (bullets, offer) in new[] { (968, "Buy 30\nbullets 100"), (975, "Buy 24\nbullets 50 $"), (985, "Buy 14\nbullets 33 $"), (995, "Buy 4\nbullets 25 $"), (999, "Ammo is full ") })
		{
			PlayerPrefs.SetInt("availableBullets_1", bullets);
			phone.Tap("Gun1");
			Assert.Equal(offer, Text("Offer"));
			Assert.Equal(bullets < 999, phone.Shown("Buy"));
		}
		PlayerPrefs.SetInt("availableBullets_1", 968);
		phone.Tap("Gun1");
		// Buying at 968 adds 30 for 100, giving 998 bullets and a balance of 900. The one bullet
		// still missing then costs 25, giving 999 and 875.
		phone.Tap("Buy");
		Assert.Equal((998, 900), (PlayerPrefs.GetInt("availableBullets_1"), PlayerPrefs.GetInt("availableBalance")));
		Assert.Equal("Buy 1\nbullets 25 $", Text("Offer"));
		phone.Tap("Buy");
		Assert.Equal((999, 875), (PlayerPrefs.GetInt("availableBullets_1"), PlayerPrefs.GetInt("availableBalance")));
		Assert.Equal(("999", "875", "Ammo is full "), (Text("Ammo1"), Text("Balance"), Text("Offer")));
		Assert.False(phone.Shown("Buy"));
	}

	/// <summary>
	/// A balance of 99 can't pay for gun 2, so the cash-short alert opens and holds taps. Gun1 does
	/// not change the selection until OK closes the alert, and neither the gun status nor the
	/// balance changes.
	/// </summary>
	[Fact]
	public void ShortOfCashNoGunIsSold()
	{
		using var phone = new Phone("GunSelection");
		PlayerPrefs.SetInt("availableBalance", 99);
		phone.Tap("Gun2");
		phone.Tap("Buy");
		Assert.True(phone.Shown("CashShortAlert"));
		phone.Tap("Gun1");
		Assert.Equal("STONER 63", Text("GunName"));
		phone.Tap("OK");
		Assert.Equal((0, 99), (PlayerPrefs.GetInt("gunStatus_2"), PlayerPrefs.GetInt("availableBalance")));
		phone.Tap("Gun1");
		Assert.Equal("MP5", Text("GunName"));
	}

	/// <summary>
	/// Gun 3 asks for gun 2 first. No leaves everything as it was. Yes pays 2000 of the 7000 and
	/// selects gun 2 with 100 bullets, and gun 3 then takes the remaining 5000.
	/// </summary>
	[Fact]
	public void GunsAreBoughtInOrderAfterConfirmation()
	{
		using var phone = new Phone("GunSelection");
		PlayerPrefs.SetInt("availableBalance", 7000);
		phone.Tap("Gun3");
		phone.Tap("Buy");
		Assert.True(phone.Shown("NeedGunAlert"));
		Assert.Equal("You need to unlock\ngun STONER 63", Text("NeedGunAlertText"));
		phone.Tap("OK");
		phone.Tap("Gun2");
		phone.Tap("Buy");
		Assert.True(phone.Shown("ConfirmAlert"));
		phone.Tap("No");
		Assert.Equal((0, 7000), (PlayerPrefs.GetInt("gunStatus_2"), PlayerPrefs.GetInt("availableBalance")));
		phone.Tap("Buy");
		phone.Tap("Yes");
		Assert.Equal((1, 5000, 2), (PlayerPrefs.GetInt("gunStatus_2"), PlayerPrefs.GetInt("availableBalance"), PlayerPrefs.GetInt("selectedGun")));
		Assert.Equal(("100", "5000"), (Text("Ammo2"), Text("Balance")));
		Assert.False(phone.Shown("Lock2") || phone.Shown("ConfirmAlert") || phone.Shown("LockPanel"));
		phone.Tap("Gun3");
		phone.Tap("Buy");
		phone.Tap("Yes");
		Assert.Equal((1, 0), (PlayerPrefs.GetInt("gunStatus_3"), PlayerPrefs.GetInt("availableBalance")));
	}

	/// <summary>
	/// With no bullets and no cash the no-ammo alert blocks taps until OK. OK grants 30 bullets
	/// free, leaves the balance at 0 and sets Monitor.alertStatus to 0.
	/// </summary>
	[Fact]
	public void NoAmmoAndNoCashGetThirtyFreeBullets()
	{
		using var phone = new Phone("GunSelection");
		PlayerPrefs.SetInt("availableBullets_1", 0);
		Visit(phone, "GunSelection");
		Assert.True(phone.Shown("NoAmmoAlert"));
		phone.Tap("Gun2");
		Assert.Equal("MP5", Text("GunName"));
		phone.Tap("OK");
		Assert.False(phone.Shown("NoAmmoAlert"));
		Assert.Equal((30, 0, 0), (PlayerPrefs.GetInt("availableBullets_1"), PlayerPrefs.GetInt("availableBalance"), Monitor.alertStatus));
		Assert.Equal("30", Text("Ammo1"));
		phone.Tap("Gun2");
		Assert.Equal("STONER 63", Text("GunName"));
	}

	/// <summary>
	/// Past level 20 every level shows green and the completion message stays up: three seconds
	/// later no level has loaded. Only OK leaves, going to the first scene with firstTime set to 0.
	/// </summary>
	[Fact]
	public void PastLevelTwentyTheMapSaysAllDoneAndOkGoesToTheMenu()
	{
		using var phone = new Phone();
		PlayerPrefs.SetInt("selectedLevel", 21);
		PlayerPrefs.SetInt("firstTime", 1);
		Visit(phone, "AreaScene");
		Assert.All(Enumerable.Range(1, 20), i => Assert.Equal(Color.green, phone.Object("Level" + i).GetComponent<RawImage>().color));
		Assert.True(phone.Shown("MessageAlert"));
		Assert.Equal("Missions Complete!!", Text("MessageAlertHeading"));
		Assert.InRange(phone.Object("Level20").transform.position.x, 0, Common.W);
		phone.Wait(3);
		Assert.Equal("AreaScene", phone.Scene);
		phone.Tap("OK");
		Assert.Equal(("FirstScene", 0), (phone.Scene, PlayerPrefs.GetInt("firstTime")));
	}
}
