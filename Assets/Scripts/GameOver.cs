/*
 * Shows the end-of-round screen. Update watches Monitor.gameStatus, and on a win or a loss it
 * clears the labels, sets the heading text (and the time labels on a win), and starts typeTheText.
 * It then moves gameStatus to the matching display state, so the setup runs once per result.
 * typeTheText types the heading one letter at a time, then starts blinkDescriptionLabel, which
 * keeps calling itself through an iTween callback.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class GameOver : MonoBehaviour
{
	public Text headingLabel;
	public Text descriptionLabel;
	public Text timeTaken, timeBest;
	public AudioClip tickSound, hitSound;
	public Transform star_1, star_2, star_3, bestTimeBadge;
	private string headingStr = "";
	private string descriptionStr = ""; 
	private bool notExecuted = false;
	private Vector3 actualScale;
	public virtual void Awake()
	{
	}
	
	public virtual void Start()
	{
		resetAll();
		notExecuted = true;
		actualScale = transform.localScale;
	}
	
	public virtual void resetAll()
	{
		headingLabel.text = "";
		descriptionLabel.text = "";
		headingStr = "";
		descriptionStr = "";
		descriptionLabel.active = false;
		// Only star_1 is checked; the other three transforms are assumed to be assigned whenever
		// it is.
		if(star_1 != null){
			star_1.localScale = Vector3.zero;
			star_2.localScale = Vector3.zero;
			star_3.localScale = Vector3.zero;
			bestTimeBadge.localScale = Vector3.zero;
		}
	}
	
	public virtual void setLabelText()
	{
	}
	
	public virtual void Update()
	{
		if(Monitor.gameStatus == (int)GameStatus.playerWins)
		{
			resetAll();
			headingStr = "Mission Accomplished";
			setTimes();
			StartCoroutine(typeTheText());
			Monitor.gameStatus = (int)GameStatus.playerWinsDScreen;
		}
		if(Monitor.gameStatus == (int)GameStatus.playerLost)
		{
			resetAll();
			headingStr = "You Loose";
			descriptionStr = "Try Again You Can Do It.";
			StartCoroutine(typeTheText());
			Monitor.gameStatus = (int)GameStatus.playerLoseDScreen;
		}
	}
	
	public virtual void setTimes(){
		int gotTime = Monitor.timeTaken;
		// timeTaken counts hundredths of a second. For example, 12345 gives 123 seconds, shown as
		// "02:03:45". Minutes above 99 print with more digits.
		int totalSecs = gotTime / 100;
		string minutes = "" + (totalSecs / 60);
		string seconds = "" + (totalSecs % 60);
		string miliSecs = "" + (gotTime % 100);
		if(totalSecs / 60 < 10)
		minutes = "0"+minutes;
		if(totalSecs % 60 < 10)
		seconds = "0"+seconds;
		if(gotTime % 100 < 10)
		miliSecs = "0"+miliSecs;
		timeTaken.text = "Time Taken: "+minutes+":"+seconds+":"+miliSecs;
		
		timeBest.text = Monitor.finalLabel;
		// A previous time of 0 means there is no earlier best, so the second line is left out.
		if(Monitor.prevTimeTaken != 0)
		{
			gotTime = Monitor.prevTimeTaken;
			totalSecs = gotTime / 100;
			minutes = "" + (totalSecs / 60);
			seconds = "" + (totalSecs % 60);
			miliSecs = "" + (gotTime % 100);
			if(totalSecs / 60 < 10)
			minutes = "0"+minutes;
			if(totalSecs % 60 < 10)
			seconds = "0"+seconds;
			if(gotTime % 100 < 10)
			miliSecs = "0"+miliSecs;
			timeBest.text += "\n"+"Previous Best Time: "+minutes+":"+seconds+":"+miliSecs;
		}
	}
	
	public virtual IEnumerator typeTheText()
	{
		JCBridge.LaunchAdInterstitial();
		// Shows one more letter every 0.13 seconds, so a 20-letter heading takes 2.6 seconds.
		for(int i = 0; i < headingStr.Length; i++){
        	headingLabel.text = headingStr.Substring(0, i+1);
        	yield return new WaitForSeconds(0.13f);
		}
		blinkDescriptionLabel();
		if(Monitor.gameStatus == (int)GameStatus.playerWinsDScreen){
			yield return new WaitForSeconds(1);
		}
	}
	
	public virtual void vibrateSelf()
	{
		iTween.ShakePosition(transform.gameObject, iTween.Hash("x", 5, "y", -5, "time", 0.1f));
	}
	
	public virtual void blinkDescriptionLabel()
	{
		descriptionLabel.text = descriptionStr;
		if(descriptionLabel.active){
			descriptionLabel.active = false;
		}
		else if(!descriptionLabel.active){
			descriptionLabel.active = true;
		}
		// Tweens to the scale saved in Start, so the size does not change. The 0.55 second tween
		// acts as a timer whose oncomplete calls this method again, which flips the description
		// label's visibility every 0.55 seconds with no end.
		iTween.ScaleTo(gameObject, iTween.Hash("scale",actualScale,"time",0.55f,"oncomplete","blinkDescriptionLabel","oncompletetarget",gameObject));
	}
}
