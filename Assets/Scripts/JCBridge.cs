using UnityEngine;
using UnityEngine.SocialPlatforms;

public class JCBridge : MonoBehaviour 
{
	//Some variables / states
	public static int inAppRequest = 0;
	public static int inAppResponse = 0;
	
	//Leaderboard stuffs
	public static int lbNumber = 0; //Send leaderboard number set in UltimateMobileSetting for which the score should be submitted. If 0 then that leaderboard is not configured
	public static int lbScore = 0; // Send score to submit
	public static bool lbLaunch = false; // Launch leaderboard

	//Achievement stuffs
	public static bool achLaunch = false; // Launch Achievements

	//Interstitials
	public static bool interstitialLaunch = false; // Launch Interstitials

	// Use this for initialization
	void Awake() 
	{
			// Resets every static request flag when this object wakes, so flags left over from an
			// earlier scene are dropped.
			JCBridge.inAppRequest = 0; 
			JCBridge.inAppResponse = 0; 

			JCBridge.lbNumber = 0; 
			JCBridge.lbScore = 0; 
			JCBridge.lbLaunch = false; 

			JCBridge.achLaunch = false; 
			JCBridge.interstitialLaunch = false; 
	}

	/// <summary>
	/// Only records the values in the static fields; the score is not sent from here.
	/// </summary>
	public static void SubmitScore(int leaderboardSerialNumberInUltimateMobileSettings, int leaderboardScoreToBeSubmitted)
	{
		JCBridge.lbNumber = leaderboardSerialNumberInUltimateMobileSettings;
		// A later call before the score is picked up overwrites both values, so only the last
		// score is kept.
		JCBridge.lbScore = leaderboardScoreToBeSubmitted;
	}

	/// <summary>
	/// Each Launch method only raises a flag; nothing here clears it again except Awake.
	/// </summary>
	public static void LaunchLeaderboards()
	{
		JCBridge.lbLaunch = true;
	}

	public static void LaunchAchievements()
	{
		JCBridge.achLaunch = true;
	}

	public static void LaunchAdInterstitial()
	{
		JCBridge.interstitialLaunch = true;
	}
}
