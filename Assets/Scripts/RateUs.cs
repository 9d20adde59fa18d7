using UnityEngine;
using UnionAssets.FLE;

public class RateUs : MonoBehaviour {
	private int Is_Rated;
	public string appleId = "YOUR_APPLE_APP_ID";
	public string apdroidAppUrl = "market://details?id=com.google.earth";

	void Awake()
	{
		// The stored value counts launches, and -99 marks that the player has already rated.
		Is_Rated = PlayerPrefs.GetInt ("Is_Rated", 0);
		if (Is_Rated == -99) {
			//if user Already rated return
			Destroy (this); 
			return;
		}
		// The incremented count is saved back, so it grows by one each launch.
		PlayerPrefs.SetInt ("Is_Rated", Is_Rated += 1);
	}

	void Start () 
	{
		// The prompt shows on every fifth launch: 5, 10, 15 and so on.
		if (Is_Rated % 5 == 0 && Is_Rated != 0) {
			LaunchRateUsPopup();
		}
	}

	void LaunchRateUsPopup() {
		MobileNativeRateUs nativeRateUs = new MobileNativeRateUs("Like this game?", "Please rate to support future updates!");
		// example of setting up apple id and meta for your game
		//this is not required step, and normally you should setup this once in UM_Settings 
		nativeRateUs.SetAppleId(appleId);
		nativeRateUs.SetAndroidAppUrl (apdroidAppUrl);
		nativeRateUs.addEventListener(CEvent.COMPLETE, OnRatePopUpClose);
		nativeRateUs.Start ();
	}
	
	void OnRatePopUpClose (CEvent e) {
		MNDialogResult result = (MNDialogResult) e.data;
		switch(result) {
		case MNDialogResult.RATED:
			// Rating stops all future prompts. Remind and Declined leave the counter as it is, so
			// the prompt comes back five launches later.
			PlayerPrefs.SetInt ("Is_Rated", -99);
			Debug.Log ("Rate Option pickied");
			break;
			
		case MNDialogResult.REMIND:
			Debug.Log ("Remind Option pickied");
			break;
			
		case MNDialogResult.DECLINED:
			Debug.Log ("Declined Option pickied");
			break;
		}
	}
}
