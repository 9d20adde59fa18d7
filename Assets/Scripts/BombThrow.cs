/*
 * Flies a thrown object along a ballistic arc to a point, then plays a blast sound, shakes the
 * main camera, spawns a blast effect there and destroys the object and the landing marker.
 * SimulateBomb, a coroutine, moves the marker created in Awake to the landing point and steps the
 * flight each frame. While GamePlay.runTimeBulletFlag is 2 the flight stops. Update records the
 * halt and, when the flag returns to 0, ResumeHaltBomb starts a fresh arc from where the grenade
 * stopped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class BombThrow : MonoBehaviour
{
	public Transform blastEffect;

	private GameObject target;

	public float firingAngle;

	public float gravity;

	public Transform bombPref;

	private Transform grenade;

	private int haltBomb;

	public BombThrow()
	{
		firingAngle = 45f;
		gravity = 9.8f;
	}

	public virtual void Awake()
	{
		target = new GameObject("target");
	}

	public virtual void Update()
	{
		// Only a grenade that has been thrown and not yet exploded is halted and resumed.
		if (GamePlay.runTimeBulletFlag == 2 && haltBomb == 0 && grenade != null && target != null)
		{
			haltBomb = 1;
		}
		if (GamePlay.runTimeBulletFlag == 0 && haltBomb == 1)
		{
			haltBomb = 0;
			ResumeHaltBomb();
		}
	}

	public virtual IEnumerator SimulateBomb(Transform bomb, Vector3 plrPos)
	{
		grenade = bomb;
		target.transform.position = plrPos;
		float target_Distance = Vector3.Distance(grenade.position, target.transform.position);
		// The range is R = v²·sin(2θ)/g, so this value is v², not the speed. For example, 10 units
		// at 45° with gravity 9.8 gives 98, so Vx = Vy ≈ 7.0 and the flight lasts about 1.43 s.
		float bomb_Velocity = target_Distance / (Mathf.Sin(2 * firingAngle * ((float)Math.PI / 180f)) / gravity);
		float Vx = Mathf.Sqrt(bomb_Velocity) * Mathf.Cos(firingAngle * ((float)Math.PI / 180f));
		float Vy = Mathf.Sqrt(bomb_Velocity) * Mathf.Sin(firingAngle * ((float)Math.PI / 180f));
		float flightDuration = target_Distance / Vx;
		grenade.rotation = Quaternion.LookRotation(target.transform.position - grenade.position);
		float elapse_time = 0;
		// The flight stops while runTimeBulletFlag is 2. Update then restarts it through
		// ResumeHaltBomb each time the flag returns to 0.
		while (!(elapse_time >= flightDuration) && GamePlay.runTimeBulletFlag != 2)
		{
			// Moves in local space; the rotation set above points local forward at the marker.
			grenade.Translate(0, (Vy - gravity * elapse_time) * Time.deltaTime, Vx * Time.deltaTime);
			elapse_time += Time.deltaTime;
			yield return null;
		}
		if (!(elapse_time < flightDuration))
		{
			GamePlay.@delegate.PlayBlastSound();
			iTween.ShakePosition(Camera.main.gameObject, iTween.Hash(new object[4]
			{
				"amount",
				new Vector3(0.5f, 0.5f, 0.5f),
				"time",
				0.5f
			}));
			Transform eff = (Transform)Instantiate(blastEffect, new Vector3(target.transform.position.x, target.transform.position.y + 0.5f, target.transform.position.z), blastEffect.localRotation);
			Destroy(target.gameObject);
			Destroy(grenade.gameObject, 0.2f);
		}
	}

	public virtual void ResumeHaltBomb()
	{
		StartCoroutine(SimulateBomb(grenade, target.transform.position));
	}

	public virtual void Main()
	{
	}
}
