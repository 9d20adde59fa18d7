/*
 * Spawns a level's enemies on timers and counts kills until the level is done. Awake and Start
 * reset the shared static counters and park the flying bots off-screen as a hidden pool. Update
 * then advances several timers and calls the spawn method for ground enemies, top enemies, bots or
 * flying bots whenever that timer and its capacity check allow. Cover points are claimed by
 * switching their tag from "empty" to "full". Other scripts report deaths through
 * CountEnemiesKilled on the static @delegate instance, and these counts decide when Update marks
 * the level finished.
 */
using System;
using UnityEngine;

[Serializable]
public partial class EnemyManager : MonoBehaviour {
	public Transform[] enmSpnPointArray;
	public Transform[] enemyPrefabArray;
	public Transform[] botsPrefabArray;
	public Transform[] flyingBotsArray;
	public Transform[] flyingBotsCoverPointArray;
	public Transform[] flyingBotsSpawnPointArray;
	public Transform[] enmCoverPtArray;
	public Transform[] topEnmCoverPtArray;
	public Transform snipperEnemy;
	public GUIText txt_Info;
	
	public int level;
	int selectedMaterial;	
	public int totalEnm = 0;
	
	float enmSpawnTime;
	float spawnTime;
	
	float currentTime;
	float botsCurrentTime;
	float topEnmTime;
	float topEnmSpawnTime;
	float botsSpawnTime;
	
	int countBomber;
	
	int countSpawnEnemies;
	
	[NonSerialized]
	public static EnemyManager @delegate;
	[NonSerialized]
	public static int botFirstTimeFlag;
	[NonSerialized]
	public static int flybotFirstTimeFlag;
	[NonSerialized]
	public static int countSpawnedBots;
	[NonSerialized]
	public static int enemiesKilled;
	/// <summary>
	/// Held as a boxed int; Update spawns only while it equals the int 1, so level 1 starts with
	/// spawning off and the first type-2 enemy on level 5 turns it off.
	/// </summary>
	[NonSerialized]
	public static object spawnEnemyFlag;
	
	static  EnemyManager(){
	}
	
	int freeCoverPoints;
	
	[NonSerialized]
	public static int totalBotsKilled;
	
	public virtual void  Awake (){
		
		@delegate = this;
		// The int overload of Random.Range excludes its maximum, so the first flying bot waits 15
		// to 29 whole seconds.
		fBotSpnTime = UnityEngine.Random.Range(15,30);
		countBomber = 0;
		
		
		currentTime = 0;		
		enemiesKilled=0;
		countSpawnedBots = 0;
		countSpawnEnemies = 0;
		countSpawnedFlyBot=0;
		totalBotsKilled=0;
		spawnEnemyFlag =1;
		spawnFlyBots=1;
		// Scales the font against a 480-pixel-wide base in integer math: at 960 pixels wide the
		// size is 18 * 960 / 480 = 36.
		txt_Info.fontSize = 18 * Screen.width/480;
		botsSpawnTime= UnityEngine.Random.Range(10,18);
		
		if(level==1)spawnEnemyFlag=0;
		// Levels 8 and 10 clear the flags that trigger GamePlay's ShowBotInformation the first
		// time a bot or flying bot spawns.
		if(level==8)botFirstTimeFlag = 0;
		if(level==10)flybotFirstTimeFlag = 0;
	}
	
	public virtual void  Start (){
		
		enmSpawnTime = 0.1f;
		topEnmSpawnTime = UnityEngine.Random.Range(4,7);
		countSpawnEnemies = 0;
		
		// Keeps one cover point spare: with 6 ground cover points, ground spawns stop once 5
		// enemies are counted as available. The flying bot check uses the same margin.
		freeCoverPoints = 1;
		spawnTime = 0;
		Enemy.availableEnemy = 0;
		Enemy.topAvailableEnemy=0;
		FlyingBots.countAvailableFlyBots = 0;
		// Positions the label on a 480 by 320 base grid, scaled to the real screen size.
		txt_Info.pixelOffset = new Vector2(230*Screen.width/480, 145*Screen.height/320);
		txt_Info.text = "Enemies Killed : " +enemiesKilled+"/"+ totalEnm ;
		Monitor.  enemiesLabel ="Enemies Killed : " +enemiesKilled+"/"+ totalEnm ;
		txt_Info.enabled = false;
		if(level==5)GamePlay.oneTimeFlag=0;
		
		// Replaces each flying bot prefab in the array with a hidden instance parked at
		// (-500,-500,-500). The instance is tagged flyingBot_0, the tag RespawnFlyingBotsEnemies
		// looks for when picking an idle bot.
		if(flyingBotsArray.Length != 0 && maximumFlyingBots !=0)
		{		
			for(int iFlyBots = 0;iFlyBots < flyingBotsArray.Length;iFlyBots++)
			{
				flyingBotsArray[iFlyBots] = Instantiate( flyingBotsArray[iFlyBots] ,new Vector3(-500,-500,-500)  ,flyingBotsArray[iFlyBots].localRotation) as Transform;
				flyingBotsArray[iFlyBots].renderer.enabled=false;
				flyingBotsArray[iFlyBots].tag ="flyingBot_0";
			}
		}		
	}
	
	public virtual void  Update (){
		
		// Timers advance only while the player is not deactivated, fewer than totalEnm enemies
		// have spawned and spawning is on. Otherwise the player status becomes finishedEnm once
		// the kills reach totalEnm, the status is actived and every spawned flying bot has been
		// reported killed.
		if(GamePlay.playerStatus!= PlayerStatus.deActived && countSpawnEnemies < totalEnm && object.Equals(spawnEnemyFlag, 1)){
			
			currentTime += UnityEngine.Time.deltaTime;	
			topEnmTime+=UnityEngine.Time.deltaTime;
			botsCurrentTime+=UnityEngine.Time.deltaTime;		
			fBotTimer+=UnityEngine.Time.deltaTime;
			
			if(enemyPrefabArray.Length != 0)
			{
				if(currentTime >= enmSpawnTime && Enemy.availableEnemy < enmCoverPtArray.Length - freeCoverPoints && enemyPrefabArray.Length !=0) 
					RespawnGroundEnemies();
				
				// This check sits inside the enemyPrefabArray block, so top enemies also need at
				// least one ground prefab.
				if(Enemy.topAvailableEnemy < topEnmCoverPtArray.Length && snipperEnemy!= null && topEnmTime >= topEnmSpawnTime) 
					RespawnTopEnemies();				
			}
			
			if(botsPrefabArray.Length!=0 && botsCurrentTime > botsSpawnTime && countSpawnedBots < maximumBot)
				RespawnBotsEnemies();
			
			if(flyingBotsArray.Length != 0 && fBotTimer > fBotSpnTime  && FlyingBots.countAvailableFlyBots < flyingBotsCoverPointArray.Length - freeCoverPoints && countSpawnedFlyBot < maximumFlyingBots && spawnFlyBots==1)
			{
				 RespawnFlyingBotsEnemies();
				 print("StillC");
			}
				
		}else if(enemiesKilled >= totalEnm && GamePlay.playerStatus == PlayerStatus.actived  && countFlyingBotsKilled == countSpawnedFlyBot) GamePlay.playerStatus = PlayerStatus.finishedEnm;
	}
	
	float fBotTimer;
	float fBotSpnTime;
	public int maximumFlyingBots;
	public int maximumBomer,maximumBot;
	int countSpawnedFlyBot;
	int countFlyingBotsKilled;
	[HideInInspector]
	public int spawnFlyBots;
	
	/// <summary>
	/// Picks one random prefab index and one random spawn point. It then draws random cover points
	/// until it finds one tagged "empty", and sends the new enemy running to that point with its
	/// gun hidden.
	/// </summary>
	public virtual void  RespawnGroundEnemies (){
		currentTime = 0;
		int coverPtPosition;
		int enmPtPosition;
		int spawnFlag;
		int randNumber;
		int tempEnmPick;
		
		randNumber = UnityEngine.Random.Range(0,enemyPrefabArray.Length);
		tempEnmPick = randNumber + 1;
		
		
		// On level 5, until GamePlay.oneTimeFlag is set, the second prefab (index 1) is always
		// chosen.
		if(GamePlay.oneTimeFlag == 0 && enemyPrefabArray.Length>1 && level==5 )
		{
			tempEnmPick = 2;
			randNumber = tempEnmPick -1;
			
		}
		
		int spawnPointIndex=UnityEngine.Random.Range(0,enmSpnPointArray.Length);
		for(;;)
		{
			spawnFlag = 0;
			
			coverPtPosition =UnityEngine.Random.Range(0,enmCoverPtArray.Length);
			if(enmCoverPtArray[coverPtPosition].tag == "empty")
			{
				Transform enemy = null;
				
				// Picks of index 1 are counted against maximumBomer; once that limit is reached
				// they fall back to index 0. With maximumBomer 2, the third such pick spawns the
				// first prefab.
				if(tempEnmPick == 2){
					
					if(countBomber < maximumBomer)
						countBomber++;
					else
						randNumber --;
					
					enemy = Instantiate( enemyPrefabArray[randNumber] , enmSpnPointArray[spawnPointIndex].position,enemyPrefabArray[randNumber].localRotation) as Transform;
					
				}		
				else
					enemy = Instantiate( enemyPrefabArray[randNumber] , enmSpnPointArray[spawnPointIndex].position,enemyPrefabArray[randNumber].localRotation) as Transform;							
				
				
				enmCoverPtArray[coverPtPosition].tag = "full";
				Enemy.availableEnemy++;
				
				((Enemy)enemy.GetComponent(typeof(Enemy))).enemyStatus= EnemyStatus.run;
				((Enemy)enemy.GetComponent(typeof(Enemy))).gun.renderer.enabled=false;
				((Enemy)enemy.GetComponent(typeof(Enemy))).animator.SetBool("Run",true);
				((Enemy)enemy.GetComponent(typeof(Enemy))).enmTargetPoint = enmCoverPtArray[coverPtPosition];
				((Enemy)enemy.GetComponent(typeof(Enemy))).agent.SetDestination(((Enemy)enemy.GetComponent(typeof(Enemy))).enmTargetPoint.position);
				currentTime = 0;
				// The float overload of Random.Range includes both ends, so the next ground enemy
				// comes 0.5 to 4 seconds later.
				enmSpawnTime = UnityEngine.Random.Range(0.5f,4f);
				countSpawnEnemies++;
				// The first type-2 enemy on level 5 stops all further spawning. It also loses its
				// neck collider and every CapsuleCollider on its own object.
				if(GamePlay.oneTimeFlag == 0 && ((Enemy)enemy.GetComponent(typeof(Enemy))).enmType==2 && level == 5)
				{
					GamePlay.oneTimeFlag = 1;
					spawnEnemyFlag = 0;
					
					((Enemy)enemy.GetComponent(typeof(Enemy))).neckForType2.collider.enabled= false;
					 
					Component[] child = null;
					 
					child = enemy.GetComponents(typeof(CapsuleCollider));
					foreach (CapsuleCollider coll in child){
					coll.enabled= false;
					}
					
				}
				spawnFlag = 1;
			}
			if(spawnFlag != 0) break;
			
		}
	}
	
	/// <summary>
	/// Top enemies are created directly on a free top cover point and start active rather than
	/// running. The next one follows 5 to 9 whole seconds later.
	/// </summary>
	public virtual void  RespawnTopEnemies (){
		
		topEnmTime = 0;
		int coverPtPosition;
		int spawnFlag;
		
		for(;;)
		{
			spawnFlag = 0;
			coverPtPosition =UnityEngine.Random.Range(0,topEnmCoverPtArray.Length);
			if(topEnmCoverPtArray[coverPtPosition].tag == "empty")
			{
				topEnmCoverPtArray[coverPtPosition].tag = "full";
				Enemy.topAvailableEnemy++;
				
				Transform enemy = Instantiate( snipperEnemy, topEnmCoverPtArray[coverPtPosition].position,snipperEnemy.localRotation) as Transform;
				
				((Enemy)enemy.GetComponent(typeof(Enemy))).enmTargetPoint = topEnmCoverPtArray[coverPtPosition];
				((Enemy)enemy.GetComponent(typeof(Enemy))).enemyStatus= EnemyStatus.actived;
				
				topEnmSpawnTime = UnityEngine.Random.Range(5,10);
				
				countSpawnEnemies++;
				spawnFlag = 1;		
			}
			if(spawnFlag != 0) break;
			
		}
	}
	
	/// <summary>
	/// Bots claim no cover point; each uses a random spawn point and prefab. The next bot follows
	/// 20 to 44 seconds later, and only maximumBot of them are spawned in all.
	/// </summary>
	public virtual void  RespawnBotsEnemies (){
		
		if(level == 8 && botFirstTimeFlag == 0)
		{
			botFirstTimeFlag = 1;
			Bots.botImageFlag = 0;
			StartCoroutine(GamePlay.@delegate.ShowBotInformation(1));		
		}		
		
		int spPoint = UnityEngine.Random.Range(0,enmSpnPointArray.Length);
		int botType = UnityEngine.Random.Range(0,botsPrefabArray.Length);
		
		countSpawnedBots++;
		botsCurrentTime = 0;
		botsSpawnTime = UnityEngine.Random.Range(20,45);
		
		Transform bots = Instantiate( botsPrefabArray[botType],enmSpnPointArray[spPoint].position,botsPrefabArray[botType].localRotation) as Transform;		
	}	
	
	/// <summary>
	/// Type 1 counts toward totalEnm and refreshes both labels, type 2 only counts bots, and type 3
	/// frees a flying bot slot. Any other value is ignored.
	/// </summary>
	public virtual void  CountEnemiesKilled ( int type  ){
		switch(type){
			case 1:
					enemiesKilled++;
					txt_Info.text = "Enemies Killed : " +enemiesKilled+"/"+ totalEnm ;
					Monitor.  enemiesLabel ="Enemies Killed : " +enemiesKilled+"/"+ totalEnm ;
					break;
			case 2:	totalBotsKilled++;
					break;
			case 3:
					countFlyingBotsKilled++;
					FlyingBots.countAvailableFlyBots--;
					break;
		}		
	}
	
	public virtual void  RespawnFlyingBotsEnemies (){
		
		if(level == 10 && flybotFirstTimeFlag == 0)
		{
			flybotFirstTimeFlag = 1;
			StartCoroutine(GamePlay.@delegate.ShowBotInformation(2));		
		}
		
		// This also restarts the ground-enemy timer, so a flying bot spawn delays the next ground
		// enemy.
		currentTime = 0;
		int coverPtPosition;
		int spawnFlag;
		
		int spawnPointIndex=UnityEngine.Random.Range(0,flyingBotsSpawnPointArray.Length);
		// This retries until it finds an empty cover point. With no idle pooled bot for it, nothing
		// spawns and the next try waits for the next spawn time.
		for(;;)
		{
			spawnFlag = 0;
			
			coverPtPosition =UnityEngine.Random.Range(0,flyingBotsCoverPointArray.Length);
			if(flyingBotsCoverPointArray[coverPtPosition].tag == "empty")
			{
				for(int iflyBots = 0;iflyBots < flyingBotsArray.Length;iflyBots++)
				{
					// Takes the first idle bot in array order, marks it busy with flyingBot_1,
					// shows it at the spawn point and starts it moving to the claimed cover point.
					if(flyingBotsArray[iflyBots].tag=="flyingBot_0")
					{
						flyingBotsCoverPointArray[coverPtPosition].tag = "full";
						flyingBotsArray[iflyBots].tag = "flyingBot_1";
						flyingBotsArray[iflyBots].renderer.enabled=true;
						flyingBotsArray[iflyBots].position = flyingBotsSpawnPointArray[spawnPointIndex].position;
						// Flags the FlyingBots.fbTempArray entry selected by this cover point's
						// randomPos.
						FlyingBots.  fbTempArray[((FlyingBotCoverPoint)flyingBotsCoverPointArray[coverPtPosition].GetComponent( typeof(FlyingBotCoverPoint) )).randomPos].  removeBotsOnCP =true;
						
						((FlyingBots)flyingBotsArray[iflyBots].GetComponent( typeof(FlyingBots) )).status =0;

						StartCoroutine(((FlyingBots)flyingBotsArray[iflyBots].GetComponent( typeof(FlyingBots) )).MoveTowardsTarget(flyingBotsCoverPointArray[coverPtPosition].transform));
						((FlyingBots)flyingBotsArray[iflyBots].GetComponent( typeof(FlyingBots) )).ChangeTexture();
						
						fBotTimer=0;
						// Restarts the flying bot countdown at 15 to 29 whole seconds.
						fBotSpnTime =  UnityEngine.Random.Range(15,30);
						spawnFlag = 1;
						
						countSpawnedFlyBot++;
						FlyingBots.countAvailableFlyBots++;
						break;
					}
				}
				fBotTimer=0;
				break;
			}
			if(spawnFlag != 0) break;
		}
	}
	
	public virtual void Main(){}	
}
