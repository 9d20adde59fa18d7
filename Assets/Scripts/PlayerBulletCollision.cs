using System;
using UnityEngine;

[System.Serializable]
public class PlayerBulletCollision : MonoBehaviour
{

	public RaycastHit hit1;

	public Ray ray;

	public PlayerBulletCollision()
	{
	}

	/// <summary>
	/// Unity function to awake the Main method
	/// </summary>
	public virtual void Awake()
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
		// The ray reaches only as far as the object's own render depth, and tag 1 marks a bullet
		// that has not yet hit.
		if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hit1, transform.renderer.bounds.size.z) && transform.tag == "1")
		{
			// Retagging to 0 ensures a single report per bullet.
			transform.tag = "0";
			// The ray sent along starts from the screen centre, not from the bullet.
			ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0));
			GamePlay.@delegate.SendCollisionDetails(hit1, ray);
		}
		Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * transform.renderer.bounds.size.z, Color.black);
	}
}
