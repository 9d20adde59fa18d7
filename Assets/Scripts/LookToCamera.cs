using System;
using UnityEngine;

[System.Serializable]
public class LookToCamera : MonoBehaviour
{

	public LookToCamera()
	{
	}

	/// <summary>
	/// Use this for initialization
	/// </summary>
	public virtual void Start()
	{
	}

	/// <summary>
	/// Update is called once per frame
	/// </summary>
	public virtual void Update()
	{
		// Needs a camera tagged MainCamera, or Camera.main is null.
		transform.LookAt(Camera.main.transform);
	}
}
