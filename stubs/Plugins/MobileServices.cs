// Stand-in for the mobile-services plugin (ads, game services, billing, sharing, rate dialog) and its
// event base: services that can't be had here. Ads, scores, leaderboard UI, shares and dialogs are
// recorded in Host.Events; sign-in is a plain local player; billing answers every purchase unpaid,
// unless a test's own call makes the next one succeed; the rate dialog stays on screen until the
// player answers it with one of its three buttons (rate, remind, decline). A new phone (Host.Reset)
// starts the services afresh, as a new launch of the app does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using UnionAssets.FLE;

namespace UnionAssets.FLE
{
	public class CEvent
	{
		public const string COMPLETE = "complete";
		public object data;
		public CEvent(object data) { this.data = data; }
	}
	public class EventDispatcherBase
	{
		readonly Dictionary<string, List<Delegate>> listeners = new Dictionary<string, List<Delegate>>();
		public void addEventListener(string name, Action handler) => Add(name, handler);
		public void addEventListener(string name, Action<CEvent> handler) => Add(name, handler);
		void Add(string name, Delegate d) { if (!listeners.ContainsKey(name)) listeners[name] = new List<Delegate>(); listeners[name].Add(d); }
		public void dispatch(string name, object data = null)
		{
			if (!listeners.TryGetValue(name, out List<Delegate> list)) return;
			foreach (Delegate d in list.ToList())
				if (d is Action a) a(); else ((Action<CEvent>)d)(new CEvent(data));
		}
	}
}

public class UM_InAppProduct { public string id; }
public class UM_Leaderboard { public string id; }

/// The game's own plugin settings (product and leaderboard ids), read from UltimateMobileSettings.json beside the game.
public class UltimateMobileSettings
{
	public List<UM_InAppProduct> InAppProducts = new List<UM_InAppProduct>();
	public List<UM_Leaderboard> Leaderboards = new List<UM_Leaderboard>();
	static UltimateMobileSettings instance;
	public static UltimateMobileSettings Instance
	{
		get
		{
			if (instance != null) return instance;
			instance = new UltimateMobileSettings();
			string path = Path.Combine(AppContext.BaseDirectory, "UltimateMobileSettings.json");
			using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path));
			foreach (JsonElement p in doc.RootElement.GetProperty("InAppProducts").EnumerateArray()) instance.InAppProducts.Add(new UM_InAppProduct { id = p.GetString() });
			foreach (JsonElement l in doc.RootElement.GetProperty("Leaderboards").EnumerateArray()) instance.Leaderboards.Add(new UM_Leaderboard { id = l.GetString() });
			return instance;
		}
	}
}

public class UM_AdManager
{
	public static readonly UM_AdManager instance = new UM_AdManager();
	public void Init() => Host.Record("ads init");
	public void StartInterstitialAd() => Host.Record("ads interstitial shown");
}

public enum UM_ConnectionState { UNDEFINED, CONNECTING, CONNECTED, DISCONNECTED }
public class GameServicePlayerTemplate { public string PlayerId, Name; public Texture2D Avatar; }
public class UM_GameServiceManager : EventDispatcherBase
{
	public static UM_GameServiceManager instance = new UM_GameServiceManager();
	static UM_GameServiceManager() => Host.Resetting += () => instance = new UM_GameServiceManager();
	public UM_ConnectionState ConnectionSate { get; private set; } = UM_ConnectionState.DISCONNECTED;
	public GameServicePlayerTemplate player { get; private set; }
	public void Connect()
	{
		if (ConnectionSate == UM_ConnectionState.CONNECTED) return;
		player = new GameServicePlayerTemplate { PlayerId = "local", Name = "Player" };
		ConnectionSate = UM_ConnectionState.CONNECTED;
		Host.Record("game services connected");
		dispatch("player_connected");
	}
	public void SubmitScore(string leaderboardId, long score) => Host.Record("game services score " + score + " to " + leaderboardId);
	public void ShowLeaderBoardsUI() => Host.Record("game services leaderboards UI");
}

public class UM_PurchaseResult { public bool isSuccess; public UM_InAppProduct product; }
public class UM_BillingConnectionResult { public bool isSuccess; }
public class UM_InAppPurchaseManager : EventDispatcherBase
{
	public static UM_InAppPurchaseManager instance = new UM_InAppPurchaseManager();
	bool nextSucceeds;
	static UM_InAppPurchaseManager() => Host.Resetting += () => instance = new UM_InAppPurchaseManager();
	/// For tests only: the next purchase is paid.
	public static void SucceedNextPurchaseForTest() => instance.nextSucceeds = true;
	public void Init() => dispatch("on_billing_connect_finished", new UM_BillingConnectionResult { isSuccess = true });
	public void Purchase(string productId)
	{
		bool paid = nextSucceeds; nextSucceeds = false;
		Host.Record("billing purchase " + productId + (paid ? " paid" : " unpaid"));
		UM_InAppProduct product = UltimateMobileSettings.Instance.InAppProducts.FirstOrDefault(p => p.id == productId) ?? new UM_InAppProduct { id = productId };
		dispatch("on_purchase_flow_finished", new UM_PurchaseResult { isSuccess = paid, product = product });
	}
}

public static class UM_ShareUtility
{
	static string N(Texture2D t) => t == null ? "(none)" : t.name;
	public static void FacebookShare(string text, Texture2D image) => Host.Record("share facebook \"" + text + "\" " + N(image));
	public static void TwitterShare(string text, Texture2D image) => Host.Record("share twitter \"" + text + "\" " + N(image));
	public static void ShareMedia(string title, string text, Texture2D image) => Host.Record("share media \"" + title + "\" \"" + text + "\" " + N(image));
}

public enum MNDialogResult { RATED, REMIND, DECLINED }
public class MobileNativeRateUs : EventDispatcherBase
{
	/// The dialog on screen, until the player answers it with one of its three buttons.
	public static MobileNativeRateUs Shown;
	static MobileNativeRateUs() => Host.Resetting += () => Shown = null;
	readonly string title, message;
	string androidUrl;
	public MobileNativeRateUs(string title, string message) { this.title = title; this.message = message; }
	public void SetAppleId(string id) { }
	public void SetAndroidAppUrl(string url) => androidUrl = url;
	public void Start() { Shown = this; Host.Record("rate dialog \"" + title + "\" \"" + message + "\" " + androidUrl); }
	/// The player's tap on one of the dialog's three buttons: rate, remind or decline.
	public static void Answer(MNDialogResult result) { MobileNativeRateUs d = Shown; Shown = null; d?.dispatch(CEvent.COMPLETE, result); }
}
