/*
 * Flickers a muzzle flash each frame with a random y stretch of 1 to 1.5, a z stretch of 1 to 2
 * and a roll of 0 to 30 degrees. It freezes while the player is deactivated or temporarily halted.
 */
using System;
using UnityEngine;

[System.Serializable]
public class MuzzleFlashAnimate : MonoBehaviour
{

	public MuzzleFlashAnimate()
	{
	}

	/// <summary>
	/// Update is called once per frame
	/// </summary>
	public virtual void Update()
	{
		if (GamePlay.playerStatus != PlayerStatus.deActived && GamePlay.playerStatus != PlayerStatus.tempHalt)
		{
			transform.localScale = new Vector3(1, UnityEngine.Random.Range(1, 1.5f), UnityEngine.Random.Range(1, 2f));
			transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, UnityEngine.Random.Range(0, 30f));
		}
	}
}
