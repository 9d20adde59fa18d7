/*
 * Tracks damage to a destructible cover object. Each hit lowers health and spawns effects, and at
 * zero the object is hidden and loses its collider until RepairShield brings it back. Awake stores
 * the most recently woken instance in the static @delegate field.
 */
using System;
using UnityEngine;

[Serializable]
public partial class EnemyCoverPointHealth : MonoBehaviour {
	[HideInInspector]
	public int waveFlag = 1;
	public int health = 5;
	[HideInInspector]
	public int eCPTag;
	public Transform hitEffect;
	public Transform smokeEffect;
	
	[NonSerialized]
	public static EnemyCoverPointHealth  @delegate;
	
	public virtual void  Awake (){
		eCPTag = 1;
		@delegate = this;
	}
	
	public virtual void  Update (){
	}
	
	public virtual void  ReduceCPHealth ( RaycastHit hit ,   int amount  ){
		health -= amount;
		Instantiate( smokeEffect,transform.position,smokeEffect.localRotation);
		// A hit that overshoots still lands here: 3 damage on 2 health leaves -1.
		if(health <= 0)
		{		
			iTween.ShakePosition (Camera.main.gameObject,iTween.Hash ("amount",new Vector3(0.08f,0.05f,0f),"time",0.05f));
			Instantiate( hitEffect,hit.point,hitEffect.localRotation);
			transform.renderer.enabled=false;
			transform.collider.enabled=false;
		}else{
			Instantiate( hitEffect,hit.point,hitEffect.localRotation);
		}
	}
	
	/// <summary>
	/// Resets health to 5, not to the value set in the inspector, and turns the renderer and
	/// collider back on.
	/// </summary>
	public virtual void  RepairShield (){
		health = 5;
		transform.renderer.enabled=true;
		transform.collider.enabled=true;
	}
	
	public virtual void Main(){}
}
