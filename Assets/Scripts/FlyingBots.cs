using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class FlyingBots : MonoBehaviour {
	public Texture2D[] textureArray;
	public Transform body;
	public AudioClip alertSound;
	public Transform pointLight;
	
	public Transform bulletSpawnPoint;
	public Transform bulletPrefab;
	public int enmHealth;
	private int backUpHealth;
	public Transform blastEffect;
	public Transform healthBar;
	public int enmType;
	public float bulletsPerSecond;
	private float speed;
	
	private GameObject target;
	[HideInInspector]
	public NavMeshAgent agent;	
	private float damagePerShoot;
	private float actualWidth;
	private float distance;
	private float duration;
	private GameObject plrCurrentPosition;
	private float cpTimer;
	private float cpDuration;
	private int shootFlag;
	private float shootTimer;
	private float shootDelay;
	private float shootDuration;
	private float actualSDur;
	private float actualCDur;
	
	[System.NonSerialized]
	public static int countAvailableFlyBots;
	public static FlyingBotCoverPoint[] fbTempArray = new FlyingBotCoverPoint[0];
	
	[HideInInspector]
	private Vector3 attackPosition;
	[HideInInspector]
	public int status;
	
	private int movementFlag = 1;
	
	private GameObject destination;
	// Ray
	private RaycastHit hit;
	private Ray ray;
	
	private float effectsDisplayTime = 0.2f;
	private int playAlertSoundFlag = 1;
	
	public int score;
	private int backUpScore;
	
	private int haltFlag;
	
	void Awake() {
		agent = GetComponent<NavMeshAgent>();
		speed = 4;
		healthBar.parent.active = false;
		target = new GameObject("FBotTarget");
	}
	
	void Start () {
		destination = new GameObject("destination");
		plrCurrentPosition = new GameObject("PlrPos");
		
		destination.transform.parent = transform;
		plrCurrentPosition.transform.parent = transform;
		
		actualWidth = healthBar.localScale.x;
		
		// Zero health is raised to 1 so the division below never divides by zero.
		if(enmHealth == 0) {
			enmHealth = 1;
			backUpHealth = enmHealth;
		}
		backUpHealth = enmHealth;
		backUpScore = score;
		// Each hit shrinks the bar by an equal slice, so the bar empties as health reaches zero.
		// Example: width 2 and health 4 give 0.5 per hit.
		damagePerShoot = actualWidth / enmHealth;
		
		cpDuration = Random.Range(3,5);
		shootFlag = 2;
		shootDuration = Random.Range(2.5f, 5.5f); 
		movementFlag = 1;
		
		// A zero rate gives 1/0, an infinite delay, so the bot never fires. Only a negative rate
		// falls back to 0.5 seconds.
		shootDelay = (bulletsPerSecond < 0) ? (0.5f) : (1f/bulletsPerSecond);
		actualSDur = shootDuration;
		actualCDur = cpDuration;
		Movement();
		
		pointLight.gameObject.SetActive(false);
	}
	
	void Update () {
		if(GamePlay.playerStatus != PlayerStatus.deActived && GamePlay.runTimeBulletFlag != 2 && haltFlag != 2) {
			// For Shooting
			ray.origin = bulletSpawnPoint.position;
			ray.direction = bulletSpawnPoint.transform.TransformDirection (Vector3.forward);
				
			if(status == 1) {
				cpTimer += Time.deltaTime;
				shootTimer += Time.deltaTime;
				
				if(plrCurrentPosition.transform.position != GamePlay.player.transform.position) {
					plrCurrentPosition.transform.position = GamePlay.player.transform.position;						
					iTween.LookTo(transform.gameObject,iTween.Hash("looktarget", plrCurrentPosition.transform.position,"time",0.1f, "easetype", iTween.EaseType.easeOutQuad));
				}		
				
				// Moving only happens while shootFlag is 0. Start sets it to 2, so a fresh bot
				// aims and shoots before it first changes position.
				if(cpTimer > cpDuration && shootFlag == 0) {
					StartCoroutine(ChangePosition());
				}	
				else if(shootTimer > shootDuration) {
					StartCoroutine(ReadyToShoot());
				}
				
				// This can start a new ShootBullet coroutine every frame until shootTimer is reset
				// at the top of that coroutine.
				if(shootFlag == 1 && shootTimer >= shootDelay) {
					StartCoroutine(ShootBullet());
				}
				
				// The muzzle light stays on for a fraction of the fire interval. Example: a delay
				// of 0.5 seconds keeps it on for 0.1 seconds.
				if(cpTimer >= shootDelay*effectsDisplayTime) {
					DisableEffects();
				}
				
			}
				
				
			// Inactive bots have their tweens stopped and their rotation zeroed on every frame.
			if(transform.tag == "flyingBot_0") {
				iTween.Stop(transform.gameObject);
				transform.localEulerAngles = new Vector3(0, 0, 0);	
			}		
		}
		
		else if(GamePlay.runTimeBulletFlag == 2 && haltFlag == 0) {
			iTween.Stop(transform.gameObject);		
			haltFlag = 2;
		}
		else if(GamePlay.runTimeBulletFlag == 0 && haltFlag == 2 && transform.tag == "flyingBot_1") {
			iTween.Resume(transform.gameObject);		
			haltFlag = 0;	
			
			StartCoroutine(ChangePosition());
		}
	}
	
	public void ReduceHealth(float damage) {
		// Damage is truncated toward zero after subtracting, so fractional damage below 1 can
		// leave health unchanged.
		enmHealth = (int)(enmHealth - damage);
		// Only an active bot shows the bar and takes partial damage. Any other tag, or health at
		// or below zero, goes to the destroy branch.
		if(enmHealth > 0 && transform.tag == "flyingBot_1") {
			healthBar.parent.active = true;
			Vector3 barScale = healthBar.localScale;
			barScale.x = healthBar.localScale.x - damagePerShoot;
			healthBar.localScale = barScale;
		
			// The new score is drawn from three below to five above the bot's own base score, so
			// it does not drift from hit to hit.
			score = Random.Range(backUpScore-3, backUpScore+6);
			GamePlay.@delegate.ScoreLabel(score, new Vector3(transform.position.x, transform.position.y+1, transform.position.z));
		}
		else {
			healthBar.parent.active = false;
			transform.gameObject.tag = "flyingBot_0";
			target.transform.tag = "empty";
			
			score = Random.Range(backUpScore-3, backUpScore+6);
			GamePlay.@delegate.ScoreLabel(score, new Vector3(transform.position.x, transform.position.y+1, transform.position.z));
		
			status = 2;		
			StartCoroutine(DestroyEnemy());
		}
	}
	
	public IEnumerator ReadyToShoot() {
		// This huge value keeps Update from starting ReadyToShoot again while this one runs.
		// StopShoot or ResetEnemy sets a real duration again.
		shootDuration = 99999999;
		iTween.Stop(transform.gameObject);
		
		plrCurrentPosition.transform.position = GamePlay.player.transform.position;
		
		iTween.LookTo(transform.gameObject,iTween.Hash("looktarget", plrCurrentPosition.transform.position,"time",1, "easetype", iTween.EaseType.easeOutQuad));
		
		yield return new WaitForSeconds(1);
		
		shootFlag = 1;	
		StartCoroutine(StopShoot());
	}
	
	public IEnumerator StopShoot() {
		yield return new WaitForSeconds(Random.Range(1f,1.5f));
		shootFlag = 0; 	
		cpTimer = 0;			
		shootDuration = actualSDur + Random.Range(0, 5);
		Movement();
	}
	
	public IEnumerator ShootBullet() {
		shootTimer = 0;		
		cpTimer = 0;			
		pointLight.gameObject.SetActive(true);
		
		// Since it is spawned at the muzzle's own pose, the bullet starts out aligned with the
		// barrel.
		Transform bullet = Instantiate(bulletPrefab,new Vector3(bulletSpawnPoint.position.x, bulletSpawnPoint.position.y, bulletSpawnPoint.position.z), Quaternion.Euler(bulletSpawnPoint.rotation.eulerAngles.x, bulletSpawnPoint.rotation.eulerAngles.y, bulletSpawnPoint.rotation.eulerAngles.z)) as Transform;
		
		destination.transform.position = GamePlay.@delegate.botTarget.position;

		bullet.LookAt(destination.gameObject.transform);
		float dist = Vector3.Distance(bulletSpawnPoint.position, destination.transform.position);
		float bulletSpeed = 70;
		// Flight time comes from a fixed speed of 70. Example: 35 units of distance give 0.5
		// seconds.
		float dur = dist/bulletSpeed;
		
		iTween.MoveTo(bullet.gameObject,iTween.Hash("position",new Vector3(destination.transform.position.x,destination.transform.position.y,destination.transform.position.z), "time", dur, "easetype", iTween.EaseType.easeOutQuad));
		
		// The bullet is hidden and its collider turned off just before it arrives. It is not
		// destroyed here.
		yield return new WaitForSeconds(dur - .01f);
		if(bullet != null) {
			bullet.renderer.enabled = false;
			bullet.collider.enabled = false;	
		}
	}
	
	public void ChangeTexture() {
		int index = Random.Range(0, textureArray.Length);
		body.renderer.material.mainTexture = textureArray[index];
	}
	
	public IEnumerator MoveTowardsTarget(Transform trg) {	
		if(playAlertSoundFlag == 1) {
			playAlertSoundFlag = 0;
			GamePlay.@delegate.audioSource.audio.PlayOneShot(alertSound);
		}
		
		status = 2;
		movementFlag = 1;	
			
		target = trg.gameObject;
		distance = Vector3.Distance(transform.position,target.transform.position);
		// Travel speed is 5 units per second. Example: 20 units take 4 seconds.
		duration = distance / 5;
		
		iTween.MoveTo(transform.gameObject, iTween.Hash("position", target.transform.position, "time", duration, "easetype", iTween.EaseType.easeOutQuad));
		iTween.LookTo(transform.gameObject,iTween.Hash("looktarget", target.transform.position, "time", duration/3, "easetype", iTween.EaseType.easeOutQuad));
	
		yield return new WaitForSeconds(duration);
		iTween.Stop(transform.gameObject);
		plrCurrentPosition.transform.position = GamePlay.player.transform.position;
		iTween.LookTo(transform.gameObject,iTween.Hash("looktarget", plrCurrentPosition.transform.position, "time", 0.5f, "easetype", iTween.EaseType.easeOutQuad));
		
		yield return new WaitForSeconds(0.6f);
		
		// The attack state is skipped if the bullet flag is 2 when the move ends, and status then
		// stays 2; a bot killed on the way (status -1) stays dead.
		if(GamePlay.runTimeBulletFlag != 2 && status == 2) {
			status = 1;
			cpTimer = 0;
			
			// Movement of the ENEMY
			movementFlag = 0;
			// The hover sway in Movement centers on this point.
			attackPosition = transform.position;
			Movement();
		}
	}
	
	public IEnumerator ChangePosition () {
		cpTimer = 0;		
		// Status 2 stops Update's timers while the bot relocates.
		status = 2; 
		movementFlag = 0;
		iTween.Stop(transform.gameObject);
		yield return new WaitForSeconds(0.25f);
		if(status == -1) yield break;
		
		for(int i=0;i<EnemyManager.@delegate.flyingBotsCoverPointArray.Length;i++) {
			// The first "empty" point is claimed. The point this bot held is released first. If
			// none is free, the bot stays put with status 2.
			if(EnemyManager.@delegate.flyingBotsCoverPointArray[i].tag == "empty") {
				target.transform.tag = "empty";			
				
				EnemyManager.@delegate.flyingBotsCoverPointArray[i].tag = "full";
				target = EnemyManager.@delegate.flyingBotsCoverPointArray[i].gameObject;
				healthBar.parent.active = false;
			
				StartCoroutine(MoveTowardsTarget(target.transform));
				movementFlag = 1;
				cpDuration = actualCDur + Random.Range(3, 7);
				break;
			}
		}
	}
	
	public void DisableEffects() {
		pointLight.gameObject.SetActive(false);
	}
	
	public IEnumerator DestroyEnemy() {
		GamePlay.@delegate.PlayBlastSound();
		shootDuration = 99999999;
		status = -1;
		
		Transform eff = Instantiate(blastEffect, new Vector3(transform.position.x, transform.position.y, transform.position.z), transform.localRotation) as Transform;
		
		transform.collider.enabled = false;
		transform.renderer.enabled = false;
		
		iTween.ShakePosition(Camera.main.gameObject,iTween.Hash("amount",new Vector3(0.025f,0.02f,0),"time",0.1f));
		
		EnemyManager.@delegate.CountEnemiesKilled(3);
		// The bot is moved far out of view instead of being destroyed, so it can be reused after
		// ResetEnemy.
		transform.position = new Vector3(-500, -500, -500);
		
		// EnemyManager's spawnFlyBots flag stays 0 through the 3 second wait and is set back to 1
		// after ResetEnemy.
		EnemyManager.@delegate.spawnFlyBots = 0;
		target.transform.tag = "empty";
		transform.gameObject.tag = "flyingBot_0";
		
		iTween.Stop(transform.gameObject);
		
		yield return new WaitForSeconds(3);
		
		iTween.Stop(transform.gameObject);
		ResetEnemy();
		EnemyManager.@delegate.spawnFlyBots = 1;
	}
	
	public void ResetEnemy() {
		pointLight.gameObject.SetActive(false);
		
		Vector3 barScale = healthBar.localScale;
		barScale.x = actualWidth;
		healthBar.localScale = barScale;
		movementFlag = 1;
		shootFlag = 2;
		enmHealth = backUpHealth;
		transform.collider.enabled = true;		
		// The renderer stays off here, and status is left at -1. Both need to be set by the code
		// that respawns the bot.
		shootDuration = actualSDur + Random.Range(0, 5);
	}
	
	/// <summary>
	/// Movement and Movement1 call each other through iTween oncomplete, which makes an endless
	/// sway. The loop stops once status is -1, haltFlag is not 0, or shootFlag is 1.
	/// </summary>
	public void Movement() {
		float time1 = 0.8f;
		if(status != -1 && haltFlag == 0) {
			if(shootFlag != 1 && movementFlag == 1) {
				// Rotating only is the idle sway used while travelling or just after spawning
				// (movementFlag 1).
				iTween.RotateTo(transform.gameObject,iTween.Hash("rotation",new Vector3(transform.localEulerAngles.x+Random.Range(-5,12),transform.localEulerAngles.y+Random.Range(-20, 20),transform.localEulerAngles.z+Random.Range(0, 0)),"time",time1,"easetype",iTween.EaseType.linear, "oncomplete","Movement1","oncompletetarget",this.gameObject));
			}
			
			if(shootFlag != 1 && movementFlag != 1) {
				// This jitters the bot around attackPosition: up to ±2 on x and ±0.5 on y and z.
				// The integer overload of Random.Range excludes 2, so x offsets run from -2 to 1.
				iTween.MoveTo(transform.gameObject, iTween.Hash("position",new Vector3(attackPosition.x+Random.Range(-2,2),attackPosition.y+Random.Range(-.5f,.5f),attackPosition.z+Random.Range(-.5f, .5f)),"time",time1,"easetype",iTween.EaseType.linear,"oncomplete","Movement1","oncompletetarget",this.gameObject));
				iTween.RotateTo(transform.gameObject,iTween.Hash("rotation",new Vector3(transform.localEulerAngles.x+Random.Range(-5,12),transform.localEulerAngles.y+Random.Range(-20, 20),transform.localEulerAngles.z+Random.Range(-5, 5)),"time",time1,"easetype",iTween.EaseType.linear,"oncomplete","Movement1","oncompletetarget",this.gameObject));
			}
		}
	}
	
	public void Movement1() {
		float time1 = 0.8f;
		if(status != -1 && haltFlag == 0) {
			if(shootFlag != 1 && movementFlag == 1) {
				iTween.RotateTo(transform.gameObject,iTween.Hash("rotation",new Vector3(transform.localEulerAngles.x+Random.Range(-5,12),transform.localEulerAngles.y+Random.Range(-20, 20),transform.localEulerAngles.z+Random.Range(0, 0)),"time",time1,"easetype",iTween.EaseType.linear,"oncomplete","Movement","oncompletetarget",this.gameObject));
			}
			
			if(shootFlag != 1 && movementFlag != 1) {
				iTween.MoveTo(transform.gameObject, iTween.Hash("position",new Vector3(attackPosition.x+Random.Range(-2,2),attackPosition.y+Random.Range(-.5f,.5f),attackPosition.z+Random.Range(-.5f, .5f)),"time",time1,"easetype",iTween.EaseType.linear,"oncomplete","Movement","oncompletetarget",this.gameObject));
				iTween.RotateTo(transform.gameObject,iTween.Hash("rotation",new Vector3(transform.localEulerAngles.x+Random.Range(-5,12),transform.localEulerAngles.y+Random.Range(-20, 20),transform.localEulerAngles.z+Random.Range(-5, 5)),"time",time1,"easetype",iTween.EaseType.linear,"oncomplete","Movement1","oncompletetarget",this.gameObject));
			}
		}
	}
}
