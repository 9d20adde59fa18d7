/*
 * Button subclass that prepares Unity Ads in OnAwake. When clicked with buttonNumber 7, it shows a
 * video ad and reports the outcome through Monitor's static fields.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;


public class ButtonResponderCS : ButtonListenerCS {
public int buttonNumber;
	/// <summary>
	/// Called from the base Awake; ads are set up only where Advertisement.isSupported is true.
	/// </summary>
	public override void OnAwake(){
		//To set advertisement details
		if (Advertisement.isSupported)
		{
			Advertisement.allowPrecache = true;
			Advertisement.Initialize( "YOUR_UNITY_ADS_GAME_ID", true );
		}
		else
		{			
			Debug.Log("Platform not supported");
		}
			
	}
	
	// Update is called once per frame
	public override void OnUpdate () {	
		
	}
	
	public override void OnButtonClicked(){	
		respondToButtonClick ();
		print("Clicked");
		
	}
	
	public override void OnButtonDown(){	
		print("Down");
	}
	
	public override void OnButtonUp(){	
		print("Exit");
	}
	void respondToButtonClick(){
		print ("Clicked");
		// Only buttonNumber 7 has an action; any other number does nothing.
		switch (buttonNumber)
		{
			case 7:
				Monitor.alertStatus=0;
				if (Advertisement.isReady ())
				{
					ShowOptions optionsd = new ShowOptions();
					optionsd.pause = true;		
					optionsd.resultCallback=result  =>  { 
					Debug.Log(result.ToString());
						// A finished video adds one to the stored remainingLives, which reads 0 if
						// never saved, so the first reward stores 1. Results other than Finished
						// or Failed change nothing.
						if(result.ToString()=="Finished")
						{
							int noOfKeys=1;
							PlayerPrefs.SetInt("remainingLives", PlayerPrefs.GetInt("remainingLives")+noOfKeys);
							Monitor.availableKeys=PlayerPrefs.GetInt("remainingLives");
							Monitor.responseHeading="Free Lifes!";
							Monitor.responseDescription="YOU GOT "+noOfKeys+" LIFE.";						
							Monitor.alertStatus=4;
						}
						if(result.ToString()=="Failed")
						{
							Monitor.responseHeading="Connection Failed!";
							Monitor.responseDescription="Unable to load video.Please try again\nlater.";						
							Monitor.alertStatus=4;
						}
					};
					Advertisement.Show (null,optionsd);
				}
				else
				{
					Monitor.responseHeading="Connection Failed!";
					Monitor.responseDescription="Unable to load video.Please try again\nlater.";						
					Monitor.alertStatus=4;
				}
				break;
				
		}			
	}
}
