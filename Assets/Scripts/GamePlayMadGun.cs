/*
 * Runs one level of an endless runner: it scrolls two background sets and door-gated corridors
 * toward the camera, spawns enemies from a fixed pool on a timer, keeps score, and handles the
 * pause, death, continue-with-keys and key-purchase flows. The static gameStatus is the shared
 * state machine that Update reads every frame. Status.running does the per-frame movement work,
 * while paused and allowRun are one-shot triggers that Update swaps to noStatus before starting a
 * coroutine. Buttons arrive through ButtonPressed, and purchases go out through
 * JCBridge.inAppRequest and come back through JCBridge.inAppResponse, which CheckInApps polls
 * every frame.
 */
using UnityEngine;
using System.Collections; 



[System.Serializable]
public class GamePlayMadGun : MonoBehaviour
{
	 public RunnerPlayerStatus playerStatus;
     /// <summary>
     /// Static, so it is shared by every instance and visible to other scripts. Update only acts on
     /// running, paused and allowRun; every other value leaves the level idle.
     /// </summary>
     [System.NonSerialized]public static Status gameStatus;
	 [System.NonSerialized]public static RunnerButton buttonPressed;
	
	 public SmoothLookAt smoothLookAtScript;
	 public Transform enmStopper1; //stops and restarts enemies
     public Transform enmStopper2; //stops and restarts enemies
	 public Transform ragdollPlayer;
	 public Transform[] doorArray;//0 -left 1-right
	 public Transform player;
     public Transform playerAnglePoint;//use to change player angle
     public Transform spawnPoint;
     public Transform bulletPrefab;
     public Transform labelPrefab;
	 public Transform backgroundSet1; 
	 public Transform backgroundSet2;

	 //POOLS
	 public Transform[] enemyPrefabs; //7 + 2 BG enemies 
	 /// <summary>
	 /// Start fills slot i from enemyPrefabs[i/2], so each prefab gets two pooled copies and the
	 /// array length must be at most twice the prefab count. For example, slots 0 and 1 both take
	 /// prefab 0 and get enmType 1.
	 /// </summary>
	 public Transform[] enemyArray; //storage for all enemies 
	 /// <summary>
	 /// Set by RespawnTheEnemies when it highlights a newly seen enemy type, and read by
	 /// ShowTargetEnemy to aim and move the view.
	 /// </summary>
	 Transform targetEnemy;
	 Transform bullet;
	 /// <summary>
	 /// Ragdoll instance created in PlayerDead and destroyed in ReSpawnThePlayer, so a respawn
	 /// needs a death to have happened first.
	 /// </summary>
	 Transform deadPlayer;
	 /// <summary>
	 /// A label's iTag marks whether it is free (0) or currently floating (1). PopUpLabelFrom
	 /// claims free labels, and Update or SetPopUpLableDeactive returns them.
	 /// </summary>
	 public AKLabel[] popUpLabels; //labels
	
	 public GUIText scoreLabel;
	 AKLabel label_Keys;
	 AKLabel label_Alert;
	 AKLabel label_RequiredKeys;
	 AKLabel label_temp;
	 
	 public GUITexture guiTexture_DeadAlert;
	 public GUITexture guiTexture_PauseAlert;
	 public GUITexture guiTexture_blackBg;
	 public GUITexture guitexture_InappAlert;
	 public GUITexture guitexture_help;
	 

	 public GUITexture btn_reStart;
	 public GUITexture btn_Pause;
	 public GUITexture btn_Home; 

	 public GUITexture guiTexture_Loading;
	 public GUITexture guitexture_redAlert;
	
	 public Texture2D[] botTexturesArray;
    
 	/// <summary>
 	/// Gate for timed spawning in Update. It is cleared on death, while a new enemy type is
 	/// highlighted and before the help screen ends, and it is set again by the delayed coroutines.
 	/// </summary>
 	[HideInInspector]public bool allowEnmToSpawn;
	[HideInInspector]
	public long score;
	[HideInInspector]public long bestScore;
	Vector3 playerOriginalPos;
	Vector3 cameraOriginalPos;
	/// <summary>
	/// Counts successful spawns only. RespawnTheEnemies uses it to choose the enemy type, the spawn
	/// interval and the move speed.
	/// </summary>
	int countSpawnEnemies;
	/// <summary>
	/// Not saved to PlayerPrefs, so it starts at 1 each time the scene starts and doubles on every
	/// paid continue: 1, 2, 4, 8 and so on.
	/// </summary>
	int requiredKeys;
	/// <summary>
	/// Pack size last offered by ContinueTheGame. BuyKeys maps it to a request code, and
	/// CheckInApps adds it to availableKeys on success.
	/// </summary>
	int buyKeys; 
	int availableKeys;
	/// <summary>
	/// Cooldown measured in 60 fps frames, because ShootBullet subtracts Time.deltaTime*60 on each
	/// call.
	/// </summary>
	float shootDelay;
	int savedSelectedType; //stores Newly selected enemy type.I use it not to display alert again when another enemy with same type comes
	int countHighLightedEnm;//ensures no two message come slightly one after another
	float rotateSpeed;

	/// <summary>
	/// Seconds required between spawns. It stays 0 until HelpScreenDestory sets it to 6, and
	/// RespawnTheEnemies lowers it as the count grows.
	/// </summary>
	float enmSpawnTime;
	/// <summary>
	/// Time.time of the last successful spawn. Update compares it with currentTime.
	/// </summary>
	float spawnTime;
	float currentTime;
	
	/// <summary>
	/// Distance per 60 fps frame. Update scales it by Time.deltaTime*60, so 0.08 gives 4.8 units
	/// per second.
	/// </summary>
	float bgSpeed;
	float enmSpeed;
	

	[System.NonSerialized]
	public static GamePlay gamePlay_Script;
	 	

     public AudioClip enmBlastSound1;
     public AudioClip enmBlastSound2;
     public AudioClip fireSound;
     public AudioClip bgMusic;
     public AudioClip doorOpenSound;
     public AudioClip plrDeadMusic;
     public AudioClip plrRespawnMusic;
     public AudioClip sfx_purchase;
     public AudioClip sfx_btn;
	 public AudioClip sound_NewEnemyAlert;
	 public AudioClip sound_spawnEnemy;
	 public AudioClip sound_Alert;

	 GameObject enemiesParent;
	 GameObject birdsParent;
	 GameObject labelsParent;

	 AudioSource backgroungMusic;
	
	
	
//	===============================================ABOVE are the Variables ,Function are Below===========================#####
//	====================================================================================================================######

	public void Awake() 
	{
		// First run ever: the key balance is set to 0 and the flag is stored, so later launches
		// keep the saved balance.
		MusicPlayingScript.targetMusicFlag ="game";
		if(PlayerPrefs.GetInt("comeOnceFlag11") == 0)
		{
			PlayerPrefs.SetInt("available_Keys",0);
			PlayerPrefs.SetInt("comeOnceFlag11",1);
		}
		// Time.timeScale is static and survives scene loads, so a scene left at 0 by the pause or
		// in-app dialog would otherwise start frozen.
		Time.timeScale = 1;
	
	}
	
	public void Start() 
	{
		
		// Update has no branch for firstTimePaused, so nothing scrolls or spawns until gameStatus
		// is set to allowRun.
		gameStatus   = Status.firstTimePaused; 
						
		playerStatus = RunnerPlayerStatus.alive;
		rotateSpeed = 30;
		playerOriginalPos  = new Vector3 (player.position.x,player.position.y,player.position.z);
		// Position of the object this script is on. ShowTargetEnemy and ResumeEveryThing move that
		// object as the view, and ReSpawnThePlayer puts it back here.
		cameraOriginalPos  = new Vector3 (transform.position.x,transform.position.y,transform.position.z);
		shootDelay	= 0;
		savedSelectedType = 0;
		// Starting at 1, together with the "<= 7" test in RespawnTheEnemies, this allows at most
		// seven new-enemy highlights.
		countHighLightedEnm = 1;
		enemiesParent = new GameObject("EnemiesParent");
		birdsParent   = new GameObject("Birds");
		labelsParent  = new GameObject("Lables");
		bestScore     = PlayerPrefs.GetInt("best",0);
		availableKeys = PlayerPrefs.GetInt("available_Keys");
		requiredKeys  = 1;
		
		guiTexture_PauseAlert.active	 = false;
		guiTexture_DeadAlert.active		 = false;
		guitexture_InappAlert.active     = false;
		guiTexture_blackBg.active	 	 = false;
		guitexture_redAlert.active		 = false;
		allowEnmToSpawn = false;
		bgSpeed  = .08f;
		countSpawnEnemies = 0;
		spawnTime 	= 0;
		enmSpawnTime = 0;
		// Enemies of type 6 and above move by this amount per frame in Update, so they start at
		// the background scroll speed.
		enmSpeed	= bgSpeed;
		currentTime = 0;
		//BACKGROUND MUSIC VARIABLES	SETUP
		backgroungMusic = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
        backgroungMusic.loop = true;
        backgroungMusic.playOnAwake = true;
        backgroungMusic.clip = bgMusic;
        backgroungMusic.volume = 1;
        backgroungMusic.pitch = 1;
        backgroungMusic.rolloffMode = AudioRolloffMode.Linear;
        //Starting background music
        backgroungMusic.Play();
			
		//===================================AUDIO Variables Setup
        audio.volume = 1;
				
		
		//##################################CREATING ENEMY BOTS####################### 
		for(int i = 0 ; i < enemyArray.Length ; i++ )
		{
			// Pooled copies are parked far off-screen and inactive until RespawnTheEnemies claims
			// them.
			enemyArray[i] = Instantiate(enemyPrefabs[i/2],new Vector3(-500,-500,-500),enemyPrefabs[i/2].localRotation) as Transform;
			
			enemyArray[i].GetComponent<Enemy>().enemyStatus = EnemyStatus.deActived;
			
			enemyArray[i].gameObject.SetActive(false);
			// enmType is 1-based (i/2+1), so it matches the enemyType values that
			// RespawnTheEnemies searches for; type 0 never exists.
			enemyArray[i].GetComponent<Enemy>().enmType   = (i/2+1);
			enemyArray[i].transform.parent = enemiesParent.transform;
		}
		//############################################################################## 	

		//##################################CREATING AKLabels####################### 
		int popUpLabelFontSize  = 20 *Screen.height/320;
		for(var j = 0 ; j < popUpLabels.Length ; j++ )
		{
			var akLable  	= new AKLabel(labelPrefab,(new Vector2(0,0)),"DummyStr",popUpLabelFontSize);
			akLable.setAnchor(TextAnchor.MiddleCenter);
			akLable.setAlignment(TextAlignment.Center);
			akLable.setColor(Color.white);
			akLable.iTag = 0;// 0-deActived 1-active
			popUpLabels[j] = akLable;
			popUpLabels[j].setActive(false);
			popUpLabels[j].self.parent = labelsParent.transform;
			  
		}
		//############################################################################## 
		//#################HUD ###########################
         scoreLabel.guiText.fontSize  = 25 * Screen.height/320;
		 // Offsets come from a 480x320 design and are scaled per axis. The integer arithmetic
		 // truncates, so positions can be off by a pixel.
		 scoreLabel.pixelOffset = new Vector2(-220*Screen.width/480,155*Screen.height/320);
         scoreLabel.guiText.text = "Score : " +  score;
         scoreLabel.guiText.color = Color.white;
		
		label_Keys  = new AKLabel(labelPrefab, new Vector3(160*Screen.width/480,140*Screen.height/320,6), ("Keys : " + availableKeys),popUpLabelFontSize*1.2f );
		label_Keys.setAnchor(TextAnchor.UpperLeft);
		label_Keys.setAlignment(TextAlignment.Left);
		label_Keys.setActive(false);
		
		label_RequiredKeys  = new AKLabel(labelPrefab, new Vector3(115*Screen.width/480,-100*Screen.height/320,5), ("Keys : " + requiredKeys),popUpLabelFontSize*.8f	);
		label_RequiredKeys.setAnchor(TextAnchor.UpperLeft);
		label_RequiredKeys.setAlignment(TextAlignment.Left);
		label_RequiredKeys.setActive(false);
		
		label_Alert  = new AKLabel(labelPrefab, new Vector3(-180*Screen.width/480,90*Screen.height/320,5), "dummy",popUpLabelFontSize*.9f	);
		label_Alert.setAnchor(TextAnchor.UpperLeft);
		label_Alert.setAlignment(TextAlignment.Center);
		label_Alert.setColor(new Color(0,0,0,1));
		label_Alert.iTag = 0 ;
		label_Alert.setActive(false);
		//#########################################################################  
		
	}
	
	public void Update()
	{
					
			
			if(gameStatus == Status.running)
			{
				
				//Enemy Forard Movement on Z-Axis
				for(int i = 0 ; i < enemyArray.Length ; i++ )
				{
					// Only types 6 and up are moved here, by enmSpeed per frame without a
					// deltaTime factor. Lower types travel by the iTween paths set in
					// RespawnTheEnemies.
					if(enemyArray[i].GetComponent<Enemy>().enmType >= 6 && enemyArray[i].GetComponent<Enemy>().enemyStatus == EnemyStatus.actived)
					{
						Vector3 enemyPosition = enemyArray[i].position;
						enemyPosition.z = enemyArray[i].position.z - enmSpeed;
						enemyArray[i].position = enemyPosition;
					}
				} 
				currentTime = Time.time;
				
				
				//ENEMY SPAWMING
				if((currentTime - spawnTime) >= enmSpawnTime && allowEnmToSpawn )
				{
					 StartCoroutine(RespawnTheEnemies());
				}
				
				//BACKGROUND MOVEMENT
				Vector3 bgPosition1 = backgroundSet1.position;
				// The Time.deltaTime*60 factor keeps the scroll speed the same at any frame rate.
				bgPosition1.z = (backgroundSet1.position.z) - (bgSpeed) * Time.deltaTime * 60;
				backgroundSet1.position = bgPosition1;
				Vector3 bgPosition2 = backgroundSet2.position;
				bgPosition2.z = (backgroundSet2.position.z) - (bgSpeed) * Time.deltaTime * 60;
				backgroundSet2.position = bgPosition2;
				
				//BACKGROUND LOOP
				if(backgroundSet1.position.z <= -130)
				{
					Vector3 loopPosition1 = backgroundSet1.position;
					loopPosition1.z = backgroundSet2.position.z + 204;//BG length is 204  X2 =408
					backgroundSet1.position = loopPosition1;
					
				}
				else if(backgroundSet2.position.z <= -130)
				{
				    Vector3 loopPosition2 = backgroundSet2.position;
				    loopPosition2.z = backgroundSet1.position.z + 204; 
				    backgroundSet2.position = loopPosition2;
					
				}				
				
			
							
				
				//#################### DOOR OPEN CLOSE ############################
				for(var k = 0 ; k < doorArray.Length ; k++ )
				{
					var playerPositionZ = player.position.z;
					var doorPositionZ    = doorArray[k].position.z;
					
					var difference      =   playerPositionZ - doorPositionZ ;
					if(difference < 0)
						difference= difference * (-1);
					if(difference < 50 && doorArray[k].tag == "0")
					{
						if(doorArray[k].position.z > 0)
						{
							doorArray[k].tag = "2";
							audio.PlayOneShot(doorOpenSound);
							iTween.MoveTo(doorArray[k].transform.GetChild(0).gameObject,iTween.Hash( "position",new Vector3( doorArray[k].transform.GetChild(0).position.x-10,doorArray[k].transform.GetChild(0).position.y,doorArray[k].transform.GetChild(0).transform.position.z - 2) ,"easeType",iTween.EaseType.linear, "time",0.5f));
							iTween.MoveTo(doorArray[k].transform.GetChild(1).gameObject,iTween.Hash( "position",new Vector3( doorArray[k].transform.GetChild(1).position.x+10,doorArray[k].transform.GetChild(1).position.y,doorArray[k].transform.GetChild(1).transform.position.z - 2) ,"easeType",iTween.EaseType.linear, "time",.5f));
							if(k == 0)enmStopper1.active = false;
							else enmStopper2.active = false;
							StartCoroutine(ResumeITween());
						}
	                }//==2nd if end
	                //############################################
	                if(doorArray[k].tag == "2")
					{
							if(doorArray[k].position.z <= -29)
							{
								doorArray[k].tag = "0";
								iTween.MoveTo(doorArray[k].transform.GetChild(0).gameObject,iTween.Hash( "position",new Vector3( doorArray[k].transform.GetChild(0).position.x+10,doorArray[k].transform.GetChild(0).position.y,doorArray[k].transform.GetChild(0).transform.position.z) ,"easeType",iTween.EaseType.linear, "time",0));
								iTween.MoveTo(doorArray[k].transform.GetChild(1).gameObject,iTween.Hash( "position",new Vector3( doorArray[k].transform.GetChild(1).position.x-10,doorArray[k].transform.GetChild(1).position.y,doorArray[k].transform.GetChild(1).transform.position.z) ,"easeType",iTween.EaseType.linear, "time",0));
								if(enmStopper1.active == false)enmStopper1.active = true;
							    if(enmStopper2.active == false)enmStopper2.active = true;
							 }
					 } 
				}//#########################################################################################
				
				//####################### DISABLE AKLABELS########################################
				for(var m = 0 ; m < popUpLabels.Length ; m ++)
				{
					// A floating label lerps upward and loses 2 opacity per 60 fps frame, so a
					// label starting at 255 fades out in about 128 frames (roughly 2.1 s). It is
					// then reset and returned to the free pool.
					if(popUpLabels[m].iTag == 1)
					{
						popUpLabels[m].setPosition(Vector2.Lerp(popUpLabels[m].position,new Vector2(popUpLabels[m].position.x,popUpLabels[m].position.y + 10 * Time.deltaTime*60)   ,Time.deltaTime * 5));
						popUpLabels[m].setOpacity((int)(popUpLabels[m].opacity - 2 * Time.deltaTime * 60));
						if(popUpLabels[m].opacity <= 0)
						{
							
						
							popUpLabels[m].setPosition(new Vector2(0,0));
							popUpLabels[m].setOpacity(255);
							popUpLabels[m].iTag = 0;
							popUpLabels[m].setActive(false);
						 
						}
					}
				}//##############################################################################	
			
			}//############################***************END OF GETSTATUSRUNNING*******###########################
		  else if(gameStatus == Status.paused)
		  {
			   
			    // paused is a one-shot trigger, set by RespawnTheEnemies on a new enemy type.
			    // Switching to noStatus first makes this freeze run once and also stops the
			    // running branch until ResumeEveryThing sets running again.
			    gameStatus = Status.noStatus;
			    player.animation.Stop();
			    for (var n = 0 ; n < enemyArray.Length ; n++ )
				{
					if(enemyArray[n].GetComponent<Enemy>().enemyStatus == EnemyStatus.actived)
					{
						enemyArray[n].GetComponent<Enemy>().enemyStatus = EnemyStatus.paused;
						// Pause rather than Stop, so ResumeEveryThing can later continue each
						// enemy's path from where it halted.
						if(  enemyArray[n].GetComponent(typeof(iTween)) != null )iTween.Pause(enemyArray[n].gameObject);
						if(enemyArray[n].animation != null)enemyArray[n].animation.Stop();
						  
					}
				}
				//###############################
				 StartCoroutine(ShowTargetEnemy());
	             //###############################
			   
		  }
		   else if(gameStatus == Status.allowRun)
		   {
			   // Another one-shot trigger. Only the change to noStatus stops HelpScreenDestory
			   // from being started again on every frame.
			   gameStatus = Status.noStatus;
			   StartCoroutine(HelpScreenDestory());
		   }
		   
		    
		   // Runs in every state, and Update still runs while Time.timeScale is 0, so a purchase
		   // result is picked up while the in-app dialog has the game frozen.
		   CheckInApps();
	}
	
	/// <summary>
	/// The parameter hides the static buttonPressed field, which this method leaves unchanged.
	/// </summary>
	public void ButtonPressed(RunnerButton buttonPressed)
	{
		audio.PlayOneShot(sfx_btn);
		 if(buttonPressed == RunnerButton.btnPaused)
		 {
			PauseAlert();
			SetPopUpLableDeactive();
			
		 } 
		 else if(buttonPressed == RunnerButton.btnResume)
		 {
			// A coroutine runs up to its first yield right away, so DisableAlert has already
			// restored Time.timeScale to 1 and hidden the dialog before the status goes back to
			// running.
			StartCoroutine(DisableAlert());
			gameStatus = Status.running;
			 
		 } 
		 else if(buttonPressed == RunnerButton.btnContinue)
		 {
			// DisableAlert's hiding runs first, so anything ContinueTheGame shows afterwards, such
			// as the in-app dialog, is set on top of it.
			StartCoroutine(DisableAlert());
	        ContinueTheGame();			
		 }
		 else if(buttonPressed == RunnerButton.btnPurchsed)
		 {
		    BuyKeys();
		 }
		 
	}
	
	
	/// <summary>
	/// Spawning is allowed 7 s after the help screen ends. For the next 0.2 s enmSpawnTime is still
	/// 0, so the first enemy spawns at once, and after that the 6 s interval applies.
	/// </summary>
	public IEnumerator HelpScreenDestory()
	{
		player.animation.CrossFade("WALKING");
		gameStatus = Status.running;
	    yield return new WaitForSeconds(7 );
	    allowEnmToSpawn = true;
	    yield return new WaitForSeconds(.2f);
	    enmSpawnTime = 6;
	}
	
	public void PopUpLabelFrom(Transform deadEnm)
	{score = score +  50;
		 // With int arguments Random.Range excludes the upper bound, so soundNo is 1 or 2 and
		 // picks one of the two blast sounds.
		 var soundNo = Random.Range(1,3);
		 if(soundNo == 1)
		 {
		 	audio.PlayOneShot(enmBlastSound1);
		 }
		 else
		 {
		 	audio.PlayOneShot(enmBlastSound2);
		 }
		 
	    scoreLabel.guiText.text  = "Score : " + score;


	    // Takes the first free label. If all labels are busy, no "+50" appears, but the score has
	    // already been added.
	    for(var i = 0 ; i < popUpLabels.Length ; i++)
		{
		   if(popUpLabels[i].iTag == 0)
		   {
				popUpLabels[i].iTag   = 1;
				popUpLabels[i].setActive(true);
				popUpLabels[i].setString("+50");
				 // The dead enemy's world position becomes viewport coordinates, and the label is
				 // placed 0.1 of the screen height above that point.
				 var temp  = (Camera.main.WorldToViewportPoint (deadEnm.transform.position));
				popUpLabels[i].self.position = new Vector3(temp.x,temp.y + .1f,temp.z + .05f);
				
				break;
		   }
			 
		}//==============---------for loop--------=====================
	}
	
	public IEnumerator PlayerDead()
	{
		
		audio.PlayOneShot(enmBlastSound2);
		 	 
		 	// plrDead is neither running nor a trigger, so Update stops scrolling, door handling
		 	// and spawning from this point.
		 	gameStatus = Status.plrDead;
		 	playerAnglePoint.localEulerAngles = new Vector3(0,0,0);
		 	FireBullets.isTouchedCancled = 1;
		 	JCBridge.LaunchAdInterstitial();
			SetPopUpLableDeactive();
			allowEnmToSpawn = false; 
			audio.PlayOneShot(plrDeadMusic);
			//------##make enemy statusses none
			for(var k = 0 ; k < enemyArray.Length ; k++ )
			{
				// Every enemy that is not pooled is frozen with iTween.Stop, which ends its path
				// for good. ReSpawnThePlayer later returns all of these to the pool.
				if(enemyArray[k].GetComponent<Enemy>().enemyStatus != EnemyStatus.deActived)
				{
					enemyArray[k].GetComponent<Enemy>().enemyStatus = EnemyStatus.noStatus;
					if(enemyArray[k].animation != null)enemyArray[k].animation.Stop();
					if(enemyArray[k].GetComponent(typeof(iTween)) != null)iTween.Stop(enemyArray[k].gameObject);
				}	
			}//------------------------------------
		 	 // The ragdoll appears at the player's start position, not at where the player was
		 	 // when it died.
		 	 deadPlayer = Instantiate(ragdollPlayer,playerOriginalPos,Quaternion.identity) as Transform;
		 	 guitexture_redAlert.active = true;
		 	 deadPlayer.animation.enabled = false;
		 	  
		 	 // The camera follows the first child of the ragdoll's second child, so the ragdoll
		 	 // prefab must keep that hierarchy.
		 	 var bone0 = deadPlayer.GetChild(1);
		 	 bone0 = bone0.GetChild(0).transform;
		 	 smoothLookAtScript.target = bone0.transform;
		 	
		 	 
		 	 //---Random Direction Casting
		 	  var ySpot = Random.Range(0,4);//Formula for : Ydir = playerPos.y - ySpot
		 	  // The int ranges exclude the maximum: ySpot is 0..3, xSpot is -4..3 and zSpot is
		 	  // 0..9. Together they give the body a random 2-second turn away from the camera.
		 	  var xSpot = Random.Range(-4,4);//Formula for : Xdir = playerPos.x - xSpot
		 	  var zSpot = Random.Range(0,10);//Formula for : Zdir = playerPos.z - zSpot
		 	 
		 	 
		 	 iTween.LookTo(deadPlayer.gameObject,iTween.Hash("looktarget",new Vector3(deadPlayer.position.x - xSpot,
		 	 deadPlayer.position.y - ySpot,deadPlayer.position.z - zSpot),"time",2));
		 	  
		 	 //-----
				yield return new WaitForSeconds (2);
		 	  
		 	 // The dialog starts 2 s after the death, and DisplayAlerts waits another 1.5 s, so
		 	 // the dialog begins to drop in about 3.5 s after death.
		 	 StartCoroutine(DisplayAlerts());
		 
	}
	
	public IEnumerator DisplayAlerts()
	{  
		   yield  return new WaitForSeconds(1.5f);
	  	   //LABLE SETUP
		   audio.PlayOneShot(sound_Alert);
	  	 			   // The labels are placed and set to opacity 0 before they are shown, so the
	  	 			   // FadeTo calls below bring them in from invisible.
	  	 			   label_Keys.setPosition(new Vector2(-130*Screen.width/480,90*Screen.height/320));
		               label_Keys.setString(" "  + availableKeys);
		               label_Keys.setColor(Color.white);
		               label_Keys.setOpacity(0);
		               
		               label_RequiredKeys.setPosition(new Vector2(135*Screen.width/480,-108*Screen.height/320));
		               label_RequiredKeys.setString(" "  + requiredKeys);
		               label_RequiredKeys.setColor(Color.white);
		               label_RequiredKeys.setOpacity(0);
		               
		               label_Alert.setPosition(new Vector2(-157*Screen.width/480,20*Screen.height/320));
					   label_Alert.setAnchor(TextAnchor.UpperLeft);
					   label_Alert.setAlignment(TextAlignment.Center);
		               label_Alert.setColor(Color.white);
		               label_Alert.setOpacity(0);
	      //TEXTURE SETUP					   
		  guiTexture_DeadAlert.active = true;
	  	  // The alert starts one screen height up (y = 1 in viewport units) and bounces down to y
	  	  // = 0 over 0.65 s. The wait below matches that time before the labels appear.
	  	  guiTexture_DeadAlert.transform.position= new Vector3(0,1,guiTexture_DeadAlert.transform.position.z);
		  iTween.MoveTo(guiTexture_DeadAlert.gameObject,iTween.Hash("position",new Vector3(0,
		  0,guiTexture_DeadAlert.transform.position.z) ,"easetype",iTween.EaseType.easeOutBounce,"time",0.65f));
		  
		  yield return new WaitForSeconds (0.65f);
		  
		  //Display lables
		  guiTexture_blackBg.active	= true;
		  label_Alert.setActive(true);
		  label_Keys.setActive(true);
		  label_RequiredKeys.setActive(true);
		  
		  label_Alert.setString("Use life keys to Continue the game ? ");
		  iTween.FadeTo(label_Alert.self.gameObject,new Hashtable(){{"alpha", 1},{"time",0.75f}});
		  iTween.FadeTo(label_Keys.self.gameObject,new Hashtable(){{"alpha", 1},{"time",0.75f}});
		  iTween.FadeTo(label_RequiredKeys.self.gameObject,new Hashtable(){{"alpha", 1},{"time",0.75f}});
		  
	}


	public IEnumerator DisableAlert()
	{
		 
		 audio.PlayOneShot(sound_Alert);
		 // Must come first: the alert is often shown while timeScale is 0, and the WaitForSeconds
		 // below uses scaled time, so it would never finish while the game is frozen.
		 Time.timeScale = 1; 
         // Only tweens that are still running are stopped, so an alert closed halfway through its
         // drop doesn't keep moving while hidden.
         if(guiTexture_PauseAlert.gameObject.GetComponent(typeof(iTween)) != null && ((iTween)guiTexture_PauseAlert.gameObject.GetComponent(typeof(iTween))).isRunning)
		 {
			 iTween.Stop(guiTexture_PauseAlert.gameObject);
			 iTween.Stop(label_Alert.self.gameObject);
		 }
         if(guiTexture_DeadAlert.gameObject.GetComponent(typeof(iTween)) != null && ((iTween)guiTexture_DeadAlert.gameObject.GetComponent(typeof(iTween))).isRunning)
		 {
			 iTween.Stop(guiTexture_DeadAlert.gameObject);
			 iTween.Stop(label_Alert.self.gameObject);
		 }	 
	     
	      label_Alert.setActive(false);
		 guiTexture_PauseAlert.active = false;
		 // Restarts the music that PauseAlert paused. Calling Play also restarts the clip from its
		 // beginning.
		 backgroungMusic.Play(); 
		 guiTexture_DeadAlert.active = false;
		 label_Alert.setActive(false);
		 label_Keys.setActive(false);label_RequiredKeys.setActive(false);
		 guitexture_InappAlert.active = false;
		 guiTexture_blackBg.active	= false;
		 guitexture_redAlert.active = false;
		 // Hides the overlay and the key labels a second time after 0.6 s of scaled time.
		 yield return new WaitForSeconds (0.6f);
		 deactiveDeadAlert();
	}


	public void deactiveDeadAlert()
	{
	     guiTexture_blackBg.active	= false;
		 label_Keys.setActive(false);
		 label_RequiredKeys.setActive(false);
		 label_Alert.setActive(false);
	}
	
	
	public void ContinueTheGame()
	{
		// A paid continue spends requiredKeys and then doubles it. For example, 3 keys with 2
		// required leaves 1 key and makes the next continue cost 4. The new balance is saved right
		// away.
		if(availableKeys >= requiredKeys)
		{
			availableKeys = availableKeys - requiredKeys;
			PlayerPrefs.SetInt("available_Keys",availableKeys);
			requiredKeys  = requiredKeys * 2;
			StartCoroutine(ReSpawnThePlayer());		 
		}
		else
		{
			guitexture_InappAlert.active = true;
			label_Alert.setActive(true);
			label_Keys.setActive(true);
			label_Alert.setPosition(new Vector2(-100*Screen.width/480,50*Screen.height/320));
		    label_Alert.setAnchor(TextAnchor.UpperLeft);
		    label_Alert.setAlignment(TextAlignment.Center);
			label_Keys.setColor(Color.white);
			label_Keys.setPosition(new Vector2(-130*Screen.width/480,90*Screen.height/320));
		    label_Keys.setString(" "  + availableKeys);
		    label_Keys.setColor(Color.white);
			guiTexture_blackBg.active	= true;
			// Chooses the smallest pack that covers the shortfall: up to 25 keys gives the 25
			// pack, 26-75 gives 75, 76-175 gives 175, and more than 175 gives 270. For example, 2
			// keys with 32 required is 30 short, so the 75-key pack at 1.99 is offered.
			var requiredKeys1Buy   = requiredKeys - availableKeys;
			var temp = 0.99f;
			buyKeys  = 25;
			if(requiredKeys1Buy > 25){ buyKeys  = 75; temp = 1.99f; }
			if(requiredKeys1Buy > 75){ buyKeys  = 175; temp = 3.99f; }
			if(requiredKeys1Buy > 175){ buyKeys = 270; temp = 5.99f; }
			label_Alert.setString("You need More " + requiredKeys1Buy + " Keys \nTo Continue\nBuy " + buyKeys + " Keys" + " for $ " + temp);

			// Freezes scaled time while the purchase dialog is open. CheckInApps or DisableAlert
			// sets it back to 1.
			Time.timeScale = 0; 

		}
	}
	
	public IEnumerator ReSpawnThePlayer()
	{
		playerAnglePoint.localEulerAngles = new Vector3(0,0,0);
		playerStatus = RunnerPlayerStatus.alive;
		player.position = new Vector3(-3,1.6f,-3.2f);
		player.active = false;
		
		// Needs the ragdoll made in PlayerDead, because deadPlayer is destroyed without a null
		// check.
		Destroy(deadPlayer.gameObject);
		
		// All enemies not already in the pool are parked at -500 and deactivated, so the player
		// respawns into an empty field.
		for(var k = 0 ; k < enemyArray.Length ; k++ )
		{
			if(enemyArray[k].GetComponent<Enemy>().enemyStatus != EnemyStatus.deActived)
				{
					enemyArray[k].GetComponent<Enemy>().enemyStatus = EnemyStatus.deActived;
					enemyArray[k].position = new Vector3(-500,-500,-500);
					enemyArray[k].gameObject.SetActive(false);
				}	
		}
		transform.position = cameraOriginalPos;
		transform.localEulerAngles = new Vector3(0,0,0);
		
		yield return new WaitForSeconds (.5f);
		
		// Blinks the player ten times at 0.1 s each. Even values of i show the player, so the loop
		// ends with it visible at i = 10.
		for(var i = 1 ; i <= 10 ; i ++ )
		{
			if(i%2==0)
				player.gameObject.SetActive(true);
			else
				player.gameObject.SetActive(false);
			yield return new WaitForSeconds (.1f);
		}

		yield return new WaitForSeconds (.5f);
		player.animation.Play("WALKING");
		
		gameStatus = Status.running;
		 // Spawning stays off for another 8 s, which gives the player a quiet start after the
		 // respawn.
		 Time.timeScale = 1;
		 yield return new WaitForSeconds (8);
		 allowEnmToSpawn = true;
		
	}


    public void BuyKeys()
	{
		guiTexture_Loading.enabled = true;
		// Each pack size maps to request code 1-4. The loading texture stays on until CheckInApps
		// sees a nonzero response.
		if(buyKeys == 25) JCBridge.inAppRequest = 1;
		else if(buyKeys == 75) JCBridge.inAppRequest = 2;
		else if(buyKeys == 175) JCBridge.inAppRequest = 3;
		else if(buyKeys == 270)JCBridge.inAppRequest = 4;
	}

	public void CheckInApps()
	{
		// Each of the response codes 1-4 credits buyKeys, the pack last offered, whatever the code
		// number is. It then saves the balance, closes the dialogs and tries ContinueTheGame
		// again. For example, 2 keys plus a 75-key pack gives 77, which covers 32 required and
		// leaves 45. Any other nonzero code only hides the loading texture.
		if(JCBridge.inAppResponse != 0)
		{
			guiTexture_Loading.enabled = false;
			if(JCBridge.inAppResponse == 1)
			{
				availableKeys = availableKeys + buyKeys;
				PlayerPrefs.SetInt("available_Keys",availableKeys);
			    StartCoroutine(DisableAlert());
				ContinueTheGame();
				audio.PlayOneShot(sfx_purchase);
			}
			
			if(JCBridge.inAppResponse == 2)
			{
				availableKeys = availableKeys + buyKeys;
				PlayerPrefs.SetInt("available_Keys",availableKeys);
			    StartCoroutine(DisableAlert());
				ContinueTheGame();
				audio.PlayOneShot(sfx_purchase);
			}
			
			if(JCBridge.inAppResponse == 3)
			{
				availableKeys = availableKeys + buyKeys;
				PlayerPrefs.SetInt("available_Keys",availableKeys);
			    StartCoroutine(DisableAlert());
				ContinueTheGame();
				audio.PlayOneShot(sfx_purchase);
			}
			
			if(JCBridge.inAppResponse == 4)
			{
				availableKeys = availableKeys + buyKeys;
				PlayerPrefs.SetInt("available_Keys",availableKeys);
			    StartCoroutine(DisableAlert());
				ContinueTheGame();
				audio.PlayOneShot(sfx_purchase);
			}
			// Clearing the response makes sure one purchase result is handled only once.
			JCBridge.inAppResponse = 0;
		}
	}


	public void PauseAlert()
	{
		// noStatus stops every branch in Update, so the scene stops moving as soon as the pause
		// alert starts to drop.
		gameStatus    = Status.noStatus;
		guiTexture_PauseAlert.active = true;
		backgroungMusic.Pause(); 
		label_Alert.setActive(true);
		label_Alert.setPosition(new Vector2(10*Screen.width/480,55*Screen.height/320));
		label_Alert.setColor(Color.white);
		label_Alert.setString("Game \n\nPaused!!!");
		guiTexture_blackBg.active	= true;
		JCBridge.LaunchAdInterstitial();
				
		guiTexture_PauseAlert.transform.position= new Vector3(0,1,guiTexture_PauseAlert.transform.position.z);
		// When the drop finishes, iTween calls TimeScaleZero on this object by name, so the game
		// freezes only after the pause alert has landed.
		iTween.MoveTo(guiTexture_PauseAlert.gameObject,iTween.Hash("position",new Vector3(0,0,guiTexture_PauseAlert.transform.position.z) ,"easetype",iTween.EaseType.easeOutBounce,"time",0.55f,"oncomplete","TimeScaleZero","onCompleteTarget",gameObject));

		// The label is lifted one screen height and bounces to half the screen height in the same
		// 0.55 s as the alert texture.
		label_Alert.self.transform.position= new Vector3(label_Alert.self.position.x,label_Alert.self.position.y + 1,label_Alert.self.position.z);
		iTween.MoveTo(label_Alert.self.gameObject,iTween.Hash("position",new Vector3(label_Alert.self.position.x, 0.5f,label_Alert.self.position.z), "easetype",iTween.EaseType.easeOutBounce,"time",0.55f));
		audio.PlayOneShot(sound_Alert);
	}
	
	
	public void ShootBullet()
	{
		// A shot resets the cooldown to 6 frames, and every call subtracts deltaTime*60. If this
		// is called once per frame, that gives one bullet every 6 frames, about ten per second at
		// any frame rate.
		if(shootDelay <= 0)
		{
			audio.PlayOneShot(fireSound);
			
			bullet = Instantiate(bulletPrefab, new Vector3(spawnPoint.position.x,spawnPoint.position.y,spawnPoint.position.z)  , Quaternion.Euler(spawnPoint.rotation.eulerAngles.x,
            spawnPoint.rotation.eulerAngles.y,spawnPoint.rotation.eulerAngles.z) )as Transform;
			
            Vector3 shootDir = bullet.transform.TransformDirection(Vector3.forward);
            // A one-time push along the bullet's own forward axis, which is the spawn point's
            // rotation.
            bullet.rigidbody.AddForce(shootDir * 10000);
			shootDelay = 6;
          }
         shootDelay = shootDelay - Time.deltaTime*60;
	
	}
	
	
	/// <summary>
	/// iTween finds this by its name string from PauseAlert, so renaming it breaks the pause freeze
	/// without any compile error.
	/// </summary>
	public void TimeScaleZero()//OnComplete() of ITWEEN MUST bE A CALL BACK
	
	{
		 Time.timeScale = 0;    
	}
	
	
	public IEnumerator ResumeITween()
	{
		for (var i = 0 ; i < enemyArray.Length ; i++ )
			{
				// Enemies stopped at a door are released when it opens; spawning is allowed again
				// 3 seconds later if the game is still running, so a death in between keeps the
				// respawn's own quiet period.
				if(enemyArray[i].GetComponent<Enemy>().enemyStatus == EnemyStatus.collideWithDoor)
				{
					enemyArray[i].GetComponent<Enemy>().enemyStatus = EnemyStatus.actived;
					// Only enemies whose animation has stopped get "Take 001" restarted, so an
					// animation that is still playing is not reset to its start.
					if(enemyArray[i].animation != null && enemyArray[i].animation.isPlaying == false)enemyArray[i].animation.Play("Take 001");
					if(  enemyArray[i].GetComponent(typeof(iTween)) != null )iTween.Resume(enemyArray[i].gameObject);
				}
	        }
	    yield return new WaitForSeconds (3);
	    if(gameStatus == Status.running)allowEnmToSpawn = true;
	}
	
	/// <summary>
	/// Half a second after the freeze, the view turns toward the highlighted enemy and moves to a
	/// framing offset chosen by type: behind and above for types 1-3, straight behind for 4, below
	/// for 5, and above for 7 and up.
	/// </summary>
	public IEnumerator ShowTargetEnemy()
	{
		yield return new WaitForSeconds (0.5f);
		var showInDuration = .65f;
		 iTween.LookTo(transform.gameObject,iTween.Hash("looktarget",new Vector3(targetEnemy.position.x,targetEnemy.position.y,targetEnemy.position.z),"easeType", iTween.EaseType.easeOutSine,"time",showInDuration));
		 if(targetEnemy.GetComponent<Enemy>().enmType <= 3)
		 {
			 iTween.MoveTo(transform.gameObject,iTween.Hash("position",new Vector3(targetEnemy.position.x,targetEnemy.position.y + 5 ,targetEnemy.position.z - 15),"easeType", iTween.EaseType.easeOutSine,"time",showInDuration));
		 } 
		 else if(targetEnemy.GetComponent<Enemy>().enmType == 4)
		 {
			 iTween.MoveTo(transform.gameObject,iTween.Hash("position",new Vector3(targetEnemy.position.x,targetEnemy.position.y,targetEnemy.position.z - 10),"easeType",iTween.EaseType.easeOutSine,"time",showInDuration));
		 }
		 else if(targetEnemy.GetComponent<Enemy>().enmType == 5)
		 {
			 iTween.MoveTo(transform.gameObject,iTween.Hash("position",new Vector3(targetEnemy.position.x,targetEnemy.position.y - 2.5f ,targetEnemy.position.z - 10),"easeType",iTween.EaseType.easeOutSine,"time",showInDuration));
		 }
		 else if(targetEnemy.GetComponent<Enemy>().enmType == 6)
		 {
			 //UPDATE FUNCTION WILL MOVE THEM
			 if(targetEnemy.position.x <= 0)
			 {
			 	iTween.MoveTo(transform.gameObject,iTween.Hash("position",new Vector3(-1 * targetEnemy.position.x,targetEnemy.position.y + 1,targetEnemy.position.z - 10),"easeType",iTween.EaseType.easeOutSine,"time",showInDuration));
			 	
			 }
		 }
		 else if(targetEnemy.GetComponent<Enemy>().enmType >= 7)
		 {
			 //UPDATE FUNCTION WILL MOVE THEM
			 iTween.MoveTo(transform.gameObject,iTween.Hash("position",new Vector3(targetEnemy.position.x,targetEnemy.position.y + 2.5f ,targetEnemy.position.z - 12),"easeType",iTween.EaseType.easeOutSine,"time",showInDuration));
			// Types 7 and up start their animation here, because the freeze in Update stopped it.
			targetEnemy.animation.Play("Take 001");
		 } 
	}


	
	public IEnumerator ResumeEveryThing()
	{
		yield return new WaitForSeconds (0.2f);
		var showInDuration = .5f;
		 // Returns the view to a fixed pose at (0,8,-10) with no rotation, not to
		 // cameraOriginalPos, over 0.5 s before the game continues.
		 iTween.MoveTo(transform.gameObject,iTween.Hash("position",new Vector3(0,8 ,-10),"easeType",iTween.EaseType.easeOutSine,"time",showInDuration));
		 iTween.RotateTo(transform.gameObject,iTween.Hash("rotation",new Vector3(0,0 ,0),"time",showInDuration));
		 
		 yield return new WaitForSeconds (showInDuration);
		 player.animation.CrossFade("WALKING");
		 //CHANCGES IN ENEMIES
		 for (var i = 0 ; i < enemyArray.Length ; i++ )
			{
				// Enemies frozen for the highlight are resumed from where their iTween paths were
				// paused.
				if(enemyArray[i].GetComponent<Enemy>().enemyStatus == EnemyStatus.paused)
				{
					enemyArray[i].GetComponent<Enemy>().enemyStatus = EnemyStatus.actived;
					if(enemyArray[i].animation != null && enemyArray[i].animation.isPlaying == false)enemyArray[i].animation.Play("Take 001");
					if(  enemyArray[i].GetComponent(typeof(iTween)) != null )iTween.Resume(enemyArray[i].gameObject);
				}
	        }
	    gameStatus = Status.running;
	    FireBullets.isTouchedCancled = 1;
	    yield return new WaitForSeconds (8);	
		// Spawning comes back 8 s later only if the game is still running, so a death in that time
		// keeps spawning off.
		if(gameStatus == Status.running)allowEnmToSpawn = true;
	}


    //ARRAY LOGIC
	public void SetPopUpLableDeactive()
	{
		   // Frees every floating label in the same way as the fade-out in Update, so no "+50"
		   // stays on screen behind a dialog.
		   for(var j = 0 ; j < popUpLabels.Length ; j++)
		   {
		   	    if(popUpLabels[j].iTag == 1)
			    {
					popUpLabels[j].setPosition(new Vector2(0,0));
					popUpLabels[j].setOpacity(255);
					popUpLabels[j].iTag = 0;
					popUpLabels[j].setActive(false);
				}
		   }
	}
	


	public IEnumerator RespawnTheEnemies()
	{
		   //Movement Calculations  
		  var enemyType = 0;
		  // Random.Range with int arguments excludes the upper bound, so textureVariant is 0..3, one
		  // of four texture variants per enemy type.
		  var textureVariant = Mathf.RoundToInt(UnityEngine.Random.Range(0,4));
		  //######################## ENEMY TYPE BASED ON SPAWN NO  #######################
		  Texture2D botTexture = null;
		  // For the first 33 spawns the type comes from the count with integer division: counts
		  // 0-4 give type 1, 5-9 give type 2, and 30-32 give type 7. After that the type is random
		  // from 1 to 12, because the upper bound is excluded.
		  if (countSpawnEnemies >= 33){
		  enemyType   =  Mathf.RoundToInt(Random.Range(1,13));
		  if(enemyType <= 6)
		  {
		  // Each of types 1-6 has four textures in a row, so the index is 4*(type-1)+variant. For
		  // example, type 3 with variant 2 uses index 10. This means botTexturesArray needs 24
		  // entries.
		  botTexture = botTexturesArray[4*(enemyType -1)+textureVariant];
		  }
		  } else {
		  enemyType   =  Mathf.FloorToInt(countSpawnEnemies/5) + 1;
		  if(enemyType <= 6)
		  {
		  // Before the random phase, only the first texture of each type is used.
		  botTexture = botTexturesArray[4*(enemyType -1)];
		  }  
		  //If enemies counter reach 5,no matter whateva i wnt to decrment spawmTime
		  enmSpawnTime = (countSpawnEnemies%5==0 && countSpawnEnemies != 0)?enmSpawnTime - .5f : enmSpawnTime ;
		  }
		  //==================================================================================
		  	    
		  var moveTime = 0.0f;
		  var scaleTime = 0.0f;
		 //  ###################### SPEED VARIATIONS ##################################
		 if(countSpawnEnemies >= 50 && countSpawnEnemies < 100)
		 {
		 	 enmSpawnTime = 2;
		 	moveTime = 4;
		 	scaleTime = 1;
		 }
		 else if(countSpawnEnemies >= 100) 
		 {
		 	enmSpawnTime = 2;
			moveTime = 3;
		 	scaleTime = .5f;
		 } 
		 else
		 {
		 	moveTime = 6;
		 	scaleTime = 1.5f;
		 }
		  

		 // Claims the first pooled enemy of the chosen type. If none is free, nothing changes, and
		 // Update tries again next frame.
		 for(var i = 0 ; i < enemyArray.Length ; i++ )
		 {	
		 	if(enemyArray[i].GetComponent<Enemy>().enmType == enemyType && 
		 		enemyArray[i].GetComponent<Enemy>().enemyStatus == EnemyStatus.deActived)
		 	{
		 		
		 		countSpawnEnemies    = countSpawnEnemies + 1 ; 
		 		enemyArray[i].gameObject.SetActive(true);
		 		audio.PlayOneShot(sound_spawnEnemy);
				enemyArray[i].GetComponent<Enemy>().enemyStatus = EnemyStatus.actived;
				enemyArray[i].GetComponent<Enemy>().enmHealth = 5;
				if(enemyType <= 6)
				{
					enemyArray[i].GetComponent<Enemy>().body.renderer.material.mainTexture = botTexture;
					
				}
				// Chooses one of four lanes: x = -7, 0, 7 or 12.
				var spawnX = UnityEngine.Random.Range(1,5);
				var spawnHeight = 30;
				
				switch(spawnX)
				{
					case 1:spawnX = -7;
					break ;
					
					case 2:spawnX = 0;
					break;
					
					case 3:spawnX = 7;
					break;
					
					case 4:spawnX = 12;
					break;
						
				}
				//Straight Forward Enemy move will on left/right dependeing on spawnX
				var lrMoveValue   = 0.0f;
				// Only the -7 lane curves right by 2. Every other lane, including x = 0, aims 2 to
				// the left of the player.
				lrMoveValue  = ( (spawnX < 0) ? 2 : -2 ) ;
				//Enemy Types With Different Spawning Posssitions and Move Patterns and Finall situated
				enemyArray[i].localScale = new Vector3(0,0,0);
 				if(enemyType == 1 || enemyType == 2 || enemyType == 3)
				{
					
					
					// Ground types start 65 units ahead in their lane and travel in a straight
					// line to 20 units behind the player.
					enemyArray[i].position = new Vector3(spawnX,0,65);//turn Left/right ,3fromend
					iTween.ScaleTo(enemyArray[i].gameObject,iTween.Hash( "scale",new Vector3( 1,1,1)  ,"time",scaleTime));
					iTween.MoveTo(enemyArray[i].gameObject,iTween.Hash("position",new Vector3(player.position.x + lrMoveValue,player.position.y,player.position.z - 20)  ,"easeType",iTween.EaseType.linear, "time",moveTime));
					enemyArray[i].LookAt(player.transform);//turn to player 
					
				}
				else
				if(enemyType == 4 || enemyType == 5)
				{
				
					// Air types start 30 units up and aim 5 units below the player, so they dive
					// past.
					enemyArray[i].position = new Vector3(spawnX,spawnHeight,65);//turn Left/right ,3fromend
					iTween.ScaleTo(enemyArray[i].gameObject,iTween.Hash( "scale",new Vector3( 1,1,1)  ,"time",scaleTime));
					iTween.MoveTo(enemyArray[i].gameObject,iTween.Hash("position",new Vector3(player.position.x + lrMoveValue,player.position.y - 5,player.position.z - 20),"easeType",iTween.EaseType.linear, "time",moveTime));
					enemyArray[i].LookAt(player.transform);
					 
				}
				else
				if(enemyType == 6)
				{
					enemyArray[i].localScale = new Vector3(1,1,1);
					// Type 6 gets no tween. Update moves it along z each frame from this fixed
					// start point.
					enemyArray[i].position = new Vector3(-23,9,80);//initial position
				} 
				else
				if(enemyType >= 7)
				{
					enemyArray[i].position = new Vector3(0,0,60);//turn Left/right ,3fromend
					iTween.ScaleTo(enemyArray[i].gameObject,iTween.Hash( "scale",new Vector3( 1,1,1) ,"time",scaleTime));
					// Types 7 and up are given the current enmSpeed, and Update moves them along z
					// each frame.
					enemyArray[i].GetComponent<Enemy>().enmSpeed = enmSpeed;
				 }
					//####################FOR SHOWING NEW ENEMY STATUS AND PAUSE GAME ########################   
				if(enemyType != savedSelectedType && enemyType <= 7 && countHighLightedEnm <= 7)
				{
					countHighLightedEnm = countHighLightedEnm + 1;
					// Full scale right away, so the highlighted enemy is visible during the freeze
					// instead of being caught halfway through its grow tween.
					enemyArray[i].localScale = new Vector3(1,1,1);
					targetEnemy = enemyArray[i].transform;
					savedSelectedType = enemyType ;
					allowEnmToSpawn = false;
					// Update sees paused on a later frame, freezes everything and starts
					// ShowTargetEnemy.
					gameStatus    = Status.paused;
					audio.PlayOneShot(sound_NewEnemyAlert);
					yield return new WaitForSeconds(0.5f);
					SetPopUpLableDeactive();
					
				}
				//############################################################################### 
				
				
				//Time Counters
				spawnTime = currentTime;
				// One enemy per call. Without this break, every free enemy of the type would spawn
				// at once.
				break;
				
		 	}
		 } 
	}
}
