using System;
using UnityEngine;

[System.Serializable]
public class PlayerHarming : MonoBehaviour
{
	public int damageCpAmount;

	public float damagePlrPercent;

	public Transform coverEffect;

	public RaycastHit hit;

	public AudioClip sound_bullet;

	public PlayerHarming()
	{
	}

	/// <summary>
	/// Use this for initialization
	/// </summary>
	public virtual void Start()
	{
		// Each bullet plays its sound once on spawn through GamePlay's audio source.
		GamePlay.@delegate.audioSource.audio.PlayOneShot(sound_bullet);

		if (transform.gameObject != null)
		{
			// Removed after 4 seconds at most, even if it hits nothing.
			Destroy(transform.gameObject, 4);
		}
	}

	/// <summary>
	/// Update is called once per frame
	/// </summary>
	public virtual void Update()
	{
		//bullet destroying
		
		if (!(transform.position.z >= GamePlay.player.transform.position.z - 10))
		{
			// Bullets more than 10 units behind the player's z are removed at once.
			if (transform.gameObject != null)
			{
				Destroy(transform.gameObject);
			}
		}
	}

	public virtual void OnTriggerEnter(Collider collideObj)
	{
		// Tag 1 marks a live bullet; each branch sets it to 0 so one bullet applies its effect
		// once.
		if (collideObj.transform.GetComponent(typeof(PlayerCoverPointHealth)) != null && transform.tag == "1")
		{
			transform.tag = "0";
			((PlayerCoverPointHealth)collideObj.transform.GetComponent(typeof(PlayerCoverPointHealth))).DamageCover(damageCpAmount);
			Destroy(transform.gameObject, 0.2f);
		}
		else if (collideObj.tag == "protector" && transform.tag == "1")
		{
			transform.tag = "0";
			// Against a protector the bullet spawns the effect and hides at once, doing no damage.
			Transform effect = (Transform)Instantiate(coverEffect, transform.position, coverEffect.localRotation);
			transform.renderer.enabled = false;
			Destroy(transform.gameObject, 0.25f);
		}
		//if you shoot but don't touch the wall and then enter to the shield near close by you momentarily
		else if (collideObj.tag == "shooterPlr" && transform.tag == "1")
		{
			transform.tag = "0";
			// Reaching the shooter applies damagePlrPercent; the bullet is not destroyed here and
			// relies on the timeouts.
			GamePlay.@delegate.ReduceHealth(damagePlrPercent);
		}
	}
}
