/*
 * Drives one enemy's behaviour each frame, chosen by its type number: types 1 and 3 move between
 * cover points and fire bullets at the player, type 0 aims a laser, and type 2 throws bombs
 * coordinated through GamePlay's shared flags. Update advances timers and starts coroutines that
 * set enemyStatus and shootFlag, and later frames read those fields to decide what runs next. When
 * the player is deactivated the enemy freezes, and GamePlay.runTimeBulletFlag == 2 holds it in
 * tempHalt, saving the previous status so it can be restored. ReduceHealth applies hits, updates
 * the health bar and score label, and on death frees the cover point, spawns a ragdoll and hands
 * off to DestroyEnemy, which BlastEnemy also uses.
 */
using UnityEngine;
using System.Collections;

/**
 * Enemy
 * All the stuff to manage enemies
 */
[System.Serializable]
public class Enemy : MonoBehaviour {
	[HideInInspector]
	public EnemyStatus enemyStatus;
	/// <summary>
	/// Status to restore when a tempHalt ends; it is captured in Start and again each time tempHalt
	/// is entered.
	/// </summary>
	private EnemyStatus tempEnemyStatus;
	
	/// <summary>
	/// Divisor for the damage of a hit equal to the starting health in ReduceHealth; Start forces
	/// it to at least 1, so that division never uses zero.
	/// </summary>
	public int numOfHeadShots;
	public Transform ragdoll, gun, healthBar, body, bulletSpawnPoint, bulletPrefab, effect, muzzleFlash;
	public float bulletsPerSecond = 1;
	public int enmHealth = 5;
	[HideInInspector]
	public Transform enmTargetPoint;
	[HideInInspector]
	public static int deadEnemyCounter;
	[HideInInspector]
	public int timeBetweenStand;
	private int lookAtSpeed;
	[HideInInspector]
	public float timeBetweenBullets;
	/// <summary>
	/// Copy of timeBetweenBullets taken in Start, which StandForShoot restores.
	/// </summary>
	private float backupTimeBtnBlt;
	[HideInInspector]
	public float shootTimer, enmStandTimer;
	private RaycastHit hit;
	/// <summary>
	/// 1 while the enemy is firing or throwing and 0 once SitIdle clears it; ChangePosition is only
	/// started while it is 0.
	/// </summary>
	[HideInInspector]
	public int shootFlag;
	[HideInInspector]
	 
	public NavMeshAgent agent; 
	
	[HideInInspector]
	public Animator animator;
	[HideInInspector]
	public Vector3 targetEC = Vector3.zero;
	public int enmType;
	[HideInInspector]
	public float enmSpeed;
	/// <summary>
	/// In Start this is bar width per health point, but ReduceHealth reuses it as the fraction of
	/// starting health left.
	/// </summary>
	private float damagePerShoot;
	/// <summary>
	/// Health bar's x scale at full health, captured in Start.
	/// </summary>
	private float actualWidth;
	/// <summary>
	/// Static count decremented on the death of any non-type-0 enemy and on every blast.
	/// </summary>
	public static int availableEnemy;
	public static int topAvailableEnemy;
	[HideInInspector]
	public float cpTimer;
	/// <summary>
	/// Seconds cpTimer must exceed before a move: 6 at first, 1000 while a move is pending, then a
	/// random 20 to 29.
	/// </summary>
	private int cpDelay;
	private int statusFlag = 1;
	
	// Bomb,
	public static Enemy @delegate; 		// We will use this to create self reference
	[HideInInspector]
	public int bombState = Animator.StringToHash ("Base Layer.Bomb Throw");
	private int attack;
	public Transform bomb, actualLaser, bombPrefab, bombSpawnPoint, neckForType2;
	[HideInInspector]
	public int blastableFlag; 
	
	public AudioClip[] sound_dead, sound_grunt;
	public AudioClip sound_alert, sound_DeadSnipper;
	
	private float shootDelay;
	private float timer;
	private float effectsDisplayTime = 0.2f;	// in sec, how long the muzzle flash must be displayed
	public int score;
	/// <summary>
	/// Base score kept apart, because score is overwritten on every hit.
	/// </summary>
	private int actualScore;
	[HideInInspector]
	public float actualHealth;
	
	public virtual void  Awake (){
		// The static reference is overwritten by each enemy's Awake, so it points at the most
		// recently awakened enemy.
		@delegate = this;
		
		agent = (NavMeshAgent)GetComponent(typeof(NavMeshAgent));
		 
		animator = (Animator)GetComponent(typeof(Animator));
	}
	
	public virtual void  Start (){
		actualWidth = healthBar.localScale.x;
		deadEnemyCounter=0;
		// Clamped to at least 1 so the enemy starts alive and damagePerShoot is not a division by
		// zero.
		if (enmHealth <=0) enmHealth = 1;
		actualHealth = enmHealth;  
		actualScore = score;
		damagePerShoot = actualWidth / enmHealth;
		muzzleFlash.active = false;
		cpDelay = 6;  
		shootTimer = 0;
		cpTimer = 0;
		enmStandTimer = 0;
		timeBetweenBullets = 0.15f;
		backupTimeBtnBlt = timeBetweenBullets;
		timeBetweenStand = 2;
		// The health bar's parent stays hidden until the first hit that does not kill.
		healthBar.transform.parent.active = false;
		if (bulletsPerSecond <= 0) bulletsPerSecond = 4;
		// For example, 4 bullets per second gives a shootDelay of 0.25 s between ShootBullet
		// calls.
		shootDelay = 1 / bulletsPerSecond;
		if (numOfHeadShots <= 0) numOfHeadShots = 1;
		tempEnemyStatus = enemyStatus;
	}
	
	 
	public virtual void  Update (){
		// The AI runs only while active; the else-chain below handles arriving at a cover point,
		// freezing and resuming.
		if (enemyStatus == EnemyStatus.actived && GamePlay.playerStatus != PlayerStatus.deActived) {
			cpTimer += Time.deltaTime;			
			enmStandTimer += Time.deltaTime;
			shootTimer += Time.deltaTime;
			
			timer += Time.deltaTime;
			// With shootDelay 0.25 and effectsDisplayTime 0.2, the flash is switched off 0.05 s
			// after each shot.
			if (timer >= shootDelay * effectsDisplayTime)
				DisableEffects ();
			
			if (enmType == 1 || enmType == 3) {  
			 // Moving takes precedence over standing. Both coroutines set noStatus before their
			 // first yield, so this branch stops running until they set actived again and they are
			 // not restarted every frame.
			 if (cpTimer > cpDelay && shootFlag == 0)
			  StartCoroutine(ChangePosition());
			 else if (enmStandTimer >= timeBetweenStand )
			  StartCoroutine(StandForShoot());
			 if (shootFlag == 1) { 
			 	// Turns toward the player by a slerp fraction of deltaTime × 3 each frame rather
			 	// than snapping.
			 	var targetRotation = Quaternion.LookRotation(GamePlay.player.position-transform.position);
				transform.rotation = Quaternion.Slerp(transform.rotation,targetRotation,Time.deltaTime*3);   
			  if (shootTimer>= shootDelay) {
				ShootBullet();
				muzzleFlash.active = true;
				timer = 0;
				shootTimer = 0;
			  }
			 }
			}						// Snipper Control
			else if (enmType == 0) {
				// The sniper snaps to face the player; ActiveLaser sets timeBetweenStand to 20, so
				// the laser is switched on again every 20 s of stand time.
				transform.LookAt(GamePlay.player.transform);
				if (enmStandTimer >= timeBetweenStand)
				 ActiveLaser();
			}								// Bomb Control
			else if (enmType == 2) {
			 if (enmStandTimer >= timeBetweenStand)
			  if ((GamePlay.oneTimeFlag == 3 || GamePlay.oneTimeFlag == 0) && GamePlay.bombThrowFlag == 1)  
			  { 
				StartCoroutine(ThrowBom()); 
	 		  } else if (enmStandTimer >= 0.5f && GamePlay.oneTimeFlag == 1 && GamePlay.bombThrowFlag == 1)
			 	StartCoroutine(ThrowBom());
			 if (cpTimer > cpDelay && shootFlag == 0)
			  StartCoroutine(ChangePosition());
			}
		}
		else if (GetComponent(typeof(NavMeshAgent)) != null && enemyStatus == EnemyStatus.run && (agent.remainingDistance - 0.5f) <= agent.stoppingDistance) { 
			animator.SetBool("Run", false);
			StartCoroutine(ChangeAnimation());
		} else if (GamePlay.playerStatus == PlayerStatus.deActived){
			muzzleFlash.active = false;
			enemyStatus = EnemyStatus.deActived;
			if (GetComponent(typeof(NavMeshAgent)) != null) agent.enabled = false; 
			animator.enabled = false;
		}
		else if (GamePlay.playerStatus == PlayerStatus.actived && enemyStatus == EnemyStatus.deActived && enmHealth > 0)  {
			cpTimer = 0;
			enmStandTimer = 0;
			shootTimer = 0;
			enemyStatus = EnemyStatus.actived;
			if (GetComponent(typeof(NavMeshAgent)) != null) agent.enabled = true; 
			animator.enabled = true;
		}
		
		// The halt overlay works apart from the chain above: flag 2 saves the status and freezes,
		// flag 0 restores it, and other values leave things as they are.
		if (GamePlay.runTimeBulletFlag == 2 && enemyStatus != EnemyStatus.tempHalt)
		{
			tempEnemyStatus = enemyStatus;
			enemyStatus = EnemyStatus.tempHalt;
			if (GetComponent(typeof(NavMeshAgent)) != null) agent.Stop(true);
			animator.enabled = false;
		}
		else if (GamePlay.runTimeBulletFlag == 0 && enemyStatus == EnemyStatus.tempHalt)
		{
			enemyStatus = tempEnemyStatus;
			// The agent resumes where there is one; the animator always does.
			if (GetComponent(typeof(NavMeshAgent)) != null) {
				agent.Resume();
			}
			animator.enabled = true;
		}
	}
	
	public virtual void  DisableEffects (){
		muzzleFlash.active = false;
	}
	
	// Bomb
	public virtual IEnumerator ThrowBom (){
		// shootFlag 1 keeps ChangePosition from starting during the throw; SitIdle clears it, but
		// the oneTimeFlag 1 path never starts SitIdle.
		enmStandTimer = 0; 	shootFlag = 1;
		// The player's position is captured before the waits, so the bomb aims where the player
		// stood at the alert.
		Vector3 plrPos = GamePlay.player.transform.position;
		GamePlay.@delegate.audioSource.audio.PlayOneShot(sound_alert); 
		
		if (GamePlay.oneTimeFlag != 1) {
			GamePlay.@delegate.ShowBomb(); 
			GamePlay.bombThrowFlag = 0;
		
			yield return new WaitForSeconds(1);
		
			animator.SetBool("BombThrow", true);	// On bomb throw animate
			bomb.renderer.enabled = true;
			transform.collider.enabled = true;
			iTween.LookTo(transform.gameObject, iTween.Hash("looktarget", plrPos, "time", 0.2f));
			yield return new WaitForSeconds (0.6f);
			GamePlay.@delegate.ThrowbombFrom(bombSpawnPoint.position, plrPos);
			bomb.renderer.enabled = false;
			// The int Random.Range excludes its upper bound, so this gives 5 to 11 seconds.
			timeBetweenStand = Random.Range(5, 12); 	// Between delays
			StartCoroutine (SitIdle(transform));
		}
		else if (GamePlay.oneTimeFlag == 1) {
			// Moving oneTimeFlag from 1 to 2 lets this path run once. The animator is stopped and
			// the grenade instance is passed with this transform to GamePlay's ShowBomb coroutine.
			GamePlay.oneTimeFlag = 2;
			animator.SetBool("BombThrow", true);
			bomb.renderer.enabled = true;
			iTween.LookTo(transform.gameObject, iTween.Hash("looktarget", GamePlay.player.transform.position, "time", 0.2f));
			GamePlay.bombThrowFlag = 0;
			yield return new WaitForSeconds(0.6f);
			bomb.renderer.enabled = false;
			animator.enabled = false; 
			var grenade = (Transform)Instantiate(bombPrefab, bombSpawnPoint.position, bomb.localRotation);
			StartCoroutine(GamePlay.@delegate.ShowBomb(transform, grenade));
		}
	}
	
	public virtual IEnumerator ChangePosition (){
		enmStandTimer = 0; cpTimer = 0; enemyStatus = EnemyStatus.noStatus;
		
		cpDelay = 1000;			// So that it may not check again 
		yield return new WaitForSeconds(2); 
		
		// Int range with an exclusive upper bound: 20 to 29 seconds.
		cpDelay = Random.Range(20, 30);				// Now it can change position! :) Helps randomizing position change time 
		 
		
		// The first cover point tagged "empty" is claimed and the old one is released. If none is
		// free the enemy stays put and fights on from there.
		for ( var i = 0; i < EnemyManager.@delegate.enmCoverPtArray.Length; i++ ) {
			if (EnemyManager.@delegate.enmCoverPtArray[i].tag == "empty") { 
				EnemyManager.@delegate.enmCoverPtArray[i].tag = "full";
				enmTargetPoint.tag = "empty";
				enmTargetPoint = EnemyManager.@delegate.enmCoverPtArray[i];
				animator.SetBool("Run", true);
				healthBar.parent.active = false;
				// The enemy may be deActived during the 2 s wait; it still takes the cover point,
				// but it does not run.
				if (enemyStatus != EnemyStatus.deActived) {
					enemyStatus = EnemyStatus.run;
					agent.SetDestination(EnemyManager.@delegate.enmCoverPtArray[i].position);
					gun.renderer.enabled = false;  
				}
				enmStandTimer = 0;
				break;
			}
		}
		if (enemyStatus == EnemyStatus.noStatus) enemyStatus = EnemyStatus.actived;
	}	 
	
	public virtual IEnumerator  StandForShoot (){
		enemyStatus = EnemyStatus.noStatus;
		int chanceOfRotation;
		// The bullet spawn point is pitched 1 or 2 degrees when GamePlay reports fired, otherwise
		// 4, 5 or 6 degrees.
		if (GamePlay.@delegate.fired) {
			chanceOfRotation = Random.Range(1, 3);
			Vector3 spawnAngles = bulletSpawnPoint.localEulerAngles;
			spawnAngles.x = chanceOfRotation;
			bulletSpawnPoint.localEulerAngles = spawnAngles;
		} else {
			chanceOfRotation = Random.Range(4, 7);
			Vector3 spawnAngles = bulletSpawnPoint.localEulerAngles;
			spawnAngles.x = chanceOfRotation;
			bulletSpawnPoint.localEulerAngles = spawnAngles;
		}
		enmStandTimer = 0;
		timeBetweenBullets = backupTimeBtnBlt;
		timeBetweenStand = Random.Range(6, 12);
		
		// A coin flip picks the direction of a small random yaw turn before standing up.
		var randomRotation = Random.Range(0, 2) != 0 ? Random.Range (0, 15) : Random.Range (0, -15);
		var newYrotaion = transform.localEulerAngles.y + randomRotation;
		Vector3 bodyAngles = transform.localEulerAngles;
		bodyAngles.y = newYrotaion;
		transform.localEulerAngles = bodyAngles;
		transform.collider.enabled = true;
		animator.SetBool("StandAndFire", true);
		yield return new WaitForSeconds(0.5f);
		
		if (shootFlag == 0) shootFlag = 1;					// Use only this for both. shootFlag = 2; will disable shooting
		enemyStatus = EnemyStatus.actived;					// Use only this for both 
		// SitIdle ends this stand after 1.5 to 2.5 s.
		StartCoroutine (SitIdle(transform));
		StartCoroutine (ActiveMuzzleFlash());
		
	}
	
	public virtual IEnumerator ActiveMuzzleFlash (){
		yield return new WaitForSeconds (0.15f);
		// The flash only shows if the enemy is still active and firing 0.15 s later.
		if (enemyStatus == EnemyStatus.actived && shootFlag == 1) muzzleFlash.active = true;
	}
	
	public virtual IEnumerator SitIdle (Transform enemy){
		yield return new WaitForSeconds(Random.Range(1.5f, 2.5f)); 
		shootFlag = 0;
		yield return new WaitForSeconds(.2f);		
		
		// Types 1 and 3 leave the firing pose; any other type leaves the bomb-throw pose.
		if (enmType == 1 || enmType == 3)
			animator.SetBool("StandAndFire", false);				
		else
			animator.SetBool("BombThrow", false);	
		
		// The collider is switched on when standing or throwing and off here, so hits register
		// only while the enemy is exposed.
		enemy.collider.enabled = false;
		muzzleFlash.active = false;
		healthBar.parent.active = false;
	}
	
	 
	public virtual void  ShootBullet (){
		shootTimer = 0;
		var BulletClone = (Transform)Instantiate(bulletPrefab,
			new Vector3 (bulletSpawnPoint.position.x, bulletSpawnPoint.position.y, bulletSpawnPoint.position.z),
			Quaternion.Euler (bulletSpawnPoint.rotation.eulerAngles.x, bulletSpawnPoint.rotation.eulerAngles.y, bulletSpawnPoint.rotation.eulerAngles.z));  
		var forward = BulletClone.transform.TransformDirection(Vector3.forward); 
		// Pushes the new bullet with a force of 2500 along its own forward axis.
		BulletClone.rigidbody.AddForce(forward*2500); 
	}
	
	 
	/// <summary>
	/// The hit effect spawns on every call, even after death; health and score change only while
	/// the enemy is not deActived.
	/// </summary>
	public virtual IEnumerator  ReduceHealth ( float damage,   RaycastHit hit, Ray ray, int hitPart  ){	 	
		
		Instantiate(effect, hit.point, Quaternion.identity);		
		
		if (enemyStatus != EnemyStatus.deActived) {			 
			
			// Change Direction after shoot back
			timeBetweenStand = Random.Range(4, 8);
			
			// Calculate one shot and head shot... because head shot is 1 hit kill.
			 
			if (damage == actualHealth) {
				
				// Score grows with how hurt the enemy already was: up to 10 extra at half health
				// or below, double to triple when partly hurt, four to five times on a first hit,
				// always from the enemy's own base score.
				score = enmHealth <= actualHealth / 2 ? Random.Range(actualScore, actualScore + 10) 
					: (enmHealth != actualHealth ? Random.Range(actualScore * 2, actualScore * 3) : Random.Range(actualScore * 4, actualScore * 5)); // For point
				
				// Example: starting health 5, damage 5 and numOfHeadShots 2 give (int)(5 − 2.5) =
				// 2, so the enemy survives with 2.
				enmHealth = (int)(enmHealth - damage / numOfHeadShots);		// After first min shot + head shots
				 
			} else {
				
				// Int range with an exclusive upper bound: actualScore − 3 to actualScore + 5.
				score = Random.Range(actualScore - 3, actualScore + 6);		
				 
				// The cast truncates, so 5 − 1.5 = 3.5 leaves health at 3.
				enmHealth = (int)(enmHealth - damage);	// 1 shot at a time
				 
			}
				
			if (enmHealth > 0) {
				
				// For multiple types of injury sound
				GamePlay.@delegate.audioSource.audio.PlayOneShot(sound_grunt[Random.Range(0, sound_grunt.Length)]);
				
				muzzleFlash.active = false;
				animator.SetBool("hit", true);
				healthBar.parent.active = true;
				// Example: 2 of 5 health left gives 0.4, so the bar is drawn at 0.4 × actualWidth.
				damagePerShoot = enmHealth / actualHealth;
				Vector3 barScale = healthBar.localScale;
				barScale.x = actualWidth * damagePerShoot;
				healthBar.localScale = barScale;
				
				yield return new WaitForSeconds(.1f);
				
				animator.SetBool("hit", false);
				
				GamePlay.@delegate.ScoreLabel(score, new Vector3 (transform.position.x, transform.position.y + 2, transform.position.z));
				
			} else {
				
				if (enmType == 0) 	
					GamePlay.@delegate.audioSource.audio.PlayOneShot(sound_DeadSnipper);
				else 
					GamePlay.@delegate.audioSource.audio.PlayOneShot(sound_dead[Random.Range(0, sound_dead.Length)]);
				
				// Hit enemy dead behavior code
				var eff = Instantiate(effect, hit.point, Quaternion.identity);			
				var pos = hit.point ;		// HIT POINT!
				body.renderer.enabled = false;
				// The body is hidden and a ragdoll takes its place, pushed along the hit ray at
				// the part that was hit.
				var doll = (Transform)Instantiate(ragdoll, transform.position, transform.localRotation);
				  	
					(doll.GetComponent(typeof(Ragdoll)) as Ragdoll).AddForceAtPoint(ray, hitPart, enmType);
				
				 
				// Snipers hold no cover point; other types release theirs and lower
				// availableEnemy.
				if (enmType != 0) {
					enmTargetPoint.tag = "empty";					
					availableEnemy --;
				}	
				 
				EnemyManager.@delegate.CountEnemiesKilled(1);
				// Once deActived, later hits only spawn effects, and Update's resume branch skips
				// it because its health is not above 0.
				enemyStatus = EnemyStatus.deActived;
				
				GamePlay.@delegate.ScoreLabel(score, new Vector3 (transform.position.x, transform.position.y + 2, transform.position.z));
				
				StartCoroutine(DestroyEnemy());
			} 
		} 
	}
 	
	/// <summary>
	/// Kills the enemy without a health check and releases its cover point whatever its type; the
	/// score is doubled plus 10 to 19.
	/// </summary>
	public virtual void BlastEnemy (){
		var doll = Instantiate(ragdoll, transform.position, transform.localRotation);
		enmTargetPoint.tag = "empty";
		availableEnemy --;
		EnemyManager.@delegate.CountEnemiesKilled(1);
		GamePlay.@delegate.ScoreLabel(score * 2 + Random.Range(10, 20), new Vector3 (transform.position.x, transform.position.y +2, transform.position.z));
		
		StartCoroutine(DestroyEnemy());
	}
	
	public virtual IEnumerator DestroyEnemy (){
		// Moves the enemy out of the play area at once; Destroy follows 0.25 s later while the
		// camera shakes.
		transform.position = new Vector3(-500, -500, -500);
		iTween.ShakePosition(Camera.main.gameObject, iTween.Hash("amount", new Vector3(0.025f, 0.02f, 0), "time", 0.1f));
		yield return new WaitForSeconds(0.25f);
		Destroy(transform.gameObject);
	}
	
	 
	public virtual void  ActiveLaser (){
		// Shows the laser and sets the wait to 20 s before Update calls this again.
		actualLaser.active = true;  
		enmStandTimer = 0;
		timeBetweenStand = 20;
	}
	 
	/// <summary>
	/// After arriving at a cover point, the collider goes off, the gun hidden by ChangePosition
	/// reappears except for bomb enemies, and the enemy is active again after 0.2 s.
	/// </summary>
	public virtual IEnumerator ChangeAnimation () {
		transform.collider.enabled = false; 
		if (enmType != 2)
		gun.renderer.enabled = true; 
		yield return new WaitForSeconds(.2f);
		enemyStatus = EnemyStatus.actived;
	}
	
	public virtual void  Main (){}
}
