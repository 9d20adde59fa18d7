/*
 * Runs one enemy that chases the player over a navigation mesh, takes hits through a shrinking
 * health bar and dies either when its health runs out or when it is blasted. Start spawns a
 * full-screen alert texture, picks a body texture and sizes each hit's bar step. Update steers
 * toward the player, explodes the bot when the player wins, stops it when the player is
 * deactivated, and pauses or resumes it as GamePlay.runTimeBulletFlag moves between 2 and 0. The
 * static botImageFlag is shared by all bots: Update shows the alert of the first bot that finds it
 * at 0, until a dying bot resets it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Bots : MonoBehaviour
{
	public Texture2D[] textureArray;

	public Transform effectPrefab;

	public Transform healthBar;

	public Transform body;

	public Transform animationObject;

	public AudioClip sound_alert;

	public int type;

	public int health;

	public Transform guiTexture_alertPrefab;

	[NonSerialized]
	[HideInInspector]
	public static int firstTimeFlag;

	[HideInInspector]
	public int blinkFlag = 1;

	[HideInInspector]
	public int destroyFlag;

	[NonSerialized]
	[HideInInspector]
	public static int botImageFlag;

	[HideInInspector]
	public Transform botAlertImage;

	public AudioClip alertSound;

	public int score;

	[HideInInspector]
	public int blastableFlag;

	[HideInInspector]
	public NavMeshAgent agent;

	private float actualWidth;

	private float damagePerShoot;

	private int haltFlag;

	private RaycastHit hit;

	static Bots()
	{
	}

	public virtual void Awake()
	{
		haltFlag = 0;
	}

	public virtual void Start()
	{
		botAlertImage = (Transform)Instantiate(guiTexture_alertPrefab, new Vector3(0, 0, guiTexture_alertPrefab.position.z), Quaternion.identity);
		// Integer math gives back Screen.width exactly, e.g. 480*800/480 = 800, so the inset spans
		// the whole screen; the height below works the same way.
		int insetWidth = 480 * Screen.width / 480;
		Rect widthInset = botAlertImage.guiTexture.pixelInset;
		widthInset.width = insetWidth;
		botAlertImage.guiTexture.pixelInset = widthInset;
		int insetHeight = 320 * Screen.height / 320;
		Rect heightInset = botAlertImage.guiTexture.pixelInset;
		heightInset.height = insetHeight;
		botAlertImage.guiTexture.pixelInset = heightInset;
		botAlertImage.guiTexture.enabled = false;
		GamePlay.@delegate.audioSource.audio.PlayOneShot(alertSound);
		agent = (NavMeshAgent)GetComponent(typeof(NavMeshAgent));
		healthBar.parent.active = false;
		actualWidth = healthBar.localScale.x;
		// This is the bar length removed per hit: width 1 and health 5 give 0.2. ReduceHealth
		// takes one such step per call, whatever the damage.
		damagePerShoot = actualWidth / health;
		int textureIndex = UnityEngine.Random.Range(0, textureArray.Length);
		// The first bot spawned while botFirstTimeFlag is 1 gets texture 0 and sets the flag to 2;
		// later bots get a random texture.
		if (EnemyManager.botFirstTimeFlag != 1)
		{
			body.renderer.material.mainTexture = textureArray[textureIndex];
			return;
		}
		EnemyManager.botFirstTimeFlag = 2;
		body.renderer.material.mainTexture = textureArray[0];
	}

	public virtual void Update()
	{
		if (botImageFlag == 0 && botAlertImage != null)
		{
			botAlertImage.guiTexture.enabled = true;
			botImageFlag = 1;
		}
		// haltFlag stays at 2 while this bot is paused and returns to 0 when it runs again, so each
		// change is applied once.
		if (GamePlay.runTimeBulletFlag != 2 && haltFlag != 2)
		{
			if (GamePlay.playerStatus != PlayerStatus.deActived && GamePlay.playerStatus != PlayerStatus.win && destroyFlag == 0)
			{
				agent.SetDestination(GamePlay.player.transform.position);
				return;
			}
			// Hiding the body makes this branch run only once per bot.
			if (GamePlay.playerStatus == PlayerStatus.win && body.active)
			{
				Transform eff = (Transform)Instantiate(effectPrefab, new Vector3(transform.position.x, transform.position.y + 1, transform.position.z), effectPrefab.localRotation);
				body.active = false;
				if (transform.gameObject != null)
				{
					Destroy(transform.gameObject, 0.2f);
				}
			}
			else if (GamePlay.playerStatus == PlayerStatus.deActived && agent.enabled)
			{
				agent.enabled = false;
				animationObject.animation.enabled = false;
				Destroy(botAlertImage.gameObject);
			}
		}
		else if (GamePlay.runTimeBulletFlag == 2 && haltFlag == 0)
		{
			if (agent.enabled)
			{
				agent.Stop(true);
			}
			animationObject.animation.enabled = false;
			haltFlag = 2;
		}
		else if (GamePlay.runTimeBulletFlag == 0 && haltFlag == 2)
		{
			if (agent.enabled)
			{
				agent.Resume();
			}
			animationObject.animation.enabled = true;
			haltFlag = 0;
		}
	}

	public virtual void PlayAlertSound()
	{
		GamePlay.@delegate.audioSource.audio.PlayOneShot(sound_alert);
	}

	public virtual IEnumerator ReduceHealth(float damage)
	{
		healthBar.parent.active = true;
		float barWidth = healthBar.localScale.x - damagePerShoot;
		Vector3 barScale = healthBar.localScale;
		barScale.x = barWidth;
		healthBar.localScale = barScale;
		health = (int)(health - damage);
		// Rerolls the score from its current value on each hit, so it drifts: 40 becomes a number
		// from 20 to 59, which is then the base for the next hit.
		score = UnityEngine.Random.Range(score / 2, score + 20);
		GamePlay.@delegate.ScoreLabel(score, new Vector3(transform.position.x, transform.position.y + 1, transform.position.z));
		if (health <= 0)
		{
			iTween.ShakePosition(Camera.main.gameObject, iTween.Hash(new object[4]
			{
				"amount",
				new Vector3(0.25f, 0.2f, 0.2f),
				"time",
				0.2f
			}));
			healthBar.parent.active = false;
			Destroy(botAlertImage.gameObject);
			body.active = false;
			transform.collider.enabled = false;
			Instantiate(effectPrefab, new Vector3(transform.position.x, transform.position.y + 1, transform.position.z), effectPrefab.localRotation);
			EnemyManager.@delegate.CountEnemiesKilled(2);
			GamePlay.@delegate.PlayBlastSound();
			yield return new WaitForSeconds(0.15f);
			if (transform.gameObject != null)
			{
				// Setting the flag back to 0 lets the next bot's Update show its alert texture.
				botImageFlag = 0;
			}
			Destroy(transform.gameObject);
		}
	}

	public virtual void BlastBot()
	{
		GamePlay.@delegate.ScoreLabel(score + UnityEngine.Random.Range(10, 20), new Vector3(transform.position.x, transform.position.y + 2, transform.position.z));
		EnemyManager.@delegate.CountEnemiesKilled(2);
		// Setting destroyFlag stops Update from steering toward the player in the short time
		// before removal.
		destroyFlag = 1;
		if (transform.gameObject != null)
		{
			botImageFlag = 0;
		}
		Destroy(botAlertImage.gameObject);
		Destroy(transform.gameObject, 0.1f);
	}

	public virtual IEnumerator StartBlinking()
	{
		int i = 0;
		while (blinkFlag != 0)
		{
			// Starts hidden (i = 0) and flips every 0.25 s until blinkFlag is set to 0.
			botAlertImage.guiTexture.enabled = i % 2 != 0;
			i++;
			yield return new WaitForSeconds(0.25f);
		}
	}

	public virtual void Main()
	{
	}
}
