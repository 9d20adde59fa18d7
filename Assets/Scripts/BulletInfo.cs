/*
 * Holds inspector-set ammo, price and weapon stat values plus a text label reference, with no
 * behaviour of its own.
 */
using System;
using UnityEngine;

[Serializable]
public class BulletInfo : MonoBehaviour
{
	public UnityEngine.UI.Text label_bulletInfo;
	
	/// <summary>
	/// Static, so one shared cap for all instances; it is not saved with the component.
	/// </summary>
	[NonSerialized]
	public static int maximumBullets = 999;
	
	public int availableBullet = 100;
	
	public int buyBullets = 30;
	
	public int clipPrize = 15;
	
	//stats
	public float damagePerShot;
	
	public int clipSize;
	
	public float reloadDur;
	
	public float fireRate;
	
	public void  Awake ()
	{
		 
	}
	
	public void  Update ()
	{
	}
	
	public void Main ()
	{
	}
}
