// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service that can't be had here: not
// supported and never ready unless a test's own call says so; Show reports the result that the test set
// and clears only ready. A new phone (Host.Reset) starts it again at those defaults.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }
	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}
	public static class Advertisement
	{
		static bool supported, ready;
		static ShowResult result = ShowResult.Failed;
		public static bool allowPrecache;
		public static bool isSupported => supported;
		/// For tests only: make the service supported and ready, with the result the next video reports.
		public static void SetReadyForTest(bool isReady, ShowResult showResult) { supported = ready = isReady; result = showResult; }
		internal static void Reset() { supported = ready = false; result = ShowResult.Failed; }
		public static void Initialize(string gameId, bool testMode) => Host.Record("ads initialize " + gameId);
		public static bool isReady() => ready;
		public static void Show(string zone, ShowOptions options)
		{
			Host.Record("ads show video");
			if (!ready) return;
			ready = false;
			options?.resultCallback?.Invoke(result);
		}
	}
}
