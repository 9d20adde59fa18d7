using UnityEngine;
using UnionAssets.FLE;

public class LocalAdManager : MonoBehaviour {


	// Use this for initialization
	void Awake () {
		UM_AdManager.instance.Init ();
	}
	
	// Update is called once per frame
	void Update () {
		// JCBridge.interstitialLaunch is a one-shot request. It is cleared after the show call, so
		// one ad runs per request.
		if (JCBridge.interstitialLaunch) {
			UM_AdManager.instance.StartInterstitialAd ();
			JCBridge.interstitialLaunch = false;
		}
	}
}
