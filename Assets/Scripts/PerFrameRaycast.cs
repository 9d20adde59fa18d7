using System;
using UnityEngine;

[System.Serializable]
public class PerFrameRaycast : MonoBehaviour
{
	// Store the latest hit info during Update in this member variable
	private RaycastHit hitInfo;

	// Store the transform in a member variable for faster look-up
	private Transform tr;

	public PerFrameRaycast()
	{
	}

	public virtual void Awake()
	{
        this.tr = transform;
	}

	public virtual void Update()
	{
		// On a miss the stored hit is empty, so callers check its collider before use.
		this.hitInfo = new RaycastHit();
		Physics.Raycast(this.tr.position, this.tr.forward, out this.hitInfo);
	}

	// Clients can simply return the currently stored hit value
	public virtual RaycastHit GetHitInfo()
	{
		// RaycastHit is a struct, so callers get a copy of this frame's result.
		return this.hitInfo;
	}
}
