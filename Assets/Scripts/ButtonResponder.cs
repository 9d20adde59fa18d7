/*
 * Turns clicks, holds and releases on a numbered UI button into game actions, working through
 * static state shared on Monitor, GamePlay and JCBridge and lives stored under the PlayerPrefs key
 * "remainingLives". Each handler switches on buttonNumber. A click either loads a scene, changes
 * Time.timeScale, spends lives, or fills Monitor.responseHeading and responseDescription and sets
 * alertStatus to show an alert. Every frame OnUpdate enables or disables the button from
 * alertStatus and handles any nonzero JCBridge.inAppResponse before resetting it to 0.
 * buyThisGemPack only posts JCBridge.inAppRequest, and OnUpdate is where a response is handled.
 */
using UnityEngine;

[System.Serializable]
public class ButtonResponder : ButtonListener
{
	public int buttonNumber = 0;
	
	private bool prevStatus = false;
	
	public override void OnStart(){
		switch(buttonNumber){
			case 1:
				break;
		}
		// Runs for every button number, so starting any responder clears whatever alert was
		// showing.
		Monitor.alertStatus = 0;
	}
	
	/// <summary>
	/// Button 4 works while held: backCam stays true only while it is held and the player is
	/// active, and exit, release and click all set it back to false.
	/// </summary>
	public override void OnButtonHold(){
		switch(buttonNumber){
			case 4:
				if(GamePlay.playerStatus == PlayerStatus.actived)
				Monitor.backCam = true;
				break;
		}
	}
	
	public override void OnButtonExit(){
		switch(buttonNumber){
			case 4:
				Monitor.backCam = false;
				break;
		}
	}
	
	public override void OnButtonUp(){
		switch(buttonNumber){
			case 4:
				Monitor.backCam = false;
				break;
		}
	}
	
	public override void OnButtonClicked()
	{
		respondToButtonClick();
	}
	
	public void respondToButtonClick(){
		switch(buttonNumber){
//		menu buttons
			case 1://start button
				Monitor.alertStatus = 1;
				print("alertStatus"+Monitor.alertStatus);
				Monitor.delegateObject.activateLoading();
				Monitor.gameStatus = 0;
				// A new game from the start button always begins at level 1 with a restart cost of
				// one life.
				Monitor.requiredKeys = 1;
				Monitor.availableKeys = PlayerPrefs.GetInt("remainingLives");
				PlayerPrefs.SetInt("selectedLevel", 1);
				Application.LoadLevel("GunSelection");
			break;
			case 2://help button
				Monitor.alertStatus = 1;
				Monitor.delegateObject.activateLoading();
				Monitor.gameStatus = 0;
				Application.LoadLevel("HelpScene");
			break;
//			help scene button
			case 3://back to menu button
				Monitor.alertStatus = 1;
				Monitor.gameStatus = 0;
				Monitor.delegateObject.activateLoading();
				Time.timeScale = 1;
				Application.LoadLevel("FirstScene");
			break;
			case 4://Back_Cam_Button
				Monitor.backCam = false;
			break;
			case 5://Pause_Button
				// Pausing works only from gameStatus 1. It moves the status to 10 and slows time
				// to 0.001 rather than 0. Case 6 restores scale 1 and status 1.
				if(Monitor.gameStatus == 1){
					iTween.Stop(Camera.main.gameObject);
					JCBridge.LaunchAdInterstitial();
					Monitor.gameStatus = 10;
					Time.timeScale = 0.001f;
				}
			break;
			case 6://unpause_button
				Time.timeScale = 1;
				GamePlay.@delegate.ShowGameInterface(2);
				Monitor.gameStatus = 1;
			break;
			case 7://Restart_Button
				Time.timeScale = 1;
				// Restarting costs requiredKeys lives. Having exactly that many is enough here,
				// as for button 102.
				if(PlayerPrefs.GetInt("remainingLives")>= Monitor.requiredKeys){
					PlayerPrefs.SetInt("remainingLives", PlayerPrefs.GetInt("remainingLives") - Monitor.requiredKeys);
					// alertStatus is 1 only for the activateLoading call and is back at 0 before
					// the scene reloads.
					Monitor.alertStatus = 1;
					Monitor.delegateObject.activateLoading();
					Monitor.alertStatus = 0;
					Monitor.availableKeys = PlayerPrefs.GetInt("remainingLives");
					Monitor.requiredKeys*=1;
					Application.LoadLevel(Application.loadedLevel);
				}
				else{
					// Picks the pack to offer from the shortfall in lives. The loop never breaks,
					// so the last pack whose size is below the shortfall wins. For example, with
					// pack sizes 5, 10, 20 at indexes 1 to 3, a shortfall of 7 gives pack 2 and a
					// shortfall of 25 gives 4. inAppGemsGiven and inAppGemsPrice must therefore
					// have an index 4.
					int requiredPack1 = 1;
					for(int i = 1; i <= 3; i++)
					if(Monitor.requiredKeys - PlayerPrefs.GetInt("remainingLives") > Monitor.inAppGemsGiven[i])
					requiredPack1 = i + 1;
					Monitor.responseHeading = "Not Enough Lifes!";
					Monitor.responseDescription = "Buy "+Monitor.inAppGemsGiven[requiredPack1]+ " lifes for $"+Monitor.inAppGemsPrice[requiredPack1]+"?";
					Monitor.alertStatus = 2;
				}
			break;
			case 8://Next_Level_Button
				Time.timeScale = 1;
				Monitor.gameStatus = 0;
				
				// Going on to the next level and going to the main menu both advance selectedLevel
				// by one.
				PlayerPrefs.SetInt("selectedLevel", PlayerPrefs.GetInt("selectedLevel")+1);
				Application.LoadLevel("GunSelection");
			break;
			case 9://Main_Menu_Button
				Monitor.alertStatus = 1;
				Monitor.delegateObject.activateLoading();
				Monitor.gameStatus = 0;
				Time.timeScale = 1;
				PlayerPrefs.SetInt("selectedLevel", PlayerPrefs.GetInt("selectedLevel")+1);
				Application.LoadLevel("FirstScene");
			break;
			case 10:
				Time.timeScale = 1;
				Monitor.alertStatus = 0;
				GamePlay.@delegate.EndGame();
			break;
			case 11:
				Monitor.responseHeading = "Alert!";
				Monitor.responseDescription = "You will lose current game progress.";
				Monitor.alertStatus = 6;
			break;
			case 100:
				Time.timeScale = 1;
				// Chooses the pack the same way case 7 does, then only posts the purchase request.
				int requiredPack = 1;
				for(int j = 1; j <= 3; j++)
				if(Monitor.requiredKeys - PlayerPrefs.GetInt("remainingLives") > Monitor.inAppGemsGiven[j])
				requiredPack = j + 1;
				buyThisGemPack(requiredPack);
			break;
			case 101:
				Monitor.alertStatus = 0;
			break;
			case 102:
				Time.timeScale = 1;
				if(PlayerPrefs.GetInt("remainingLives") >= Monitor.requiredKeys){
					PlayerPrefs.SetInt("remainingLives", PlayerPrefs.GetInt("remainingLives") - Monitor.requiredKeys);
					Monitor.availableKeys = PlayerPrefs.GetInt("remainingLives");
					Monitor.requiredKeys*=1;
					Monitor.alertStatus = 1;
					Monitor.delegateObject.activateLoading();
					Monitor.alertStatus = 0;
					Application.LoadLevel(Application.loadedLevel);
				}
				else{
					int requiredPack2 = 1;
					for(int l = 1; l <= 3; l++)
					if(Monitor.requiredKeys - PlayerPrefs.GetInt("remainingLives") > Monitor.inAppGemsGiven[l])
					requiredPack2 = l + 1;
					Monitor.responseHeading = "Not Enough Lifes!";
					Monitor.responseDescription = "Buy "+Monitor.inAppGemsGiven[requiredPack2]+ " lifes for $"+Monitor.inAppGemsPrice[requiredPack2]+"?";
					Monitor.alertStatus = 2;
				}
			break;
			case 103:
				Time.timeScale = 1;
				Monitor.alertStatus = 0;
				// Above level 20 this clears firstTime and returns to the menu. Otherwise the
				// click only closes the alert.
				if(PlayerPrefs.GetInt("selectedLevel") > 20){
					PlayerPrefs.SetInt("firstTime", 0);
					Application.LoadLevel("FirstScene");
				}
			break;
			case 104:
				Monitor.alertStatus = 1;
				Monitor.delegateObject.activateLoading();
				Monitor.gameStatus = 0;
				Time.timeScale = 1;
				Application.LoadLevel("FirstScene");
			break;
			case 105:
				Monitor.alertStatus = 1;
				Monitor.gameStatus = 0;
				Time.timeScale = 1;
				Application.LoadLevel("FirstScene");
			break;
			case 106:
				GamePlay.@delegate.BuyBulletsRunTime();
			break;
			case 107:
			GamePlay.@delegate.OnSuccessfulPurchase();
			Monitor.alertStatus = 0;
			break;
			case 108:
			GamePlay.@delegate.BuyInApp();
			break;
		}
		// All clicks play the button sound except those on buttons 4 and 12.
		if(buttonNumber != 4 && buttonNumber != 12)
		MusicPlayingScript.@delegate.playButtonSound();
	}
	
	public override void OnUpdate(){
		// While any alert is up, only the alert buttons 100 to 108 stay clickable.
		if(Monitor.alertStatus != 0 && buttonNumber != 100 && buttonNumber != 101 && buttonNumber != 102 && buttonNumber != 103 
		&&
		 buttonNumber != 104 && buttonNumber != 105 && buttonNumber != 106 && buttonNumber != 107
		 && buttonNumber != 108)
		isEnabled = false;
		else
		isEnabled = true;
		// inAppResponse is static, so the first responder to update after it turns nonzero handles
		// it and clears it, and every other responder then sees 0. A value of 1 always grants pack
		// 1, 2 adds cashGiven to availableBalance, and -1 shows the failure alert. Any other
		// nonzero value is cleared without effect.
		if(JCBridge.inAppResponse != 0){
			print("JCBridge.inAppResponse:BR: "+JCBridge.inAppResponse);
			switch(JCBridge.inAppResponse){
				case 1:giveThisGemPack(1);break;
				case 2:PlayerPrefs.SetInt("availableBalance",PlayerPrefs.GetInt("availableBalance")+GamePlay.@delegate.cashGiven);
					GamePlay.@delegate.BuyBulletsRunTime();
				break;
				case -1:
					Monitor.responseHeading = "Purchase Unsuccessful!";
					Monitor.responseDescription = "No money was removed\nfrom Your Account.";
					Monitor.alertStatus = 4;
				break;
			}
			JCBridge.inAppResponse = 0;
		}
	}
	
	public void giveThisGemPack(int pack){
		// Lives are added to the stored count, and availableKeys is copied from storage so both
		// agree.
		PlayerPrefs.SetInt("remainingLives", PlayerPrefs.GetInt("remainingLives") + Monitor.inAppGemsGiven[pack]);
		Monitor.availableKeys = PlayerPrefs.GetInt("remainingLives");
		Monitor.responseHeading = "Purchase Successful!";
		Monitor.responseDescription = ""+Monitor.inAppGemsGiven[pack]+" keys pack purchased.";
		Monitor.alertStatus = 4;
		MusicPlayingScript.@delegate.playCashSound();
	}
	
	public void buyThisGemPack(int pack){
		// Setting alertStatus to 1 disables every button numbered below 100 until a response
		// changes it.
		Monitor.alertStatus = 1;
		JCBridge.inAppRequest = pack;
	}
}
