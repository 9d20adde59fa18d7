/*
 * Shows the glow texture while this GUI button is held and the normal one otherwise. A completed
 * click plays a button sound through this object's AudioSource.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Help : MonoBehaviour
{
	public Texture2D texture_helpNormal;

	public Texture2D texture_helpGlow;

	public AudioClip sfx_btn;

	public Help()
	{
	}

	/// <summary>
	/// Use this for initialization
	/// </summary>
	public virtual void Start()
	{
	}

	public virtual void OnMouseDown()
	{
		guiTexture.texture = this.texture_helpGlow;
	}

	/// <summary>
	/// Leaving the button while it is held restores the normal image, so a cancelled press does not
	/// stay lit.
	/// </summary>
	public virtual void OnMouseExit()
	{
		guiTexture.texture = this.texture_helpNormal;
	}
	
	public virtual void OnMouseUpAsButton()
	{
		guiTexture.texture = this.texture_helpNormal;
		gameObject.audio.PlayOneShot(sfx_btn);
	}
}
