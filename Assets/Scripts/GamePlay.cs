/*
 * Runs the player's side of a cover-shooter level as a state machine on the static playerStatus,
 * which Update advances every frame. In cover, the player stands to shoot while
 * FireBullets.isFired is 1 and sits back down when it returns to 0. Each shot is a raycast through
 * the screen centre that uses one loaded round and one round of the stored PlayerPrefs ammo count,
 * and launches a tracer with iTween. Hits reported through SendCollisionDetails are handled by
 * HandleCollision, which damages enemies, bots, drums and cover points by component or tag. Ammo
 * comes from per-gun PlayerPrefs keys read in ChangeGun and is refilled by the two reload paths
 * and the low-ammo purchase. Health loss, lives, death, the win sequence and the run totals are
 * kept here too, and other scripts reach this instance through the static @delegate set in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

[System.Serializable]
public class GamePlay : MonoBehaviour
{
	/// <summary>
	/// Static state that Update switches on and other scripts can read; ReduceHealth applies damage
	/// only in actived, plrRunning or gunLoading.
	/// </summary>
	public static PlayerStatus playerStatus;
	public static Button buttonStatus;

	/// <summary>
	/// These three arrays are parallel and ChangeGun indexes them at gun number minus one, so each
	/// needs one entry per gun in the same order.
	/// </summary>
	public Transform[] gunsArray;
	public Transform[] spawnPointArray;
	public Transform[] muzzleFlashArray;

	public Transform botTarget;
	
	public Material wallHoleMaterial;
	public Material metalHoleMaterial;

	/// <summary>
	/// Door overlays that OpenDoor resets and slides apart when a level starts.
	/// </summary>
	public GUITexture gui_Topdoor;
	public GUITexture gui_buttomdoor;

	public GUITexture gui_bomb;
	public GUITexture gui_bloodEffect;
	public GUITexture leftBtn;
	public GUITexture rightBtn;
	public GUITexture gui_Alert;
	public GUITexture gui_indicator;
	public GUITexture gui_PauseAlert;
	public GUITexture gui_blackBg;
	public GUITexture gui_NextLevel;
	public GUITexture gui_Health;

	public GUITexture gui_DeadAlert;
	public GUITexture gui_healthAlert;
	
	/// <summary>
	/// This class only reads it: ShowBomb(Transform, Transform) acts only while it is 2, and its
	/// indicator loop ends once it changes.
	/// </summary>
	public static int oneTimeFlag;
	public Texture2D texture_dead;
	public Texture2D texture_healthAlert;
	public GUIText text_Alert;

	public Transform winEffect;
	public Transform playerRenderer;
	/// <summary>
	/// PlayerDead retargets this look-at script to the spawned ragdoll.
	/// </summary>
	public SmoothLookAt SmoothLookAtScript;
	public Transform playerGun;

	public RectTransform labelPrefab;
	/// <summary>
	/// bomberEnemy and bombPrefab1 are stored by ShowBomb(Transform, Transform) and used by
	/// DeactiveIndicator, so that call has to come first; until then they are null.
	/// </summary>
	Transform bomberEnemy;
	public Transform bombPrefab;
	Transform bombPrefab1;
	public Transform bulletPrefab;

	Transform bullet;

	public Transform effect;
	public Transform bulletHitEffect;
	public Transform sparkEffect;
	public Transform ragdoll;
	public Transform bloodEffect;
	public Transform muzzleFlash;

	public Transform holeEffect;

	public Transform leftTarget;
	public Transform rightTarget;
	/// <summary>
	/// ButtonPressed moves this onto leftTarget or rightTarget and uses it as the NavMeshAgent
	/// destination.
	/// </summary>
	public Transform playerMoveTarget;
	public Transform idleTarget;
	public Transform playerTarget;
	/// <summary>
	/// Camera script whose pivotOffset this class switches between sit and shoot presets; the sign
	/// of pivotOffset.x is read back as the current framing side.
	/// </summary>
	public ShooterGameCamera camerScriptObj;

	public Transform spawnPoint;
	/// <summary>
	/// Set to -1 on reaching the left target and 1 on the right.
	/// </summary>
	int side;

	public static Transform player;

	/// <summary>
	/// Starts at fullHealth (100 from Awake); compared against 20% of full for the blinking alert
	/// and against 0.5 for death.
	/// </summary>
	float currentHealth;
	[HideInInspector]
	public float fullHealth;
	/// <summary>
	/// Recomputed after each health change as currentHealth/fullHealth, so 60 of 100 gives 0.6.
	/// </summary>
	[HideInInspector]
	public float healthFraction;
	Animator playerAnimator;
	NavMeshAgent agent;

	/// <summary>
	/// True while the player stands to shoot; Update aims and fires only while it is set.
	/// </summary>
	[HideInInspector]
	public bool fired = false;

	/// <summary>
	/// Seconds between shots; Update fires only once timer has reached it, and it also scales how
	/// long the effects show.
	/// </summary>
	float shootDelay;
	int layerMask;
	/// <summary>
	/// Per-gun damage from the damage_ pref, passed to Enemy.ReduceHealth on body hits.
	/// </summary>
	float damagePerShoot;
	int damagePer;


	Ray ray;
	RaycastHit hit;
	RaycastHit hit1;

	/// <summary>
	/// Field of view captured in Start; sitting, the next level and death all return the view to
	/// it.
	/// </summary>
	float actualCameraFOV;
	float actualHealthWidth;

  /// <summary>
  /// Written directly by ResetPlayer (2), and by NextLevel, ShowBomb and OnCompleteAnimation (1),
  /// besides the cycle in Update.
  /// </summary>
  int playerStandFlag;
  int shootRange = 600;
	/// <summary>
	/// Assigned in Awake, so callers through it need this object's Awake to have run.
	/// </summary>
	public static GamePlay @delegate;
	int damageECpAmount = 1;
	/// <summary>
	/// ButtonPressed accepts cover moves only while this is 0, so the player cannot run while
	/// standing to shoot.
	/// </summary>
	[HideInInspector]
	public int animationStatus;    //0(sit),1(Stand)

	Vector3 destination;

	GameObject tempObject;
	/// <summary>
	/// Grows by frame time while active and is reset to 0 on each shot, so it measures time since
	/// the last shot for both the fire interval and effect hiding.
	/// </summary>
	float timer;
  /// <summary>
  /// ActiveMuzzleFlash sets this to 1 after the stand-up delay; every sit-down path clears it, so
  /// no shot fires mid stand-up.
  /// </summary>
  int shootFlag;
	Transform ragdollRef;

	int followBulletFlag;
	/// <summary>
	/// Whole seconds of Time.time at Start; completion time is measured from it.
	/// </summary>
	int startTime;
	int timeTaken;
	int headShot;
	int bulletUsed;
	/// <summary>
	/// 1-based gun number that forms the per-gun pref keys; gun 2 reads availableBullets_2.
	/// </summary>
	int selectedGun;

	public AudioClip bgMusic;
	public AudioClip sound_Shoot;
	public AudioClip sound_metal1;
	public AudioClip sound_metal2;
	public AudioClip sound_wall;
	public AudioClip sound_headShot;
	public AudioClip sound_playerDead;
	public AudioClip sound_PlayerHited;
	public AudioClip[] sound_Blast;
	public AudioClip sound_button;

	[HideInInspector]
	public AudioSource audioSource;
	[HideInInspector]
	public AudioSource backgroundMusic;

	[HideInInspector]
	public int waveScore;

	/// <summary>
	/// Loaded from prefs in Start and saved back after each decrement in ReduceLives.
	/// </summary>
	public static int remainingLives;

	/// <summary>
	/// Run totals added to by both the win branch of Update and PlayerDead.
	/// </summary>
	public static int totalEnemiesKilled;
	public static int totalBulletsUsed; 
	public static int totalHeadShots;
	public static int totalTimeTaken;
	Transform camerTransform;
	float effectsDisplayTime = 0.2f;

	/// <summary>
	/// Shots since the last reload or resume; Update offers the reload button only when it is above
	/// 0.
	/// </summary>
	int countBulletFired;
	/// <summary>
	/// Set to 1 in Start, in ShowBombGP after its random wait and in DeactiveIndicator; this class
	/// never sets it to anything else.
	/// </summary>
	public static int bombThrowFlag = 1;

 	public Transform lightEff;
	public Texture2D[] bloodEffectTextureArray;


	//variables for Weapons
	int maximumBullets = 999;    // maximum number of bullets user has
	int remainingBullets;         //number of Bullets available with user;
	/// <summary>
	/// Rounds in the clip; each shot takes one, and pulling the trigger at 0 starts the automatic
	/// reload.
	/// </summary>
	int loadedBullets;
	/// <summary>
	/// Clip capacity from the clipSize_ pref; it sets the starting load, reloads and the low-ammo
	/// offer size.
	/// </summary>
	int actualClipSize;
	int duration;
	float bulletsPerSecond;		//fireRate
	/// <summary>
	/// Reload bar time from the reloadDur_ pref, split into twelve steps by ReloadEffect_Dur_Type.
	/// </summary>
	float reloadDuration;
	int clipPrize = 100;		// costToBuy for remaining	
	int score = 10;

	public static int temp =1;
	/// <summary>
	/// Update sets 1 when it starts the low-ammo offer and DisplayLowAmmo sets 2 once the offer is
	/// shown; Awake and ResumeGame set 0.
	/// </summary>
	public static int runTimeBulletFlag;
	int runTimeBullets = 10;         // to be added when player bought guns runtime
	int runtimeBulletsAmount = 100;	// cost to buy at runtime

	/// <summary>
	/// Amount shown in the currency prompt that BuyBulletsRunTime shows when the balance is too
	/// low.
	/// </summary>
	[HideInInspector]
	public int cashGiven = 10000;
	float cashGivenPrice = 0.99f;	

	int playerSide;
	/// <summary>
	/// Registers this instance in the statics, resets time and player state, and adds two
	/// AudioSources: audioSource for effects and a looping backgroundMusic that Start fills with
	/// bgMusic.
	/// </summary>
	public virtual void Awake ()
	{
		@delegate = this;
		runTimeBulletFlag = 0;
		MusicPlayingScript.targetMusicFlag = "game";
	
        // Time.timeScale is global and survives scene loads, so a pause set by TimeScaleZero would
        // otherwise carry into this level.
        Time.timeScale = 1;
		gui_Topdoor.enabled	= true;
		gui_buttomdoor.enabled = true;
		player = transform;
		playerStatus = PlayerStatus.actived;
		// Monitor.delegateObject must already be set here, because Awake dereferences it.
		Monitor.delegateObject.resumeText.enabled = false;
		playerAnimator = GetComponent (typeof(Animator)) as Animator;
        agent = GetComponent(typeof(NavMeshAgent)) as NavMeshAgent;
		fullHealth = 100;
		gui_bloodEffect.enabled = false;
		leftBtn.enabled = false;
		gui_Alert.enabled = false;
        gui_healthAlert.enabled = false;
        playerStatus = PlayerStatus.actived;
		audioSource 					= gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
		audioSource.volume 				= 1;
		audioSource.rolloffMode 		= AudioRolloffMode.Linear;
		//background music
		backgroundMusic 				= gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
		backgroundMusic.loop 			= true;
		backgroundMusic.playOnAwake 	= true;
		backgroundMusic.volume 			= 1;
		backgroundMusic.pitch 			= 1;
		backgroundMusic.rolloffMode 	= AudioRolloffMode.Linear;
		// Only the first statement is in the loop: every gun is hidden, then ChangeGun shows the
		// chosen one.
		for(int i=0 ; i < gunsArray.Length;i++)
			gunsArray[i].renderer.enabled = false;
			Monitor.delegateObject.rawImg_ReloadButton.enabled = false;
			ChangeGun(PlayerPrefs.GetInt("selectedGun"));
    }
    
    /// <summary>
    /// Starts a level: opens the doors, resets shooting state and the level counters, builds the
    /// raycast mask, starts the music, grants free ammo when needed and reapplies the selected gun.
    /// </summary>
    public virtual void Start ()
	{
    	Monitor.gameStatus = 1;
    	Monitor.alertStatus = 0;
		OpenDoor();
		playerStandFlag = 1;
		tempObject = new GameObject("obj_Bullet");
		actualCameraFOV  = Camera.main.fieldOfView;
		muzzleFlash.active = false;
		bulletsPerSecond = 6;
		// ChangeGun at the end of Start replaces this with the gun's own fire rate.
		shootDelay = 1/bulletsPerSecond;
		fired = false;
    	FireBullets.isFired = 0;
    	animationStatus = 0;
    	timer  = 0;
		currentHealth = fullHealth;
		text_Alert.enabled = false;
		lightEff.active = false;
		healthFraction = currentHealth/fullHealth;
		actualHealthWidth = gui_Health.pixelInset.width;
		gui_Health.active = false;
		gui_bloodEffect.enabled = false;
		// The mask excludes the Player and Ignore Raycast layers so rays don't hit the player's
		// own colliders.
		layerMask = 1 << LayerMask.NameToLayer("Player");
		layerMask |= 1 << LayerMask.NameToLayer("Ignore Raycast");
		layerMask = ~layerMask;

	    camerScriptObj.pivotOffset = camerScriptObj.pivotOffsetSitLeftSide;
		FadeOut();
		bombThrowFlag = 1;
		headShot = 0;
		bulletUsed = 0;
		timeTaken = 0;
		waveScore = 0;
		// Truncated to whole seconds, so a start at 10.8 s stores 10.
		startTime = (int)Time.time;

		backgroundMusic.clip 		= bgMusic;
		backgroundMusic.Play();
		remainingLives = PlayerPrefs.GetInt("remainingLives");
		Monitor.delegateObject.image_loadingEffect.fillAmount = 0;

		//give the selected gun starting bullets when a clip can't be afforded
		if(PlayerPrefs.GetInt("availableBalance") < PlayerPrefs.GetInt("clipPrize_1") && PlayerPrefs.GetInt("availableBullets_"+PlayerPrefs.GetInt("selectedGun")) <= 0)
		{
			PlayerPrefs.SetInt("availableBullets_"+PlayerPrefs.GetInt("selectedGun"),50);
		}
		ChangeGun(PlayerPrefs.GetInt("selectedGun"));
		PlayerPrefs.SetInt("availableBalance",PlayerPrefs.GetInt("availableBalance"));
		// Monitor.score mirrors the saved balance; ScoreLabel and BuyBulletsRunTime keep the two
		// in step.
		Monitor.score = PlayerPrefs.GetInt("availableBalance");
    }
    
    /// <summary>
    /// Per-frame player logic chosen by playerStatus: actived handles standing, sitting, shooting
    /// and reload, collideWithRight and collideWithLeft settle the player into cover, and
    /// finishedEnm runs the win sequence. Other states only refresh the ammo label and the reload
    /// button.
    /// </summary>
    public virtual void Update ()
   	{
		// runTimeBulletFlag latches so the low-ammo offer starts once; it returns to 0 only in
		// ResumeGame.
		if(PlayerPrefs.GetInt("availableBullets_"+selectedGun) <= 0 && runTimeBulletFlag == 0)
		{
			runTimeBulletFlag = 1;
        	StartCoroutine(DisplayLowAmmo());
		}
      	// Ammo label as loaded/reserve, such as 30/65.
      	Monitor.delegateObject.text_bulletInfo.text = string.Empty+loadedBullets+"/"+remainingBullets;
    	if(playerStatus == PlayerStatus.actived)
    	{
    		timer += Time.deltaTime;
    		// playerStandFlag cycles 1 (crouched, may stand) -> 0 (standing) -> 2 (sitting down)
    		// -> 1 after OnCompleteAnimation's 0.5 s, so a press during the sit animation is
    		// ignored.
    		if(FireBullets.isFired == 1 && playerStandFlag == 1)
    		{
    			playerStandFlag = 0;
                animationStatus = 1;
    			fired = true;
    			playerAnimator.SetBool("StandForFire",true);
    			// The player's collider is on only while standing; each sit-down path turns it off
    			// again.
    			transform.collider.enabled = true;

    			// The camera offset's x sign tells which side of cover the player is on and picks
    			// the matching shoulder.
    			if(camerScriptObj.pivotOffset.x <= 0)
				{
					camerScriptObj.pivotOffset = camerScriptObj.pivotOffsetShootLeftHand;
				}
				else
				{
					camerScriptObj.pivotOffset = camerScriptObj.pivotOffsetShootRightHand;
				}
				// fovCube's z is used as the camera field of view; 30 zooms in for aiming,
				// actualCameraFOV restores it.
				iTween.MoveTo(camerScriptObj.fovCube.gameObject, iTween.Hash("position",new Vector3(0,0,30),"easeType",iTween.EaseType.linear,"time",0.25f));
				// Shooting is armed by this coroutine after 0.3 s, so the first shot waits for the
				// stand-up.
				StartCoroutine(ActiveMuzzleFlash());
    		}
    		else if(FireBullets.isFired == 0 && playerStandFlag == 0)
    		{
    			// 2 blocks standing again until OnCompleteAnimation sets the flag back to 1 half a
    			// second later.
    			playerStandFlag = 2;
    			shootFlag = 0;
				muzzleFlash.active = false;
    			playerAnimator.SetBool("StandForFire",false);
    			playerAnimator.SetBool("Shoot",false);
	    		transform.collider.enabled = false;
    			fired = false;      
   				animationStatus = 0;    	
    
    			// Maps the x sign to a sit preset: x <= 0 gives pivotOffsetSitRightSide, otherwise
    			// pivotOffsetSitLeftSide; ResetPlayer and NextLevel use the same mapping.
    			if(camerScriptObj.pivotOffset.x <= 0)
				{
					camerScriptObj.pivotOffset = camerScriptObj.pivotOffsetSitRightSide;

				}
				else
				{
					camerScriptObj.pivotOffset = camerScriptObj.pivotOffsetSitLeftSide;
				}
				
				iTween.MoveTo(camerScriptObj.fovCube.gameObject, iTween.Hash("position",new Vector3(0,0,actualCameraFOV),"easeType",iTween.EaseType.linear,"time",0.25f));
			    StartCoroutine(OnCompleteAnimation());
    		}
    		// Effects flash for a fraction of the fire interval: with 0.167 s between shots they
    		// clear after about 0.033 s.
    		if(timer >= (shootDelay*effectsDisplayTime)){
				DisableEffects();
			}
			if(fired)
			{
				// Keeps the body turned toward playerTarget each frame while standing.
				transform.LookAt(playerTarget);
		        // Shots follow a ray through the exact centre of the screen, so aim follows
		        // wherever the camera points.
		        ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width*0.5F , Screen.height*0.5F ,0));
    			// A shot needs a loaded round, the stand-up delay to have passed (shootFlag 1),
    			// the fire interval elapsed and a raycast hit within shootRange; a miss into open
    			// sky fires nothing.
    			if(loadedBullets > 0 && shootFlag == 1 && timer >= shootDelay && Physics.Raycast(ray,out hit,shootRange,layerMask))	
	    		{
	    			muzzleFlash.active = true;
	    			lightEff.active = true;
				  	followBulletFlag = 1;
					timer = 0;
					// The stored ammo count is decremented per shot along with loadedBullets, so
					// the pref tracks total rounds owned, clip included.
					PlayerPrefs.SetInt("availableBullets_"+selectedGun,PlayerPrefs.GetInt("availableBullets_"+selectedGun) - 1);
					loadedBullets--;
					bulletUsed++;
					countBulletFired++;
					destination = hit.point;
					float distance = Vector3.Distance(spawnPoint.position, destination);
					float bulletSpeed = 200;
					// The bullet tracer travels at a fixed 200 units/s; a hit 100 units away
					// animates for 0.5 s.
					float time = distance/bulletSpeed;
					// The tracer spawns at the current gun's spawn point and is then turned to
					// face the hit.
					Transform bullet = (Transform)Instantiate(bulletPrefab, spawnPoint.position, Quaternion.Euler(spawnPoint.rotation.eulerAngles.x, spawnPoint.rotation.eulerAngles.y, spawnPoint.rotation.eulerAngles.z));
					// The reusable tempObject gives LookAt a transform at the hit point so the
					// tracer faces its destination.
					tempObject.transform.position = destination;
					bullet.LookAt(tempObject.transform);
						// On arrival iTween calls DestroyBullet on this object, passing the tracer
						// as its parameter.
						iTween.MoveTo(bullet.gameObject,iTween.Hash("position",destination,"easeType",iTween.EaseType.linear,"time",time,"oncomplete","DestroyBullet", "oncompletetarget" , gameObject, "oncompleteparams" , bullet));
					audio.PlayOneShot(sound_Shoot);
	    		}
	    		else if(loadedBullets <= 0)
	    		{
	    			playerStatus = PlayerStatus.gunLoading;
	    			ResetPlayer();
	    			// Type 2 selects the automatic reload.
	    			StartCoroutine(ReloadGunWithBullets(2));
	    		}
	    	}
			// Reload button is offered only after at least one shot, with reserve ammo, and not
			// during a reload.
			if(countBulletFired > 0 && !Monitor.delegateObject.rawImg_ReloadButton.enabled && remainingBullets > 0 && playerStatus != PlayerStatus.gunLoading)
				Monitor.delegateObject.rawImg_ReloadButton.enabled = true;
	    		
    	}
    	else if(playerStatus == PlayerStatus.collideWithRight)
    	{
    		// The camera eases toward the cover offset; once within 0.3 it snaps and control
    		// returns after PlayerStatusActive's 0.15 s delay.
    		camerScriptObj.pivotOffset = Vector3.Lerp(camerScriptObj.pivotOffset,camerScriptObj.pivotOffsetSitRightSide, Time.deltaTime*10);
			// The yaw also eases back to 0, at five times frame time.
			float angle = Mathf.LerpAngle (transform.localEulerAngles.y,0,Time.deltaTime*5);
			transform.localEulerAngles = new Vector3(0,angle, 0);
    		float distance = Vector3.Distance(camerScriptObj.pivotOffset,camerScriptObj.pivotOffsetSitRightSide);
    		if(distance <= 0.3f)
    		{
    			camerScriptObj.pivotOffset = camerScriptObj.pivotOffsetSitRightSide;
    			transform.localEulerAngles = new Vector3(0,0,0);
		  	    // After reaching right cover the left move button is shown.
		  	    leftBtn.enabled = true;
				playerGun.renderer.enabled = true;
   				StartCoroutine(BlinkHealthImage());
	    		StartCoroutine(PlayerStatusActive());
	    		// noStatus makes Update skip every branch until PlayerStatusActive sets actived.
	    		playerStatus = PlayerStatus.noStatus;
    		}
    		// Mirroring x flips the model to face the right-side cover; the left side restores
    		// scale 1.
    		Vector3 playerScale = transform.localScale;
			playerScale.x = -1;
			transform.localScale = playerScale;
    	}
    	else if(playerStatus == PlayerStatus.collideWithLeft)
    	{
    		camerScriptObj.pivotOffset = Vector3.Lerp(camerScriptObj.pivotOffset,camerScriptObj.pivotOffsetSitLeftSide, Time.deltaTime*10);
			float angle = Mathf.LerpAngle (transform.localEulerAngles.y,0,Time.deltaTime*5);
			transform.eulerAngles = new Vector3(0,angle,0);
    		float distance = Vector3.Distance(camerScriptObj.pivotOffset,camerScriptObj.pivotOffsetSitLeftSide);
    		if(distance <= 0.3f)
    		{
    			camerScriptObj.pivotOffset = camerScriptObj.pivotOffsetSitLeftSide;
    			transform.eulerAngles = new Vector3(0,0,0);
   				rightBtn.enabled = true;
				playerGun.renderer.enabled = true;
   				StartCoroutine(BlinkHealthImage());
	    		StartCoroutine(PlayerStatusActive());
	    		playerStatus = PlayerStatus.noStatus;
    		}
    		Vector3 playerScale = transform.localScale;
			playerScale.x = 1;
			transform.localScale = playerScale;
    	}
    	else if(playerStatus == PlayerStatus.finishedEnm)
    	{	
			// Moving straight to win means this block runs once, so the totals are not added again
			// on later frames.
			Monitor.delegateObject.rawImg_ReloadButton.enabled = false;
			lightEff.active = false;
			playerStatus = PlayerStatus.win;
			// Pulls the view to 60 with an overshoot, then zoomCamera eases it to 40.
			iTween.MoveTo(camerScriptObj.fovCube.gameObject, iTween.Hash("position",new Vector3(0,0,60),"easeType",iTween.EaseType.easeOutBack,"time",1.5f, "oncomplete", "zoomCamera", "oncompleteTarget" , gameObject));
			winEffect.active = true;
			playerAnimator.SetTrigger("Win");
			fired = false;
			muzzleFlash.active = false;
			// Seconds are truncated for timeTaken, and Monitor gets hundredths: starting at 10 and
			// ending at 52.6 gives 42 and 4260.
			timeTaken = (int)(Time.time - startTime);
			Monitor.timeTaken = (int)((Time.time - startTime) * 100);
			StartCoroutine(ShowAlert());
			FireBullets.isFired = 0;
			totalBulletsUsed += bulletUsed;
			// Kills count both enemies and bots.
			totalEnemiesKilled += EnemyManager.enemiesKilled + EnemyManager.totalBotsKilled;
			totalTimeTaken += timeTaken;
			totalHeadShots += headShot;
			print("totalBulletsUsed "+totalBulletsUsed);
			print("totalEnemiesKilled "+totalEnemiesKilled);
			print("totalTimeTaken "+totalTimeTaken);
			print("totalHeadShots "+totalHeadShots);
			FireBullets.isFired = 0;
			print("Finished");
		}
		if(remainingBullets <= 0)
			Monitor.delegateObject.rawImg_ReloadButton.enabled = false;
	}
	
	/// <summary>
	/// Forces the sitting, non-firing state used before reloads and resumes. It sets gunLoading,
	/// clears the fire input and the stand and shoot flags, hides effects and the reload button,
	/// turns off the collider, and restores the sit framing and field of view. Standing stays
	/// blocked at flag 2 until OnCompleteAnimation sets 1, which ReloadEffect_Dur_Type and
	/// ResumeGame start.
	/// </summary>
	public virtual void ResetPlayer()
	{
		playerStatus = PlayerStatus.gunLoading;
		FireBullets.isFired = 0;
		Monitor.delegateObject.rawImg_ReloadButton.enabled = false;
		lightEff.active = false;
		playerStandFlag = 2;
		shootFlag = 0;
		muzzleFlash.active = false;
		playerAnimator.SetBool("StandForFire",false);
		playerAnimator.SetBool("Shoot",false);
		transform.collider.enabled = false;
		fired = false;      
		animationStatus = 0;    	
		if(camerScriptObj.pivotOffset.x <= 0)
		{
			camerScriptObj.pivotOffset = camerScriptObj.pivotOffsetSitRightSide;
		}
		else
		{
			camerScriptObj.pivotOffset = camerScriptObj.pivotOffsetSitLeftSide;
		}
		iTween.MoveTo(camerScriptObj.fovCube.gameObject, iTween.Hash("position",new Vector3(0,0,actualCameraFOV),"easeType",iTween.EaseType.linear,"time",0.25f));
	}
	
	/// <summary>
	/// With reserve left, starts the fill-bar coroutine of the given type and sets the LoadGun
	/// animation 0.2 s later. With an empty reserve only ResetPlayer runs, so playerStatus stays
	/// gunLoading until another path changes it.
	/// </summary>
	public virtual IEnumerator ReloadGunWithBullets(int reloadType)//reloadType 1 = normal, 2 = automatic
	{
		ResetPlayer();
		if(remainingBullets > 0)
		{
			if(reloadType == 1)
				StartCoroutine(ReloadEffect_Dur_Type(reloadDuration,1));
			if(reloadType == 2)
				StartCoroutine(ReloadEffect_Dur_Type(reloadDuration,2));			

				yield return new WaitForSeconds(0.2f);	
				playerAnimator.SetBool("LoadGun",true);
		}
	}
	
	public virtual void DisableEffects()
	{
		muzzleFlash.active = false;
		lightEff.active = false;	
	}
	
	/// <summary>
	/// Returns the player to the crouched, ready state between waves. It forces the sit animation,
	/// clears the win effect, resets this wave's kill count, refills health, restores the framing
	/// and the FireBullets aim, then waits 2 s before the coroutine ends.
	/// </summary>
	public virtual IEnumerator NextLevel()
	{
		playerAnimator.Play("stand to sit LS");
		fired = false;
		shootFlag = 0;
		playerStandFlag = 1;
		winEffect.active = false;
		iTween.MoveTo(camerScriptObj.fovCube.gameObject, iTween.Hash("position",new Vector3(0,0,actualCameraFOV),"easeType",iTween.EaseType.linear,"time",0.25f));
		playerAnimator.SetBool("StandForFire",false);
		playerAnimator.SetBool("Shoot",false);
		gui_healthAlert.enabled = false;
		// Only the per-wave enemy count is cleared here; the bot count is left as it is.
		EnemyManager.enemiesKilled = 0;
		currentHealth = fullHealth;
		healthFraction = currentHealth/fullHealth;
		transform.collider.enabled = false;
		transform.localEulerAngles = new Vector3(0, 0, 0);
		if(camerScriptObj.pivotOffset.x <= 0)
		{
			camerScriptObj.pivotOffset = camerScriptObj.pivotOffsetSitRightSide;
		}
		else
		{
			camerScriptObj.pivotOffset = camerScriptObj.pivotOffsetSitLeftSide;
		}
		FireBullets.@delegate.ResetAngle();
		yield return new WaitForSeconds(2);

	}
	
	/// <summary>
	/// The short delay lets the cover-settling frame finish before Update treats the player as
	/// active again.
	/// </summary>
	public virtual IEnumerator PlayerStatusActive()
	{
		yield return new WaitForSeconds(0.15f);
		playerStatus = PlayerStatus.actived;
	}
	
	/// <summary>
	/// Both door overlays are reset to x and y 0, then slide over half a second to y 1 and y -1,
	/// keeping their own z.
	/// </summary>
	public virtual void OpenDoor()
	{
		gui_Topdoor.transform.position				=	new Vector3(0,0,gui_Topdoor.transform.position.z);
    	gui_buttomdoor.transform.position 	=	new Vector3(0,0,gui_buttomdoor.transform.position.z);
		iTween.MoveTo(gui_Topdoor.gameObject, iTween.Hash("position",new Vector3(0,1,gui_Topdoor.transform.position.z),"easetype",iTween.EaseType.linear,"time",0.5f));
		iTween.MoveTo(gui_buttomdoor.gameObject, iTween.Hash("position",new Vector3(0,-1,gui_buttomdoor.transform.position.z),"easetype",iTween.EaseType.linear,"time",0.5f));
	}
	
	/// <summary>
	/// Called by iTween when the win zoom in Update completes.
	/// </summary>
	public virtual void zoomCamera()
	{
		iTween.MoveTo(camerScriptObj.fovCube.gameObject, iTween.Hash("position",new Vector3(0,0,40),"easeType",iTween.EaseType.easeInBack,"time",0.85f));
	}
	
	/// <summary>
	/// Builds the tab-aligned result text from this level's counters, with Level Cash taken from
	/// waveScore. After 3 s it reports playerWins to Monitor, hides the win effect and shows the
	/// black background.
	/// </summary>
	public virtual IEnumerator ShowAlert()
	{
		Monitor.finalLabel = "Enemies Killed"+"\t"+":"+"\t"+"\t"+(EnemyManager.enemiesKilled + EnemyManager.totalBotsKilled)+
		"\nBullets Used"+"\t"+"\t"+":"+"\t"+"\t"+bulletUsed+"\nHeadshots"+"\t"+"\t"+"\t"+":"+"\t"+"\t"+
		headShot+"\nCompletion Time"+"\t"+":"+"\t"+"\t"+timeTaken+"\nLevel Cash"+"\t"+"\t"+"\t"+":"+"\t"+"\t"+
		waveScore+"\nTotal Cash"+"\t"+"\t"+"\t"+":"+"\t"+"\t"+Monitor.score;
		yield return new WaitForSeconds(3);
		Monitor.gameStatus = (int)GameStatus.playerWins;
		winEffect.active = false;
		gui_blackBg.enabled = true;
	}
	
	/// <summary>
	/// Ends the sit-down lockout: standing is allowed again half a second after it starts.
	/// </summary>
	public virtual IEnumerator OnCompleteAnimation()
	{
		yield return new WaitForSeconds(0.5f);
		playerStandFlag = 1;
	}
	
	/// <summary>
	/// Wraps HandleCollision in a coroutine because the enemy branch waits.
	/// </summary>
	public virtual void SendCollisionDetails(RaycastHit hited, Ray ray)
	{
		StartCoroutine(HandleCollision(hited,ray));
	}
	
	/// <summary>
	/// Routes a hit by what it struck: an Enemy component first, then tags for head, walls, ground
	/// and metal objects, then EnemyCoverPointHealth. Only the first matching branch runs, and a
	/// hit matching none does nothing.
	/// </summary>
	public virtual IEnumerator HandleCollision(RaycastHit hited, Ray ray)
	{
		  	// An Enemy component takes priority over tags; its fire is held for 0.6 s after being
		  	// hit.
		  	if(hited.transform.GetComponent(typeof(Enemy)) != null)
		  	{
		  		Enemy enemy = (Enemy)hited.transform.GetComponent(typeof(Enemy));
		  		enemy.muzzleFlash.active = false;
		  		enemy.enmStandTimer = 0;
		  		enemy.shootFlag = 2;
		  		enemy.cpTimer = 0;
		  		StartCoroutine( enemy.ReduceHealth(damagePerShoot,hited,ray,0));
		  		yield return new WaitForSeconds(0.6f);
		  		enemy.shootFlag = 0;	
		  	}
		  	else if(hited.transform.tag == "head")
		  	{
		  		audio.PlayOneShot(sound_headShot);

		  		HeadParent hp = (HeadParent)hited.transform.GetComponent(typeof(HeadParent));
		  		Enemy enemy = (Enemy)hp.parent.GetComponent(typeof(Enemy));
		  		// A head shot passes the enemy's whole actualHealth as damage, with mode 1 instead
		  		// of the body-hit 0.
		  		StartCoroutine( enemy.ReduceHealth(enemy.actualHealth,hited,ray,1));
		  		
		  		// Label spawned from the same prefab ScoreLabel uses, then raised to y 100 and
		  		// given the head shot text.
		  		RectTransform labelClone = (RectTransform)Instantiate(labelPrefab,new Vector3(0,0,0),Quaternion.identity);
		  		Text lbl_HeadShot = (Text)labelClone.GetChild(0).GetComponent(typeof(Text));
		  		Vector3 labelPosition = labelClone.localPosition;
		  		labelPosition.y = 100;
		  		labelClone.localPosition = labelPosition;
   				lbl_HeadShot.text = "Head shot";
   				headShot++;

		  	}
		  	else if(hited.transform.gameObject.tag == "blocker" || hited.transform.gameObject.tag == "building")
		  	{
					// Wall holes use the wall material and disappear after 2.5 s.
					Instantiate(bulletHitEffect, hited.point, bulletHitEffect.localRotation);
					Transform hole = (Transform)Instantiate(holeEffect, hited.point, Quaternion.FromToRotation(Vector3.up, hited.normal));
					hole.renderer.material = wallHoleMaterial;
					audio.PlayOneShot(sound_wall);
					Destroy(hole.gameObject , 2.5f);
			}
			else if(hited.transform.gameObject.tag == "hitable" || hited.transform.gameObject.tag == "land")
		  	{
					Instantiate(bulletHitEffect, hited.point, bulletHitEffect.localRotation);
					audio.PlayOneShot(sound_wall);
			}
			else if(hited.transform.gameObject.tag == "iron" || hited.transform.gameObject.tag == "streetLight" || hited.transform.tag == "drum" || hited.transform.tag == "bot"||hited.transform.tag == "flyingBot_1")
		  	{
		  		Instantiate(sparkEffect, hited.point, sparkEffect.localRotation);
				Transform hole = (Transform)Instantiate(holeEffect, hited.point, Quaternion.FromToRotation(Vector3.up, hited.normal));
				hole.renderer.material = metalHoleMaterial;

				if(hited.transform.gameObject.tag == "streetLight")
				{
					audio.PlayOneShot(sound_metal1);
					hole.localScale = new Vector3(0.05f,0.05f,0.05f);
					Destroy(hole.gameObject , 2.5f);
				}
				else if(hited.transform.tag == "drum")
				{
					audio.PlayOneShot(sound_metal2);
					// The drum's Blast component sits on its first child.
					Blast blast = (Blast)hited.transform.GetChild(0).GetComponent(typeof(Blast));
					blast.ReduceHealth(hited,1);
					Destroy(hole.gameObject , 0.5f);
				}
				else if(hited.transform.tag == "iron")
				{
					audio.PlayOneShot(sound_metal1);
					Destroy(hole.gameObject , 1.5f);
				}
				else if(hited.transform.tag == "bot")
				{
					audio.PlayOneShot(sound_metal2);
					// Bots take 1 damage per hit, and their hole is removed at once.
					StartCoroutine(((Bots)hited.transform.GetComponent(typeof(Bots))).ReduceHealth(1));
					Destroy(hole.gameObject);
				}
				else if(hited.transform.tag == "flyingBot_1")
				{
					audio.PlayOneShot(sound_metal2);
					hole.localScale = new Vector3(0.05f,0.05f,0.05f);
					((FlyingBots)hited.transform.GetComponent(typeof(FlyingBots))).ReduceHealth(1);
					Destroy(hole.gameObject , 0.2f);
				}
			}
			else if(hited.transform.GetComponent(typeof(EnemyCoverPointHealth))!=null)
			{
				((EnemyCoverPointHealth)hited.transform.GetComponent(typeof(EnemyCoverPointHealth))).ReduceCPHealth(hited,damageECpAmount);
			}
	}
	
	/// <summary>
	/// Int Random.Range excludes the max, so any clip in sound_Blast can play; the array must not
	/// be empty.
	/// </summary>
	public virtual void PlayBlastSound()
	{
    	audio.PlayOneShot(sound_Blast[UnityEngine.Random.Range( 0, sound_Blast.Length)]);

	}
	
	/// <summary>
	/// Hides the tracer as soon as it arrives and destroys it a second later.
	/// </summary>
	public virtual IEnumerator DestroyBullet(Transform blt)
	{
		blt.renderer.enabled = false;
		yield return new WaitForSeconds(1);
		Destroy(blt.gameObject);
	}
	
	//function to add muzzle flash
	public virtual IEnumerator ActiveMuzzleFlash()
	{
		// Arms shooting after the stand-up delay only if the player hasn't begun sitting (flag 2)
		// and a round is loaded; the flash shows only while actived.
		yield return new WaitForSeconds(0.3f);
		if(playerStandFlag != 2 && countBulletFired >= 0 && loadedBullets > 0)	
		{
			shootFlag = 1;
			playerAnimator.SetBool("Shoot",true);
			if(playerStatus == PlayerStatus.actived)
				muzzleFlash.active = true;	
		}
	
	}
	
	/// <summary>
	/// Starts a run to the left or right cover point, accepted only while sitting and not
	/// deActived. It hides the gun and reload button, enables the target's trigger and sends the
	/// NavMeshAgent there; OnTriggerEnter completes the move.
	/// </summary>
	public virtual void ButtonPressed(Button button)
	{

		if(animationStatus == 0 && playerStatus != PlayerStatus.deActived)
			{
				
				audio.PlayOneShot(sound_button);
				if(button == Button.right)
				{
					playerStatus = PlayerStatus.plrRunning;
					playerGun.renderer.enabled = false;
					playerMoveTarget.transform.position = rightTarget.position;
					rightTarget.collider.enabled = true;
					playerAnimator.SetBool("RightButton",true);
					agent.SetDestination(playerMoveTarget.position);
					Monitor.delegateObject.rawImg_ReloadButton.enabled = false;
				}
				else if(button == Button.left)
				{
					playerStatus = PlayerStatus.plrRunning;
					playerGun.renderer.enabled = false;
					playerMoveTarget.transform.position = leftTarget.position;
					leftTarget.collider.enabled = true;
					playerAnimator.SetBool("LeftButton",true);
					agent.SetDestination(playerMoveTarget.position);
					Monitor.delegateObject.rawImg_ReloadButton.enabled = false;
				}
				
			}
	}	


	/// <summary>
	/// Reaching a target disables its trigger, clears the run animation and sets the collideWith
	/// state that Update finishes. The right side mirrors the camera limits by negating and
	/// swapping them, so limits -30..60 become -60..30.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter(Collider collideObj)
	{
		if(collideObj.tag == "leftTarget")
		{
			collideObj.collider.enabled = false;
			playerAnimator.SetBool("LeftButton",false);
			playerStatus = PlayerStatus.collideWithLeft;
			camerScriptObj.minHorizotalAngle = camerScriptObj.actualMinHorizotalAngle;
			camerScriptObj.maxHorizotalAngle = camerScriptObj.actualMaxHorizotalAngle;
			side = -1;
		}
		else if(collideObj.tag == "rightTarget")
		{
			collideObj.collider.enabled = false;
			playerAnimator.SetBool("RightButton",false);
			playerStatus = PlayerStatus.collideWithRight;
			camerScriptObj.minHorizotalAngle = -camerScriptObj.actualMaxHorizotalAngle;
			camerScriptObj.maxHorizotalAngle = -camerScriptObj.actualMinHorizotalAngle;
			side = 1;
		}
		// Retagging to "0" makes each bomb or bot trigger count once even if entered again.
		if(collideObj.tag == "bomb")
		{
			collideObj.tag = "0";
			// A third of 100 is 33.33, so three bomb hits bring health to about 0, inside the 0.5
			// death threshold.
			ReduceHealth(fullHealth/3);
		}
		else if(collideObj.tag == "botCollider")
		{
			// Bot contact marks the bot, sounds its alert, starts its blinking and stops its
			// agent. Two seconds later the collider is retagged "blast", which OnTriggerStay
			// punishes.
			collideObj.tag = "0";
			 ((Bots)collideObj.transform.parent.GetComponent(typeof(Bots))).destroyFlag = 1;
			 ((Bots)collideObj.transform.parent.GetComponent(typeof(Bots))).PlayAlertSound();
			StartCoroutine(((Bots)collideObj.transform.parent.GetComponent(typeof(Bots))).StartBlinking());
			((Bots)collideObj.transform.parent.GetComponent(typeof(Bots))).agent.enabled = false;
			yield return new WaitForSeconds(2);
			// The bot may be destroyed during the 2 s wait, so the collider is checked again
			// before the blast.
			if(collideObj != null)
			{
				collideObj.tag = "blast";
				// The explosion effect spawns one unit above the bot.
				Instantiate(effect, new Vector3(collideObj.transform.parent.position.x, collideObj.transform.parent.position.y+1, collideObj.transform.parent.position.z) ,effect.localRotation);
				iTween.ShakePosition(Camera.main.gameObject,iTween.Hash("amount",new Vector3(0.3f,0.3f,0.5f),"time",0.5f));
				if(collideObj.transform.gameObject!= null)
				{
					Bots.botImageFlag = 0;
					((Bots)collideObj.transform.parent.GetComponent(typeof(Bots))).blinkFlag = 0;
					Destroy(((Bots)collideObj.transform.parent.GetComponent(typeof(Bots))).botAlertImage.gameObject);
					// The bot is removed 0.2 s after the blast, which also ends its blast trigger.
					Destroy(collideObj.transform.parent.gameObject,0.2f);
				}
			}

		}
		
	}
	
	/// <summary>
	/// Standing in a "blast" area costs a third of full health and removes the source, so it hits
	/// at most once.
	/// </summary>
	public virtual void OnTriggerStay(Collider collideObj)
	{
		if(collideObj.tag == "blast")
		{
			if(collideObj.transform.parent.gameObject != null)
				Destroy(collideObj.transform.parent.gameObject);
			ReduceHealth(fullHealth/3);
		}
	}
	
	/// <summary>
	/// Damage only counts while active, running or reloading; cover transitions and alerts ignore
	/// it.
	/// </summary>
	public virtual void ReduceHealth(float damageAmount)
	{
		if(playerStatus == PlayerStatus.actived || playerStatus == PlayerStatus.plrRunning || playerStatus == PlayerStatus.gunLoading)
		{
			// Damage is not clamped, so health can go below zero before the death check.
			currentHealth -= damageAmount;
			healthFraction = currentHealth/fullHealth;
			if(!gui_bloodEffect.enabled)
			{
				audio.PlayOneShot(sound_headShot);
				gui_bloodEffect.enabled = true;
				// Random.Range with ints excludes the max, so bloodEffectTextureArray needs at
				// least 5 textures.
				gui_bloodEffect.texture = bloodEffectTextureArray[Random.Range( 0, 5)];
			}
			FadeOut();
			// Below 20% of full health, so under 20 of 100.
			if(currentHealth < fullHealth*0.2f)
				StartCoroutine(BlinkHealthImage());
			// Death triggers at 0.5 rather than 0, so a fractional remainder below that still
			// kills.
			if(currentHealth <= 0.5f)
			{
				playerStatus = PlayerStatus.deActived; 
				StartCoroutine(PlayerDead());

			}
		}
	}

	/// <summary>
	/// Spends a life if any remain: the player is held deActived for 1 s, health is refilled and
	/// the new count is saved. With no lives left it runs PlayerDead.
	/// </summary>
	public virtual IEnumerator ReduceLives()
	{
		if(remainingLives > 0)
		{	
			playerStatus = PlayerStatus.deActived;
			gui_healthAlert.enabled = false;	
			remainingLives--;
			currentHealth = fullHealth;
			healthFraction = currentHealth/fullHealth;
			PlayerPrefs.SetInt("remainingLives", remainingLives);
			yield return new WaitForSeconds(1);
			playerStatus = PlayerStatus.actived;
		}
		else
		{	

				StartCoroutine(PlayerDead());
		}
	}
	
	/// <summary>
	/// Ends the run through the same path as a death.
	/// </summary>
	public virtual void EndGame()
	{ 
	  	StartCoroutine(PlayerDead());
	}

	/// <summary>
	/// Fades the blood overlay to transparent over 1 s, after which DeactiveBloodImg hides it and
	/// restores its alpha.
	/// </summary>
	public virtual void FadeOut()
	{
		iTween.FadeTo(gui_bloodEffect.gameObject, iTween.Hash("alpha", 0, "time", 1,"oncomplete", "DeactiveBloodImg", "oncompletetarget" , gameObject));
	}

	/// <summary>
	/// Blinking continues until health recovers to 20% or the player dies.
	/// </summary>
	public virtual IEnumerator BlinkHealthImage()
	{
		// count alternates the alert on even steps and off on odd ones every 0.3 s.
		int count = 0;
		if(currentHealth < fullHealth*0.2f)
		{
			gui_healthAlert.texture = texture_healthAlert;
			while(true){
				gui_healthAlert.enabled = count%2==0?true:false;
				yield return new WaitForSeconds(0.3f);
				count++;
				if(currentHealth >= fullHealth*0.2f || currentHealth <= 0 || playerStatus == PlayerStatus.deActived)
				{
					break;
				}
			}
		}
		else
			gui_healthAlert.enabled = false;
	}
	
	public virtual void DeactiveBloodImg()
	{
		gui_bloodEffect.enabled = false;
		// Alpha is restored after the fade so the next hit shows the blood overlay fully opaque.
		int alpha = 1;
		Color tempColor = gui_bloodEffect.color;
		tempColor.a = alpha;
		gui_bloodEffect.color = tempColor;
	}
	
	
	/// <summary>
	/// The ragdoll replaces the hidden model and the look-at script follows it until it is
	/// destroyed 2.15 s later.
	/// </summary>
	public virtual IEnumerator PlayerDead()
	{
		playerStatus = PlayerStatus.deActived;
		audio.PlayOneShot(sound_playerDead);
		gui_healthAlert.enabled = true;
		gui_healthAlert.texture = texture_dead;
		playerRenderer.gameObject.SetActive (false);
		// Each capsule collider on the player is disabled so the body takes no more hits.
		Component[] capsuleColliders = transform.GetComponents(typeof(CapsuleCollider));
		foreach (CapsuleCollider c in capsuleColliders) {
			  c.enabled = false;
		}
		agent.enabled = false;
		Camera.main.fieldOfView = actualCameraFOV;
	    muzzleFlash.active = false;

		// The ragdoll spawns at the player's position with the player's local rotation.
		ragdollRef = (Transform)Instantiate(ragdoll, transform.position ,transform.localRotation);
		SmoothLookAtScript.target = ((PlayerRagdoll)ragdollRef.GetComponent(typeof(PlayerRagdoll))).target.transform;
		FireBullets.isFired = 0;
		yield return new WaitForSeconds(1.5f);
		timeTaken = (int)(Time.time - startTime);
		print("timeTaken"+timeTaken);
		print("BulletUSED"+bulletUsed);
		print("HEADSHOTS"+headShot);
		print("KILLEDEnemy :"+(EnemyManager.enemiesKilled + EnemyManager.totalBotsKilled));
		print("TotalEnemy"+(EnemyManager.@delegate.totalEnm + EnemyManager.countSpawnedBots));
		// Losing is reported to Monitor before the fire button is disabled through
		// ShowGameInterface.
		Monitor.gameStatus = (int)GameStatus.playerLost;
		ShowGameInterface(1);
		yield return new WaitForSeconds(0.65f);
		Destroy(ragdollRef.gameObject);
		winEffect.active = false;
		// Run totals are static, so they add up across levels within one session.
		totalBulletsUsed += bulletUsed;
		totalEnemiesKilled += EnemyManager.enemiesKilled + EnemyManager.totalBotsKilled;
		totalTimeTaken += timeTaken;
		totalHeadShots += headShot;
		print("totalBulletsUsed "+totalBulletsUsed);
		print("totalEnemiesKilled "+totalEnemiesKilled);
		print("totalTimeTaken "+totalTimeTaken);
		print("totalHeadShots "+totalHeadShots);
		Monitor.delegateObject.rawImg_ReloadButton.enabled = false;
	}
	
	/// <summary>
	/// Fills Monitor's heading and description for the buy-lives prompt and releases the fire input
	/// before switching Monitor's alert.
	/// </summary>
	public virtual void displayBuyOptions()
	{
		Monitor.responseHeading = "Continue";
		Monitor.responseDescription = "Buy lifes to continue.?";
    	FireBullets.isFired = 0;
    	Monitor.alertStatus = 2;
	}
	
	/// <summary>
	/// Shows one of two bot tips for 7 s; any type other than 1 or 2 shows the box with whatever
	/// text it already held.
	/// </summary>
	public virtual IEnumerator ShowBotInformation(int type)
	{
 		gui_Alert.enabled = true;
		// Sizes are written for a 480x320 screen and scaled with integer math, so on 960x640 the
		// font becomes 28.
		gui_Alert.pixelInset = new Rect(4*Screen.width/480, 205*Screen.height/320, 190*Screen.width/480, 70*Screen.height/320);
        text_Alert.lineSpacing = 1;
        text_Alert.pixelOffset = new Vector2(-230*Screen.width/480, 113*Screen.height/320);
        text_Alert.enabled = true;
        text_Alert.fontSize = 14*Screen.width/480;
		if(type == 1)
		{
			text_Alert.text = "When you see a Bot\nindicator,Try to Shoot it\nOr change cover point\nWhen it start blinking";
		}
		else if(type == 2)
		{
			text_Alert.text = "Skywrath(bot) is  powerful \nand can harm you... \nbeaware and try to shoot \nit as quick as possible.";
		}
		
		yield return new WaitForSeconds(7);
		text_Alert.enabled = false;
		gui_Alert.enabled = false;
	}

	/// <summary>
	/// Public entry that starts the bomb-icon coroutine.
	/// </summary>
	public virtual void ShowBomb()
	{
		StartCoroutine(ShowBombGP());
	}
	
	/// <summary>
	/// Flashes the bomb icon for 1 s, then allows another throw after 3 to 5 whole seconds.
	/// </summary>
	public virtual IEnumerator ShowBombGP()
	{
	
		gui_bomb.enabled = true;
		yield return new WaitForSeconds(1);
		gui_bomb.enabled = false;
		yield return new WaitForSeconds(Random.Range(3,6));
		bombThrowFlag = 1;
	}

	
    /// <summary>
    /// Spawns a bomb at pos and hands it to its BombThrow script to fly toward plrPos.
    /// </summary>
    public virtual void ThrowbombFrom(Vector3 pos , Vector3 plrPos)
    {
		Transform bombClone = (Transform)Instantiate(bombPrefab,pos ,bombPrefab.localRotation);
		StartCoroutine(((BombThrow)bombClone.GetComponent(typeof(BombThrow))).SimulateBomb(bombClone,plrPos));
    }   
    
	/// <summary>
	/// Grenade warning that acts only while oneTimeFlag is 2. It pauses spawning, sits the player
	/// down, stores the bomber and the bomb for DeactiveIndicator, shows the tutorial text and
	/// blinks the indicator. playerStatus becomes noStatus, so Update ignores input until another
	/// call changes it.
	/// </summary>
	public virtual IEnumerator ShowBomb(Transform enemy , Transform bomb){
		if(oneTimeFlag == 2)
		{	
			EnemyManager.spawnEnemyFlag = 0;
			rightBtn.active =true;
			playerStandFlag = 1;
			playerAnimator.SetBool("StandForFire",false);
			playerAnimator.SetBool("Shoot",false);
			transform.collider.enabled = false;
			fired = false;      
			animationStatus = 0;   
			shootFlag = 0;
			muzzleFlash.active = false; 	
			if(rightBtn.enabled == true)
			{
				gui_indicator.pixelInset = new Rect(320*Screen.width/480, 140*Screen.height/320, 100*Screen.width/480, 40*Screen.height/320);
				gui_indicator.enabled = true;
			}	
			
			// Returns the zoom to normal, since the player has been forced to sit.
			iTween.MoveTo(camerScriptObj.fovCube.gameObject, iTween.Hash("position",new Vector3(0,0,actualCameraFOV),"easeType",iTween.EaseType.linear,"time",0.25f));

    		gui_bomb.enabled = true;
    		bomberEnemy = enemy;
    		bombPrefab1 = bomb;
			playerStatus = PlayerStatus.noStatus;
			gui_Alert.enabled = true;
			gui_Alert.pixelInset = new Rect(5*Screen.width/480, 210*Screen.height/320, 190*Screen.width/480, 70*Screen.height/320);
    		text_Alert.lineSpacing = 1;
    		text_Alert.pixelOffset = new Vector2(-230*Screen.width/480, 118*Screen.height/320);
    		text_Alert.enabled = true;
    		text_Alert.fontSize = 14*Screen.width/480;
    		text_Alert.text = "When you see a grenade\nindicator,change cover\npoint to avoid taking\ndamage.";
			// The grenade indicator blinks every 0.25 s until oneTimeFlag leaves 2.
			for(int i = 1; true; i++){
				gui_indicator.enabled = i%2==0 ? true : false;
				yield return new WaitForSeconds(0.25f);
				if(oneTimeFlag!= 2)
				{
					break;
				}
			}
    	
		}	
	}
	
	/// <summary>
	/// Restores the bomber enemy's animator and colliders and throws the held grenade at the
	/// player's current position.
	/// </summary>
	public virtual void DeactiveIndicator()
	{
		// Resumes the enemy spawning that ShowBomb paused.
		EnemyManager.spawnEnemyFlag = 1;
		gui_bomb.enabled = false;
		((Enemy)bomberEnemy.GetComponent(typeof(Enemy))).bomb.renderer.enabled = false;
		gui_indicator.enabled = false;
		gui_Alert.enabled = false;
		text_Alert.enabled = false;
		((Animator)bomberEnemy.GetComponent(typeof(Animator))).enabled = true;
		Component[] capsuleCollidersTemp  = bomberEnemy.GetComponents(typeof(CapsuleCollider));
		((Enemy)bomberEnemy.GetComponent(typeof(Enemy))).neckForType2.collider.enabled = true;
		foreach (CapsuleCollider c in capsuleCollidersTemp) {
			c.enabled = true;
		}
		// Fire input is re-enabled before the stored bomb is thrown at the player's current
		// position.
		FireBullets.@delegate.EnableFireButton();
		StartCoroutine(((BombThrow)bombPrefab1.GetComponent(typeof(BombThrow))).SimulateBomb(bombPrefab1,player.position));
		StartCoroutine(((Enemy)bomberEnemy.GetComponent(typeof(Enemy))).SitIdle(bomberEnemy));
		((Enemy)bomberEnemy.GetComponent(typeof(Enemy))).timeBetweenStand = Random.Range(10, 20);
		((Enemy)bomberEnemy.GetComponent(typeof(Enemy))).enmStandTimer = 0;
		bombThrowFlag = 1;
	}


	/// <summary>
	/// WaitForSeconds uses scaled time, so coroutines stall as well; DisableAlert and
	/// OnSuccessfulPurchase set the scale back to 1.
	/// </summary>
	public virtual void TimeScaleZero(){
		Time.timeScale = 0;
	}


	/// <summary>
	/// Unpauses, restarts the background music from its start and hides the alert text and the
	/// health alert.
	/// </summary>
	public virtual void DisableAlert()
	{
		Time.timeScale = 1;
		backgroundMusic.Play();
		text_Alert.enabled = false;
		gui_healthAlert.enabled = false;
		deactiveDeadAlert();
	}
	/// <summary>
	/// Empty hook called by DisableAlert.
	/// </summary>
	public virtual void deactiveDeadAlert(){
	}

	/// <summary>
	/// Selects a 1-based gun and reads its stats from prefs keyed by number: damage_, reloadDur_,
	/// fireRate_, availableBullets_, clipSize_ and clipPrize_. Awake and Start both call it.
	/// </summary>
	public virtual void ChangeGun(int gunNumber)
	{
		// Gun numbers are 1-based, so a missing or zero "selectedGun" pref falls back to gun 1
		// before indexing the arrays at gunNumber-1.
		if(gunNumber <= 0)
			gunNumber = 1;
		selectedGun = gunNumber;
		playerGun = gunsArray[gunNumber-1];
		playerGun.renderer.enabled = true;
		spawnPoint = spawnPointArray[gunNumber-1];
		muzzleFlash = muzzleFlashArray[gunNumber-1];
		damagePerShoot = PlayerPrefs.GetFloat("damage_"+gunNumber);
		reloadDuration = PlayerPrefs.GetFloat("reloadDur_"+gunNumber);
		// A fireRate of 0 in prefs makes this integer division by zero throw; a rate of 6 gives
		// about 0.167 s between shots.
		shootDelay = 1.0f/PlayerPrefs.GetInt("fireRate_"+gunNumber);
		remainingBullets = PlayerPrefs.GetInt("availableBullets_"+gunNumber);
		actualClipSize = PlayerPrefs.GetInt("clipSize_"+gunNumber);
		clipPrize = PlayerPrefs.GetInt("clipPrize_"+gunNumber);
		// Starting load: a full clip comes out of the stored count when it covers one, otherwise
		// everything stored goes in the gun and the reserve is 0. Example: 95 stored, clip 30
		// gives 30 loaded and 65 remaining; 20 stored gives 20 loaded and 0 remaining.
		if(remainingBullets - actualClipSize >= 0)
		{
			loadedBullets = actualClipSize;
			remainingBullets = PlayerPrefs.GetInt("availableBullets_"+gunNumber) - loadedBullets;
		}
		else
		{
			remainingBullets = 0;
			loadedBullets = PlayerPrefs.GetInt("availableBullets_"+gunNumber); 
		}
	}

	/// <summary>
	/// Animates the reload bar, then refills the clip: type 1 tops up a partial clip and type 2
	/// reloads an empty one. With no reserve the bar is skipped, but the refill and the status
	/// reset still run.
	/// </summary>
	public virtual IEnumerator ReloadEffect_Dur_Type(float gunLoadDur, int type)
	{
		float frames = 12;
		if(remainingBullets > 0)
		{
			// The reload time is split across 12 fill steps; a 2.4 s reload advances the bar by
			// 1/12 every 0.2 s.
			gunLoadDur/= frames;
			for(int f=1; f<=frames;f++)
			{
				// Fill goes 1/12, 2/12 and so on up to a full bar, then clears.
				Monitor.delegateObject.image_loadingEffect.fillAmount = (1/frames)*f;
				yield return new WaitForSeconds(gunLoadDur);
			}
			Monitor.delegateObject.image_loadingEffect.fillAmount = 0;
		}

		switch (type)
		{
			// Manual reload tops the clip up from the reserve. Example: clip 30, 12 loaded, 10 in
			// reserve: the else branch loads 22 and empties the reserve.
			case 1:
				int addBullets = actualClipSize - loadedBullets;
				if(remainingBullets-addBullets >= 0)
				{
					loadedBullets += addBullets;
					remainingBullets -= addBullets;
				}
				else
				{
					loadedBullets += remainingBullets;
					remainingBullets = 0;
				}
				break;
			// Automatic reload (clip empty) recomputes the reserve from the stored count rather
			// than the in-memory one, since that count is decremented per shot.
			case 2:
				loadedBullets = actualClipSize;
				if(remainingBullets - loadedBullets >= 0)
					remainingBullets = PlayerPrefs.GetInt("availableBullets_"+selectedGun) - loadedBullets;
				else
				{
					loadedBullets = PlayerPrefs.GetInt("availableBullets_"+selectedGun);
					remainingBullets = 0;
				}
				break;
		}
		
		// Resetting the shot counter keeps the reload button hidden until a shot is fired after
		// this reload.
		countBulletFired = 0;
		// A reload that finishes after death must not revive the player, so the deactivated state
		// is kept.
		if(playerStatus != PlayerStatus.deActived)
			playerStatus = PlayerStatus.actived;
		playerAnimator.SetBool("LoadGun",false);	
		StartCoroutine(OnCompleteAnimation());
	}

   	
   	/// <summary>
   	/// Spawns a "+score" label and adds score to the session score, the wave score and the saved
   	/// balance, then tints the label with a random color.
   	/// </summary>
   	public virtual void ScoreLabel(int score ,Vector3 pos)
   	{
		RectTransform labelClone = (RectTransform)Instantiate(labelPrefab,new Vector3(0,0,0),Quaternion.identity);
		Text lbl_Score = (Text)labelClone.GetChild(0).GetComponent(typeof(Text));
		lbl_Score.text = "+ "+score;
		Monitor.score+=score;
		waveScore += score;
		PlayerPrefs.SetInt("availableBalance",Monitor.score);
		// Int Random.Range excludes 8, so index is 1..7 and every case sets a color.
		int index = Random.Range(1,8);
		switch (index)
		{
			case 1:
				lbl_Score.color = Color.black;
				break;
			case 2:
				lbl_Score.color = Color.magenta;
				break;
			case 3:
				lbl_Score.color = Color.green;
				break;
			case 4:
				lbl_Score.color = Color.yellow;
				break;
			case 5:
				lbl_Score.color = Color.red;
				break;
			case 6:
				lbl_Score.color = Color.cyan;
				break;
			case 7:
				lbl_Score.color = Color.white;
				break;
		}
   	}

	//displays a low ammo alert offering bullets for purchase
	public virtual IEnumerator DisplayLowAmmo() {


		//when bullets are completed while in middle of wave
		//add ammo multiple of maximum bullet of weapon
		runTimeBullets = actualClipSize*3;
		// Offer is three clips for four clip prices; clip 30 at 100 gives 90 bullets for 400.
		runtimeBulletsAmount = clipPrize*4;

		// Spawning stays paused through the offer until ResumeGame turns it back on.
		EnemyManager.spawnEnemyFlag = 0;
		yield return new WaitForSeconds(0.5f);
		// If the player died during the half-second wait, no offer is shown.
		if(playerStatus != PlayerStatus.deActived)
		{
			playerStatus = PlayerStatus.tempHalt;
			Monitor.responseHeading = "Low Ammo!";
			Monitor.responseDescription = "You are running out of bullets.\nBuy "+runTimeBullets+" bullets for "+runtimeBulletsAmount;
			FireBullets.isFired = 0;
			runTimeBulletFlag = 2;
			Monitor.alertStatus = 8;
			// Stops any iTween still running on the main camera, such as the blast shake, before
			// the alert.
			iTween.Stop(Camera.main.gameObject);
		}
	}

	/// <summary>
	/// Sells the low-ammo offer from the saved balance. With balance 500, price 400 and clip 30,
	/// the stored count becomes 90, the balance 100, the clip 30 and the reserve 60. Otherwise it
	/// shows the currency-purchase prompt.
	/// </summary>
	public virtual void BuyBulletsRunTime()
	{
		// The balance must exceed the price, so exactly enough cash is refused.
		if(PlayerPrefs.GetInt("availableBalance") > runtimeBulletsAmount)
		{
			Monitor.responseHeading = "Successful Purchase !";
			Monitor.responseDescription = "Thank You!\nYour Purchase was successful!";
			Monitor.alertStatus = 10;
			// The bought amount replaces the stored count instead of adding to it.
			PlayerPrefs.SetInt("availableBullets_"+selectedGun,runTimeBullets);
			PlayerPrefs.SetInt("availableBalance",PlayerPrefs.GetInt("availableBalance") - runtimeBulletsAmount);
			Monitor.score = PlayerPrefs.GetInt("availableBalance");

			// The clip is refilled at once from the new stored count, with the rest kept as
			// reserve.
			loadedBullets = actualClipSize;
			remainingBullets = PlayerPrefs.GetInt("availableBullets_"+selectedGun) - loadedBullets;
		}
		else
		{
			Monitor.responseHeading = "Purchase  Currency !";
			Monitor.responseDescription = "Buy "+cashGiven+"\t\t\t\tfor $ 0.99";
			Monitor.alertStatus = 12;
		}
	}

	/// <summary>
	/// Sets JCBridge.inAppRequest and switches Monitor's alert for the currency purchase.
	/// </summary>
	public virtual void BuyInApp()
	{
		Monitor.alertStatus = 1;
		JCBridge.inAppRequest = 2;
	}

	/// <summary>
	/// ResumeGame's countdown waits only advance once timeScale is 1, which the next line sets.
	/// </summary>
	public virtual void OnSuccessfulPurchase() 
	{
		StartCoroutine(ResumeGame());
		Time.timeScale = 1;
		Monitor.alertStatus = 0;
	}

	/// <summary>
	/// Sits the player down, counts down on resumeText, then restores actived, clears the low-ammo
	/// latch, shot count and fire input, resumes spawning and starts the stand-up lockout.
	/// </summary>
	public virtual IEnumerator ResumeGame()
	{
		ResetPlayer();
		Monitor.delegateObject.resumeText.enabled = true;
		// Countdown 3, 2, 1 then "G0 !", each for 0.5 s, before control returns.
		for(int t = 3; t>= 0;t--)
		{
			if(t != 0)
				Monitor.delegateObject.resumeText.text = string.Empty+t;
			else
				Monitor.delegateObject.resumeText.text = "G0 !";
			yield return new WaitForSeconds(0.5f);
		}
		Monitor.delegateObject.resumeText.enabled = false;
		playerStatus = PlayerStatus.actived;
		runTimeBulletFlag = 0;
		countBulletFired = 0;
		FireBullets.isFired = 0;
		EnemyManager.spawnEnemyFlag = 1;
		StartCoroutine(OnCompleteAnimation());
	}

	//function to show game Interface forvarious processes
	public virtual void ShowGameInterface(int status)
	{
		if(status == 1)
			FireBullets.@delegate.buttonEnabled = 0;
		if(status == 2) 
			FireBullets.@delegate.buttonEnabled = 1;
		print(status);
	}
	
}
