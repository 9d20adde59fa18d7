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
		// Starts at 5; RepairShield sets 8.
		this.health = 5;
		this.waveFlag = 1;
	}

	public virtual void Awake()
	{
		@delegate = this;
		this.pCPTag = 1;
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
		if (this.pCPTag == 1)
		{
			this.health -= reduceAmount;
			
			//Bullet hole
			Transform tT = (Transform)UnityEngine.Object.Instantiate(this.smokeEffect, transform.position, this.smokeEffect.localRotation);
			
			// Health can go negative, so any hit reaching zero or below breaks the cover; with 5
			// health and damage 2, the third hit breaks it.
			if (this.health <= 0)
			{
				
			
            iTween.ShakePosition(Camera.main.gameObject, iTween.Hash("amount", new Vector3(0.2f, 0.1f, 0.2f),  "time", 0.3f));
            
            //Wall break
				Transform effectBreak = (Transform)UnityEngine.Object.Instantiate(this.effect, transform.position, this.effect.localRotation);
				
				this.pCPTag = 0;
				// Hidden and made non-colliding rather than destroyed, so the object stays for
				// RepairShield.
				base.transform.renderer.enabled = false;
				base.transform.collider.enabled = false;
			}
			else
			{
				Transform effect = (Transform)UnityEngine.Object.Instantiate(this.effect, transform.position, this.effect.localRotation);
			}


		}
	}

	public virtual void RepairShield()
	{
		this.health = 8;
		this.pCPTag = 1;
		base.transform.renderer.enabled = true;
		base.transform.collider.enabled = true;
	}
}
