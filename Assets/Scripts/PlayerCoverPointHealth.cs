/*
 * Tracks the health of a destructible cover. Each hit spawns smoke and an impact effect. Reaching
 * zero shakes the camera and hides the cover, disabling its collider, until RepairShield restores
 * it. The static delegate holds the last instance to wake.
 */
using System;
using UnityEngine;

[System.Serializable]
public class PlayerCoverPointHealth : MonoBehaviour
{
	public float health;

	private int pCPTag;

	public Transform effect;

	public Transform smokeEffect;

	[System.NonSerialized]
	public static PlayerCoverPointHealth @delegate;

	private int waveFlag;

	public PlayerCoverPointHealth()
	{
		health = 5;
		waveFlag = 1;
	}

	public virtual void Awake()
	{
		@delegate = this;
		pCPTag = 1;
	}

	/// <summary>
	/// Update is called once per frame
	/// </summary>
	public virtual void Update()
	{
	}

	public virtual void DamageCover(int reduceAmount)
	{
		// Once broken, pCPTag is 0 and later hits do nothing until RepairShield.
		if (pCPTag == 1)
		{
			// With 2 damage per hit, starting health 5 goes 3, 1, -1, so the cover breaks on the
			// third hit.
			health -= reduceAmount;
			
			//Bullet hole
			Instantiate(smokeEffect, transform.position, smokeEffect.localRotation);
			
			if (health <= 0)
			{
				
			
            iTween.ShakePosition(Camera.main.gameObject, iTween.Hash("amount", new Vector3(0.2f, 0.1f, 0.2f),  "time", 0.3f));
            
            //Wall break
				Transform effectBreak = (Transform)Instantiate(effect, transform.position, effect.localRotation);
				
				pCPTag = 0;
				transform.renderer.enabled = false;
				transform.collider.enabled = false;
			}
			else
			{
				Instantiate(effect, transform.position, effect.localRotation);
			}


		}
	}

	public virtual void RepairShield()
	{
		// Repair sets health to 8, above the starting 5, and re-enables rendering and collision so
		// hits register again.
		health = 8;
		pCPTag = 1;
		transform.renderer.enabled = true;
		transform.collider.enabled = true;
	}
}
