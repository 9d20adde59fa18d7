/*
 * Runs a gun shop screen. On first launch it seeds PlayerPrefs from each gun's BulletInfo with
 * bullets, stats and a locked status, then unlocks gun 1. After that it shows the chosen gun's
 * stat bars, model, lock state and ammo offer. Selection goes through ShowGunInfo, which hands
 * unlocked guns to ShowBulletsInfo; BuyBullets and BuyGun change the stored balance, bullets and
 * status and then redraw through those methods. PlayerPrefs keys use 1-based gun numbers while the
 * UI arrays are 0-based, hence the many -1 offsets.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI; 


[System.Serializable]
public class GunSelection : MonoBehaviour{
	public RawImage[] highlighterImage;
	public RawImage[] gunImageArray;
	public RawImage indicator_buyBullets;
	public Text discription;
	[System.NonSerialized]
	public static GunSelection @delegate;
	public Transform gunsParent;
	public RawImage button_Buy;
	int gunFlag;
	int availableBullets;
	/// <summary>
	/// buyBullets and clipPrize hold the offer currently on screen; ShowGunInfo loads them from
	/// BulletInfo, ShowBulletsInfo may shrink them, and BuyBullets spends exactly these values.
	/// </summary>
	int buyBullets;
	int clipPrize;
	public RawImage displayImage;
	public Image image_Black;
	public Text label_selectedGunName;
	public Text label_gunName;
	public Text label_totalBullets ;
	public Text label_buyBullets ; 
	public Text label_buyInfo ;
	public Text label_availableBalance ;
	public Text[] label_availableBullets ;
	public Text[] label_gunNames ;

	int selectedGunNum;
	/// <summary>
	/// Cap on stored bullets per gun; ShowBulletsInfo trims the offer so a purchase cannot pass it.
	/// </summary>
	int MaximumBullets= 999;


	public Image[] imageArray;
	public Text label_unlockPrice;
	public RawImage image_lock;
	public ScrollRect scrolRect;

	/// <summary>
	/// Divisors that turn BulletInfo stats into bar widths, e.g. damagePerShot 3 gives 3/6 = 0.5 of
	/// the bar; a stat above its maximum draws a bar wider than its designed size.
	/// </summary>
	float maximum_damage = 6;
	float maximum_clipSize = 45;
	float maximum_reload = 4;
	float maximum_fireRate = 14;


	public RectTransform rectTransform_Damage;
	public RectTransform rectTransform_clipPack;
	public RectTransform rectTransform_Reload;
	public RectTransform rectTransform_FireRate;

	/// <summary>
	/// Full bar sizes captured once in Awake; ShowGunInfo always scales from these, so repeated
	/// selections do not shrink the bars cumulatively.
	/// </summary>
	Vector2 actualSize_Damage;
	Vector2 actualSize_clipSize;
	Vector2 actualSize_reload;
	Vector2 actualSize_FireRate;
	float damageFraction;
	float clipSizeFraction;
	float reloadFraction;
	float fireRateFraction;


	/// <summary>
	/// Unlock prices indexed by gun number minus one. Index 0 stays 0 for the starting gun, and
	/// indices 1 to 4 are filled in Start.
	/// </summary>
	int[] gunPrizeArray ;

	public RuntimeAnimatorController[] animatorControllerArray;

	public string[] gunsNameStr;

	public Image image_alert_1;
	public Image image_alert_2;
	public Image image_alert_3;
	public Image image_alert_4;

	int lowAmmoSize = 99;
	public Image lowAmmoImage;
	public Image image_BulletInFo;
	/// <summary>
	/// stopBlinking is the stop flag for the DisplayIndicator blink loop; blinkLoop counts started
	/// loops so an older loop can see it has been replaced.
	/// </summary>
	int stopBlinking=0;
	int blinkLoop;
	/// <summary>
	/// Entry i belongs to gun i+2, since gun 1 never has a lock image; Awake and BuyGun both rely
	/// on this offset.
	/// </summary>
	public RawImage[] gunsLockImages;

	/// <summary>
	/// Bullets granted by DisableAlerts mode 1.
	/// </summary>
	int bulletsGiven =30;

	public void Awake () {
		@delegate = this;
		// WaitForSeconds uses scaled time, so a zero time scale would freeze the blink loop and
		// Start's delay.
		Time.timeScale = 1;

		gunsNameStr = new string[]{ "MP5", "STONER 63", "FN SCAR L", "AKS-74","MG4"	} ;
		// GetInt returns 0 for a missing key, so this block runs only until FirstTime_1 is
		// written. All guns are first written as locked, and gun 1 is unlocked afterwards.
		if(PlayerPrefs.GetInt("FirstTime_1")==0){
			PlayerPrefs.SetInt("selectedGun", 1);
			for(int i=0; i<label_availableBullets.Length; i++){
				// The stats come from the BulletInfo on each bullets label's parent, so each label
				// must sit under its gun's BulletInfo object.
				BulletInfo bulletInfo = (BulletInfo)label_availableBullets[i].transform.parent.GetComponent(typeof(BulletInfo));
				PlayerPrefs.SetInt("availableBullets_"+(i+1), 100);
				PlayerPrefs.SetInt("gunStatus_"+(i+1), 0);
				PlayerPrefs.SetFloat("damage_"+(i+1), bulletInfo. damagePerShot);
				PlayerPrefs.SetInt("clipSize_"+(i+1), bulletInfo. clipSize);
				PlayerPrefs.SetFloat("reloadDur_"+(i+1), bulletInfo. reloadDur);
				// The fire rate is stored truncated to an int.
				PlayerPrefs.SetInt("fireRate_"+(i+1), (int) bulletInfo. fireRate);
				PlayerPrefs.SetInt("clipPrize_"+(i+1), bulletInfo. clipPrize);
			}
			PlayerPrefs.SetInt("availableBalance", 0);
			PlayerPrefs.SetInt("gunStatus_"+1, 1);
			PlayerPrefs.SetInt("FirstTime_1", 1);		
		}
		selectedGunNum =1;
		button_Buy.gameObject.SetActive(true);
		actualSize_Damage = rectTransform_Damage.sizeDelta;
		actualSize_clipSize = rectTransform_clipPack.sizeDelta;
		actualSize_reload = rectTransform_Reload.sizeDelta;
		actualSize_FireRate = rectTransform_FireRate.sizeDelta;
		gunPrizeArray = new int[10];
		stopBlinking =0;
		for(int i = 0; i<gunsLockImages.Length;i++){
			if(PlayerPrefs.GetInt("gunStatus_"+(i+2)) != 0)
				gunsLockImages[i].gameObject.SetActive(false);
		}
	}

	public  IEnumerator Start () {

		// The alert status is cleared here; it is set to 11111 while a blocking alert is up and
		// reset to 0 by DisableAlerts.
		Monitor.alertStatus=0;
		label_totalBullets.text = "Total\nBullets\n" + PlayerPrefs.GetInt("availableBullets_"+1);
		for(int i=0; i<label_availableBullets.Length; i++){
			if(PlayerPrefs.GetInt("gunStatus_"+(i+1)) != 0){

				label_availableBullets[i].text = ""+PlayerPrefs.GetInt("availableBullets_"+(i+1));
				label_availableBullets[i].color = PlayerPrefs.GetInt("availableBullets_"+(i+1)) > lowAmmoSize?  Color.white :Color.red;
			}
			else{
				label_availableBullets[i].text  = "/";
			}
		}
		label_availableBalance.text = "" + PlayerPrefs.GetInt("availableBalance");

		// selectedGunNum is still 1 from Awake here, so these labels and the model show gun 1
		// until ShowGunInfo redraws for the stored gun.
		label_selectedGunName.text = gunsNameStr[selectedGunNum-1];

		label_gunName.text =  gunsNameStr[selectedGunNum-1] + "\nAmmo";

		for (int i=0; i < gunsParent.childCount; i ++) {
			if(i == selectedGunNum-1)
				gunsParent.GetChild(i).gameObject.SetActive(true);
			else
				gunsParent.GetChild(i).gameObject.SetActive(false);		
		}

		gunPrizeArray[1] =2000;
		gunPrizeArray[2] =5000;
		gunPrizeArray[3] =10000;
		gunPrizeArray[4] =15000;

		scrolRect.enabled = true;
		image_Black.gameObject.SetActive(false);


		image_alert_1.gameObject.SetActive(false);
		image_alert_2.gameObject.SetActive(false);
		image_alert_3.gameObject.SetActive(false);
		image_alert_4.gameObject.SetActive(false);

		indicator_buyBullets.gameObject.SetActive(false);
		selectedGunNum = PlayerPrefs.GetInt("selectedGun");
		// The player is stuck when the balance is below gun 1's clip price and the stored gun has
		// no bullets. Input is then blocked with the black overlay and alert 4, and the status is
		// set after a 0.25 s wait.
		if (PlayerPrefs.GetInt("availableBalance") < PlayerPrefs.GetInt("clipPrize_1") && PlayerPrefs.GetInt("availableBullets_"+selectedGunNum) <= 0 ) {
			gunsParent.GetComponent<Collider>().enabled = false;
			scrolRect.enabled = false;
			image_Black.gameObject.SetActive(true);
			image_alert_4.gameObject.SetActive(true);
			yield return new WaitForSeconds (0.25f);
			Monitor.alertStatus =11111;
		}

		for (int i=0; i < highlighterImage.Length; i ++)
		{
			if (selectedGunNum-1 == i )
				highlighterImage[i].gameObject.SetActive(true);
			else
				highlighterImage[i].gameObject.SetActive(false);
			
		}	
		// Redraws everything for the gun read from PlayerPrefs.
		ShowGunInfo(selectedGunNum,  gunImageArray[selectedGunNum-1]);

	}

	public void Update () {
		// Runs every frame while a locked gun is selected, so a new mode-0 coroutine starts each
		// frame. Setting stopBlinking to 1 ends any mode-1 blink loop.
		if(PlayerPrefs.GetInt("gunStatus_"+selectedGunNum) == 0){
			StartCoroutine(DisplayIndicator(0));
			stopBlinking =1;
		}

	}

	/// <summary>
	/// Makes gunNumber the selection and redraws the highlight, tiles, stat bars and model.
	/// rawImage must carry a BulletInfo, and it is kept so that BuyGun can redraw after an unlock.
	/// </summary>
	public void ShowGunInfo ( int gunNumber, RawImage rawImage) {
		selectedGunNum  = gunNumber;
		displayImage = rawImage;
		for (int i=0; i < highlighterImage.Length; i ++)
		{
			if (selectedGunNum-1 == i )
				highlighterImage[i].gameObject.SetActive(true);
			else
				highlighterImage[i].gameObject.SetActive(false);
			
		}




		// Tile colours: the selected gun is yellow, unlocked guns are white and locked guns are
		// dimmed.
		for (int i=0; i < imageArray.Length; i ++)
		{
			if(i == selectedGunNum-1)
				((Image)imageArray[i].GetComponent(typeof(Image))).color = Color.yellow;
			else if(PlayerPrefs.GetInt("gunStatus_"+(i+1)) != 0)
				((Image)imageArray[i].GetComponent(typeof(Image))).color = Color.white;
			else
				((Image)imageArray[i].GetComponent(typeof(Image))).color = new Color(110f/255f,100f/255f,50f/255f,1f);
		}

		BulletInfo bulletInfo =  (BulletInfo)rawImage.GetComponent(typeof(BulletInfo));
		damageFraction =  bulletInfo.damagePerShot/maximum_damage ;
		// clipSize is an int but the divisor is a float, so this is float division: 30 / 45 gives
		// about 0.667.
		clipSizeFraction =  bulletInfo.clipSize/maximum_clipSize ;
		reloadFraction =  bulletInfo.reloadDur/maximum_reload ;
		fireRateFraction = bulletInfo.fireRate/maximum_fireRate ;
		label_selectedGunName.text = gunsNameStr[selectedGunNum-1];
		rectTransform_Damage.sizeDelta = new Vector2(actualSize_Damage.x * damageFraction, rectTransform_Damage.sizeDelta.y); 
		rectTransform_clipPack.sizeDelta = new Vector2(actualSize_clipSize.x * clipSizeFraction, rectTransform_clipPack.sizeDelta.y); 
		rectTransform_Reload.sizeDelta = new Vector2(actualSize_reload.x * reloadFraction, rectTransform_Reload.sizeDelta.y); 
		rectTransform_FireRate.sizeDelta = new Vector2(actualSize_FireRate.x * fireRateFraction, rectTransform_FireRate.sizeDelta.y); 
		ObjectRotater.@delegate.Restart();
		for (int i=0; i < gunsParent.childCount; i ++) {
			if(i == selectedGunNum-1)
				gunsParent.GetChild(i).gameObject.SetActive(true);
			else
				gunsParent.GetChild(i).gameObject.SetActive(false);		
		}

		// An unlocked gun loads its clip offer from BulletInfo and is saved as selectedGun. A
		// locked gun shows its price, and selectedGun is written back unchanged, so the stored
		// choice stays on the last unlocked gun.
		if(PlayerPrefs.GetInt("gunStatus_"+selectedGunNum) != 0){
			image_BulletInFo.gameObject.SetActive(true);	
			image_lock.gameObject.SetActive(false);

			label_buyInfo.text ="";
			// Reloading from BulletInfo undoes any reduction ShowBulletsInfo made for the
			// previously shown gun.
			buyBullets	= bulletInfo.buyBullets;
			clipPrize = bulletInfo.clipPrize;

			PlayerPrefs.SetInt("selectedGun", gunNumber);


			ShowBulletsInfo(buyBullets, clipPrize);

		}
		else{
			image_BulletInFo.gameObject.SetActive(false);
			image_lock.gameObject.SetActive(true);
			label_unlockPrice.text = gunPrizeArray[selectedGunNum-1]+" $";	
			label_buyInfo.text = "Buy this gun for "+gunPrizeArray[selectedGunNum-1];	
			PlayerPrefs.SetInt("selectedGun", PlayerPrefs.GetInt("selectedGun"));
		}
	}

	/// <summary>
	/// The parameters shadow the fields: comparisons use the parameters, while reductions write
	/// this.buyBullets and this.clipPrize. For example, with a clip of 30 for 100 and 985 in stock,
	/// the space is 14; 14 &lt; 15 but 14 &gt;= 10, so the offer becomes 14 bullets for 100/3 = 33.
	/// </summary>
	public void ShowBulletsInfo (  int buyBullets,   int clipPrize ) {
		int availableBuyBullets ;


		button_Buy.gameObject.SetActive(true);
		label_totalBullets.text = "Total\nBullets \n" + PlayerPrefs.GetInt ("availableBullets_"+selectedGunNum);
		label_gunName.text =  gunsNameStr[selectedGunNum-1] + "\nAmmo";
		// Low ammo starts the blink loop; otherwise setting the flag to 1 stops a running loop at
		// its next 0.25 s tick. A new loop ends the one before it.
		if(PlayerPrefs.GetInt("availableBullets_"+selectedGunNum)<lowAmmoSize && PlayerPrefs.GetInt("gunStatus_"+selectedGunNum) != 0){
			StartCoroutine(DisplayIndicator(1));
			stopBlinking =0;
		}
		else{ stopBlinking =1;StartCoroutine(DisplayIndicator(0));}

		label_availableBullets[selectedGunNum-1].text =""+PlayerPrefs.GetInt ("availableBullets_"+selectedGunNum);
		// White starts at exactly lowAmmoSize here, whereas Start needs more than lowAmmoSize.
		label_availableBullets[selectedGunNum-1].color = PlayerPrefs.GetInt("availableBullets_"+selectedGunNum ) >= lowAmmoSize ? Color.white : Color.red;

		// The balance is compared with the full clip price before any reduction, so a balance that
		// covers only the reduced price still shows the not-enough-money text.
		if (PlayerPrefs.GetInt ("availableBalance") >= clipPrize	) {
			// A full clip is offered only while the total stays within MaximumBullets (999).
			// Otherwise the offer is cut to the remaining space at a reduced price.
			if (PlayerPrefs.GetInt ("availableBullets_"+selectedGunNum) +buyBullets  <= MaximumBullets )
				label_buyBullets.text = "Buy " + buyBullets +"\nbullets "+  clipPrize;
			else{
				availableBuyBullets = MaximumBullets -  PlayerPrefs.GetInt ("availableBullets_"+selectedGunNum);
				if(PlayerPrefs.GetInt ("availableBullets_"+selectedGunNum) < MaximumBullets){
					this.buyBullets = availableBuyBullets;
					if(availableBuyBullets >= buyBullets/2){
						this.clipPrize = clipPrize/2;
					}
					else if(availableBuyBullets >=buyBullets/3){
						this.clipPrize = clipPrize/3;
					}
					else{
						this.clipPrize = clipPrize/4;
					}


					label_buyBullets.text = "Buy " + this.buyBullets +"\nbullets "+ this.clipPrize +" $"; 
				}
				else{
					label_buyBullets.text = "Ammo is full ";
					button_Buy.gameObject.SetActive(false);
				}
			}
		} else {
			button_Buy.gameObject.SetActive(false);
			if(PlayerPrefs.GetInt("availableBullets_"+selectedGunNum) < MaximumBullets)
				label_buyBullets.text = "Not enough money" ;
			else
				label_buyBullets.text = "Ammo is Full" ;	
		}
	}

	/// <summary>
	/// Adds and charges the fields last set by ShowGunInfo or ShowBulletsInfo, with no balance
	/// check of its own. It relies on button_Buy being hidden when the offer is unaffordable or
	/// ammo is full, then recomputes the next offer from the new totals.
	/// </summary>
	public void BuyBullets () {
		PlayerPrefs.SetInt("availableBullets_"+selectedGunNum, PlayerPrefs.GetInt ("availableBullets_"+selectedGunNum) + buyBullets);
		PlayerPrefs.SetInt("availableBalance", PlayerPrefs.GetInt ("availableBalance") - clipPrize);
		label_availableBullets[selectedGunNum-1].text =""+PlayerPrefs.GetInt ("availableBullets_"+selectedGunNum);
		label_availableBalance.text = "" + PlayerPrefs.GetInt ("availableBalance") ;
		label_totalBullets.text = "Total\nBullets \n" + PlayerPrefs.GetInt ("availableBullets_"+selectedGunNum);
		ShowBulletsInfo(buyBullets, clipPrize);

	}

	/// <summary>
	/// stats 1 is a purchase request: it shows alert 1 when the balance is short, alert 3 when gun
	/// n-1 is still locked, and otherwise alert 2. stats 2 performs the unlock, and stats 3
	/// cancels. The overlay and input lock below run for every value, and modes 2 and 3 undo them
	/// through DisableAlerts.
	/// </summary>
	public void BuyGun (   int stats ) {
		gunsParent.GetComponent<Collider>().enabled=false;
		Monitor.alertStatus =11111;
		scrolRect.enabled = false;
		image_Black.gameObject.SetActive(true);
		if (stats == 1) {
			if (PlayerPrefs.GetInt ("availableBalance") >= gunPrizeArray[selectedGunNum-1]) {
				if(selectedGunNum == 2){
					if(PlayerPrefs.GetInt("gunStatus_1") == 0){
						image_alert_3.gameObject.SetActive(true);
						discription.text = "You need to unlock\ngun "+ gunsNameStr[0];
					}	
					else
						image_alert_2.gameObject.SetActive(true);	
				}
				else if(selectedGunNum == 3){
					if(PlayerPrefs.GetInt("gunStatus_2") == 0){
						image_alert_3.gameObject.SetActive(true);
						discription.text = "You need to unlock\ngun "+ gunsNameStr[1];
					}	
					else
						image_alert_2.gameObject.SetActive(true);	
				}
				else if(selectedGunNum == 4){
					if(PlayerPrefs.GetInt("gunStatus_3") == 0){
						image_alert_3.gameObject.SetActive(true);
						discription.text = "You need to unlock\ngun "+ gunsNameStr[2];
					}	
					else
						image_alert_2.gameObject.SetActive(true);
				}	
				else if(selectedGunNum == 5){
					if(PlayerPrefs.GetInt("gunStatus_4") == 0){
						image_alert_3.gameObject.SetActive(true);
						discription.text = "You need to unlock\ngun "+ gunsNameStr[3];
					}	
					else
						image_alert_2.gameObject.SetActive(true);				
				}			
			} else
				image_alert_1.gameObject.SetActive(true);

		}else	if (stats == 2) {
			// The gun is unlocked before ShowGunInfo runs, so the redraw takes the unlocked branch
			// and saves it as selectedGun.
			PlayerPrefs.SetInt("gunStatus_"+selectedGunNum, 1);
			PlayerPrefs.SetInt ("availableBalance", PlayerPrefs.GetInt ("availableBalance") - gunPrizeArray[selectedGunNum-1]);
			label_availableBalance.text = "" + PlayerPrefs.GetInt ("availableBalance") ;
			ShowGunInfo(selectedGunNum, displayImage);
			// The lock image index is gun number minus 2, matching the gunsLockImages layout.
			gunsLockImages[selectedGunNum-2].gameObject.SetActive(false);	
			DisableAlerts(0);
		}else	if (stats == 3) {
			DisableAlerts(0);
		}
	}

	/// <summary>
	/// Modes 0 and 1 close every alert and restore scrolling, the collider and the alert status.
	/// Mode 1 also zeroes the balance and sets the selected gun to bulletsGiven (30) bullets,
	/// coloured red at 50 or fewer.
	/// </summary>
	public void DisableAlerts (    int stats ) {
		if (stats == 0 || stats ==1) {
			scrolRect.enabled = true;
			image_alert_1.gameObject.SetActive(false);
			image_alert_2.gameObject.SetActive(false);
			image_alert_3.gameObject.SetActive(false);
			image_alert_4.gameObject.SetActive(false);
			image_Black.gameObject.SetActive(false);
			gunsParent.GetComponent<Collider>().enabled=true;
			Monitor.alertStatus =0;
		}

		if (stats == 1) {

			PlayerPrefs.SetInt ("availableBalance", 0);
			PlayerPrefs.SetInt("availableBullets_"+selectedGunNum, bulletsGiven );
			label_availableBalance.text = "" + PlayerPrefs.GetInt ("availableBalance") ;
			label_availableBullets[selectedGunNum-1].text =""+PlayerPrefs.GetInt ("availableBullets_"+selectedGunNum);
			label_availableBullets[selectedGunNum-1].color = PlayerPrefs.GetInt("availableBullets_"+selectedGunNum ) > 50 ? Color.white : Color.red;	
			label_totalBullets.text = "Total\nBullets\n" + PlayerPrefs.GetInt("availableBullets_"+selectedGunNum);
		}
	}

	/// <summary>
	/// Mode 1 toggles the low-ammo images every 0.25 s until stopBlinking becomes 1. The buy
	/// indicator shows only when the balance covers clipPrize. Mode 0 hides both at once.
	/// </summary>
	public IEnumerator DisplayIndicator (   int mode ) {
		if (mode == 1) {
			// The count starts at 1, so the first tick shows the images; odd ticks show them and
			// even ticks hide them.
			int blink =1;
			// A newer loop takes over from this one.
			int loop = ++blinkLoop;
			while (true) {
				if(blink%2 == 0){
					indicator_buyBullets.gameObject.SetActive(false);
					lowAmmoImage.gameObject.SetActive(false);
				}
				else if(stopBlinking != 1)
				  {
					if(PlayerPrefs.GetInt("availableBalance") >= clipPrize)
						indicator_buyBullets.gameObject.SetActive(true);	
					lowAmmoImage.gameObject.SetActive(true);
				}
				blink ++;
				yield return new WaitForSeconds (0.25f);
				// Checked after each wait, so a stop request or a newer loop takes effect within
				// one 0.25 s tick.
				if(stopBlinking == 1 || loop != blinkLoop){
					break;
				}
			}
		}
		if (mode == 0) {
			indicator_buyBullets.gameObject.SetActive(false);
			lowAmmoImage.gameObject.SetActive(false);
		}
	}

}
