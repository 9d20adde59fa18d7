/*
 * A destructible item that loses health through ReduceHealth. When health reaches zero it spawns
 * the effect, hides blastableItem and turns off its collider, plays a sound and shakes the camera.
 * Its trigger marks Enemy and Bots objects that enter while the item is still visible, and clears
 * the mark when they leave. Once the blast has happened, any marked object still inside is
 * blasted, its mark is cleared, and this object is destroyed one second later.
 */
using System;
using UnityEngine;

[Serializable]
public class Blast : MonoBehaviour
{
	public Transform blastableItem;
	
	public Transform effect;
	
	private int health;
	
	private int blastFlag;
	
	public Blast ()
	{
		// Five hits of 2 go 5, 3, 1, -1, so the blast fires on the third call.
		health = 5;
	}
	
	public void Start ()
	{
	}
	
	public void Update ()
	{
		transform.position = transform.position;
	}
	
	public void ReduceHealth (RaycastHit hit, int amount)
	{
		health -= amount;
		
		if (health<=0) {
			
			blastFlag = 1;
			
			Instantiate(effect, transform.position, effect.localRotation);
			
			blastableItem.renderer.enabled = false;
			blastableItem.collider.enabled = false;
			
			GamePlay.@delegate.PlayBlastSound();
			iTween.ShakePosition(Camera.main.gameObject,iTween.Hash("amount", new Vector3(0.3f,0.3f,0.5f), "time", 0.5f));
		}
	
	}
	
	public void OnTriggerEnter (Collider collideObj)
	{
		if (collideObj.GetComponent(typeof(Enemy)) != null && blastableItem.renderer.enabled)
		{
			((Enemy)collideObj.GetComponent(typeof(Enemy))).blastableFlag = 1;
		}
		// Bots sits on the collider's parent, so the parent is checked for null before the lookup.
		if (collideObj.transform.parent != null && collideObj.transform.parent.GetComponent(typeof(Bots)) != null && blastableItem.renderer.enabled)
		{
			((Bots)collideObj.transform.parent.GetComponent(typeof(Bots))).blastableFlag=1;
		}

	}
	
	public void OnTriggerStay (Collider collideObj)
	{
	
		// Nothing happens before ReduceHealth has set the flag, so marked objects wait inside the
		// trigger until the blast.
		if (blastFlag == 1)
		{
			if (collideObj.GetComponent(typeof(Enemy)) != null && ((Enemy)collideObj.GetComponent(typeof(Enemy))).blastableFlag == 1)
			{
			   ((Enemy)collideObj.GetComponent(typeof(Enemy))).BlastEnemy();
			   ((Enemy)collideObj.GetComponent(typeof(Enemy))).blastableFlag = 0;
			   // This shake is stronger than the one in ReduceHealth.
			   iTween.ShakePosition(Camera.main.gameObject,iTween.Hash("amount", new Vector3(0.5f,0.5f,0.5f), "time", 0.5f));
			}
			if (collideObj.transform.parent != null && collideObj.transform.parent.GetComponent(typeof(Bots)) != null && ((Bots)collideObj.transform.parent.GetComponent(typeof(Bots))).blastableFlag == 1)
			{
				((Bots)collideObj.transform.parent.GetComponent(typeof(Bots))).BlastBot();
				((Bots)collideObj.transform.parent.GetComponent(typeof(Bots))).blastableFlag = 0;
			}
			
			// This can run on several stay callbacks within the one-second delay, each scheduling
			// the same destroy.
			DestroySelf();
		}
		

	}
	
	/// <summary>
	/// Clearing the mark on exit limits the blast to objects still inside the trigger.
	/// </summary>
	public void OnTriggerExit (Collider exitObj)
	{
		if (exitObj.GetComponent(typeof(Enemy)) != null)
		{
			((Enemy)exitObj.GetComponent(typeof(Enemy))).blastableFlag = 0;
		}
		if (exitObj.transform.parent != null && exitObj.transform.parent.GetComponent(typeof(Bots)) != null)
		{
			((Bots)exitObj.transform.parent.GetComponent(typeof(Bots))).blastableFlag = 0;
		}
	}
	
	public void DestroySelf ()
	{
		Destroy(transform.gameObject, 1);
	}

	public void Main ()
	{
	}
}
