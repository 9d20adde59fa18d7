using System;
using UnityEngine;

[System.Serializable]
public class PlayerRagdoll : MonoBehaviour
{

	public Transform target;

	public Transform[] gunsArray;

	public PlayerRagdoll()
	{
	}

	/// <summary>
	/// Use this for initialization
	/// </summary>
	public virtual void Start()
	{
		// Pushes the target backward with a random force from 50 to 99.
		target.rigidbody.AddForce(transform.TransformDirection(Vector3.back) * UnityEngine.Random.Range(50, 100));
		for (int k = 0; k < gunsArray.Length; k++)
		{
			gunsArray[k].renderer.enabled = false;
		}
		// selectedGun is 1-based and must lie between 1 and gunsArray.Length, or the index is out
		// of range.
		gunsArray[PlayerPrefs.GetInt("selectedGun") - 1].renderer.enabled = true;
	}

	/// <summary>
	/// Update is called once per frame
	/// </summary>
	public virtual void Update()
	{
	
	}
}
