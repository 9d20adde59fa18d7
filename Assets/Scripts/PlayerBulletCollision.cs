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
		if (Physics.Raycast(base.transform.position, base.transform.TransformDirection(Vector3.forward), out this.hit1, base.transform.renderer.bounds.size.z) && base.transform.tag == "1")
		{
			// Retagging to 0 ensures a single report per bullet.
			base.transform.tag = "0";
			// The ray sent along starts from the screen centre, not from the bullet.
			this.ray = Camera.main.ScreenPointToRay(new Vector3((float)(Screen.width * 0.5f), (float)(Screen.height * 0.5f), (float)0));
			GamePlay.@delegate.SendCollisionDetails(this.hit1, this.ray);
		}
		Debug.DrawRay(base.transform.position, base.transform.TransformDirection(Vector3.forward) * base.transform.renderer.bounds.size.z, Color.black);
	}
}
