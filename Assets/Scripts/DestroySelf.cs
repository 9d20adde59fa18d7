/*
 * Removes its game object 0.3 seconds after Start runs; the other methods do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class DestroySelf : MonoBehaviour
{
	public virtual void Start()
	{
		if (transform != null)
		{
			Destroy(transform.gameObject, 0.3f);
		}
	}

	public static void DestroyHole()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
