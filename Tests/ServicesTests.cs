/*
 * Exercises the game's links to billing, ads, game services, sharing, rating, speech and Play
 * Services, and reads the results from the Host event log, the GUI log and the Phone screen.
 * Billing answers unpaid unless UM_InAppPurchaseManager.SucceedNextPurchaseForTest was called just
 * before, and that call covers only the next purchase. Video ads fail until
 * Advertisement.SetReadyForTest. Results come back through JCBridge statics, the prefs and
 * Monitor, and alert texts are read from the MessageAlertHeading object.
 */
using System;
using System.Diagnostics;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class ServicesTests
{
	static string Heading(Phone phone) => phone.Object("MessageAlertHeading").GetComponent<Text>().text;

	[Fact]
	public void PurchasesAnswerUnpaidUnlessATestPaysThenGiveThePack()
	{
		using var phone = new Phone();
		var responder = phone.Object("Start").GetComponent<ButtonResponder>();
		// Unpaid, pack 1 leaves lives at 0 and shows the failure. Paid, it gives 6 lives and sets
		// Monitor.availableKeys to 6.
		responder.buyThisGemPack(1);
		phone.Wait(0.1f);
		Assert.Contains("billing purchase pack_1 unpaid", Host.Events);
		Assert.Equal("Purchase Unsuccessful!", Heading(phone));
		Assert.True(phone.Shown("MessageAlertHeading"));
		Assert.Equal(0, PlayerPrefs.GetInt("remainingLives"));
		phone.Tap("OK");
		UM_InAppPurchaseManager.SucceedNextPurchaseForTest();
		responder.buyThisGemPack(1);
		phone.Wait(0.1f);
		Assert.Contains("billing purchase pack_1 paid", Host.Events);
		Assert.Equal("Purchase Successful!", Heading(phone));
		Assert.Equal(6, PlayerPrefs.GetInt("remainingLives"));
		Assert.Equal(6, Monitor.availableKeys);
	}

	[Fact]
	public void PaymentRequestsPastTheListAreDroppedAndResultsAnswerTheProductIndex()
	{
		using var phone = new Phone();
		// Request 5 lies beyond the product list: it is cleared to 0 within 0.1 s, and nothing
		// reaches billing.
		JCBridge.inAppRequest = 5;
		phone.Wait(0.1f);
		Assert.Equal(0, JCBridge.inAppRequest);
		Assert.DoesNotContain(Host.Events, e => e.StartsWith("billing"));
		var payments = phone.Object("Services").GetComponent<LocalPaymentManager>();
		UM_InAppPurchaseManager.SucceedNextPurchaseForTest();
		payments.buyItem("pack_3");
		// A paid purchase answers its product's number, 3 here. An unknown name answers 0 even
		// when paid, and an unpaid purchase answers -1.
		Assert.Equal(3, JCBridge.inAppResponse);
		UM_InAppPurchaseManager.SucceedNextPurchaseForTest();
		payments.buyItem("unknown_pack");
		Assert.Equal(0, JCBridge.inAppResponse);
		payments.buyItem("pack_3");
		Assert.Equal(-1, JCBridge.inAppResponse);
	}

	[Fact]
	public void FreeLifeVideoFailsUntilOneIsReadyThenGivesALife()
	{
		using var phone = new Phone();
		phone.Tap("FreeLife");
		phone.Wait(0.1f);
		Assert.Equal("Connection Failed!", Heading(phone));
		Assert.True(phone.Shown("MessageAlertHeading"));
		phone.Tap("OK");
		// Once an ad is ready and finishes, the free life adds 1 to both the lives and the keys.
		Advertisement.SetReadyForTest(true, ShowResult.Finished);
		phone.Tap("FreeLife");
		phone.Wait(0.1f);
		Assert.Equal("Free Lifes!", Heading(phone));
		Assert.Equal(1, PlayerPrefs.GetInt("remainingLives"));
		Assert.Equal(1, Monitor.availableKeys);
	}

	[Fact]
	public void InterstitialsScoresAndTheLeaderboardButtonReachTheServices()
	{
		using var phone = new Phone();
		// Clearing the log first lets the exact two-event sequence be checked.
		Host.Events.Clear();
		JCBridge.LaunchAdInterstitial();
		JCBridge.SubmitScore(1, 250);
		phone.Wait(0.05f);
		Assert.Equal(new[] { "ads interstitial shown", "game services score 250 to leaderboard_1" }, Host.Events);
		// Leaderboard 0 is not configured: the request is dropped, once.
		JCBridge.SubmitScore(0, 100);
		phone.Wait(0.05f);
		Assert.Equal(0, JCBridge.lbScore);
		Assert.DoesNotContain(Host.Events, e => e.StartsWith("exception"));
		Assert.Contains("label \"Name: Player\" at (x:100, y:20, width:960, height:40)", Host.GuiLog);
		var button = phone.Object("Leaderboards").GetComponent<GUITexture>();
		phone.Device.Press("Leaderboards");
		// Pressed, the 100-wide button shrinks to 94.5 (× 0.945). The leaderboard opens only on
		// release, and exactly once.
		Assert.Equal(94.5f, button.pixelInset.width, 3);
		Assert.DoesNotContain("game services leaderboards UI", Host.Events);
		phone.Device.Release("Leaderboards");
		phone.Wait(0.05f);
		Assert.Equal(100, button.pixelInset.width);
		Assert.Single(Host.Events, "game services leaderboards UI");
	}

	[Fact]
	public void ShareButtonsPassTheirTextAndPicture()
	{
		using var phone = new Phone();
		phone.Tap("Facebook");
		phone.Tap("Twitter");
		phone.Tap("Share");
		Assert.Equal(new[] {
			"share facebook \"I am playing this cover shooter!\" textureForPost",
			"share twitter \"I am playing this cover shooter!\" textureForPost",
			"share media \"Cover shooter\" \"I am playing this cover shooter!\" textureForPost" },
			Host.Events.Where(e => e.StartsWith("share")));
	}

	[Fact]
	public void RateUsAsksEveryFifthLaunchUntilRated()
	{
		using var first = new Phone();
		var asked = new System.Collections.Generic.List<int>();
		for (int launch = 2; launch <= 16; launch++)
		{
			// Each new Phone relaunches with the first phone's prefs file, so launches accumulate.
			// Only the first phone owns that file and deletes it.
			var phone = new Phone(prefs: first.Prefs);
			if (!phone.Show().Contains("dialog buttons Rate, Remind, Decline")) continue;
			asked.Add(launch);
			// Remind at launch 5 keeps the prompt coming, so launch 10 asks again. Rate there
			// stops every later prompt and stores -99.
			phone.Device.Tap(launch == 5 ? "Remind" : "Rate");
		}
		Assert.Equal(new[] { 5, 10 }, asked);
		Assert.Equal(-99, PlayerPrefs.GetInt("Is_Rated"));
	}

	[Fact]
	public void TextToSpeechSendsEachRunOfSpacesAsOneEscapedSpaceAndPlaysTheClip()
	{
		using var phone = new Phone();
		using var server = new SpeechServer();
		string proxy = Environment.GetEnvironmentVariable("http_proxy");
		// http_proxy points at the local speech server and is restored in finally, even if a frame
		// throws.
		Environment.SetEnvironmentVariable("http_proxy", server.Url);
		try
		{
			GoogleTextToSpeech.words = "good  game\t now";
			var speaker = Build.Obj("Speaker", Vector3.zero, null, typeof(AudioSource), typeof(GoogleTextToSpeech)).GetComponent<AudioSource>();
			// Frames run until the clip plays or 30 s of wall-clock time pass.
			for (var clock = Stopwatch.StartNew(); !speaker.isPlaying && clock.Elapsed.TotalSeconds < 30; ) Host.Frame();
		}
		finally { Environment.SetEnvironmentVariable("http_proxy", proxy); }
		// The double space and the tab with its space each collapse to one space, which is sent as
		// %20 in the query.
		Assert.Equal("good game now", server.LastText);
		Assert.Contains("audio play http://translate.google.com/translate_tts?tl=en&q=good%20game%20now on Speaker", Host.Events);
	}

	[Fact]
	public void ConnectButtonAsksTheReceiverAndLogsTheConnectedEvent()
	{
		using var phone = new Phone();
		Build.Obj("ConnectExample", Vector3.zero, null, typeof(JSUseExample), typeof(PlayServicesConnectReceiver));
		Host.Frames(2);
		Assert.Contains("button \"Connect\" at (x:10, y:70, width:200, height:70)", Host.GuiLog);
		Assert.DoesNotContain("log: Player Connected Event received", Host.Events);
		// The Connect button spans y 70 to 140 in top-down GUI coordinates. Its centre row 105 is
		// Screen.height - 105 in bottom-up touch coordinates, and x 110 is its horizontal centre.
		Host.Tap(new Vector2(110, Screen.height - 105));
		Assert.Single(Host.Events, "log: Player Connected Event received");
	}
}
