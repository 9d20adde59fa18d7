using UnityEngine;

public class LocalGameServicesManager : MonoBehaviour {

	// Use this for initialization
	void Awake () {

		UM_GameServiceManager.instance.Connect ();
		// The listeners are added after Connect, so the check below covers a connection that was
		// already up.
		UM_GameServiceManager.instance.addEventListener ("player_connected", OnPlayerConnected);
		UM_GameServiceManager.instance.addEventListener ("player_disconnected", OnPlayerDisconnected);
		if (UM_GameServiceManager.instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
			OnPlayerConnected ();
		} 
	}

	void OnGUI () {
		if (UM_GameServiceManager.instance.player != null) {
			// GUI calls only draw inside OnGUI, so the player is drawn there each frame.
			GUI.Label (new Rect (100, 10, Screen.width, 40), "ID: " + UM_GameServiceManager.instance.player.PlayerId);

			GUI.Label (new Rect (100, 20, Screen.width, 40), "Name: " + UM_GameServiceManager.instance.player.Name);

			if (UM_GameServiceManager.instance.player.Avatar != null) {
				GUI.DrawTexture (new Rect (10, 10, 75, 75), UM_GameServiceManager.instance.player.Avatar);
			}
		}
	}

	// Update is called once per frame
	void Update () {
		// A non-zero score is the request. lbNumber is 1-based into the configured leaderboards;
		// 0 or an out-of-range value names no configured leaderboard, so nothing is submitted.
		if (JCBridge.lbScore != 0) {
			if (JCBridge.lbNumber >= 1 && JCBridge.lbNumber <= UltimateMobileSettings.Instance.Leaderboards.Count)
				UM_GameServiceManager.instance.SubmitScore (UltimateMobileSettings.Instance.Leaderboards [JCBridge.lbNumber - 1].id, (long)JCBridge.lbScore);
			JCBridge.lbNumber = 0;
			JCBridge.lbScore = 0;
		}
		if (JCBridge.lbLaunch) {
			UM_GameServiceManager.instance.ShowLeaderBoardsUI();
			JCBridge.lbLaunch = false;
		}
		if (JCBridge.achLaunch) {
			JCBridge.achLaunch = false;
		}
	}

	private void OnPlayerConnected() {

	}
	
	private void OnPlayerDisconnected() {
		
	}

}
