/*
 * Pause button that deactivates its own object on start. It glows and responds only while the
 * player is active, and a completed click reports a pause press to GamePlay's shared instance.
 */
using System;
using UnityEngine;

[System.Serializable]
public class PauseGame : MonoBehaviour
{
	public Texture2D texture_pauseNormal;

	public Texture2D texture_pauseGlow;

	public AudioClip sfx_btn;

	public PauseGame()
	{
	}

	/// <summary>
	/// Use this for initialization
	/// </summary>
	public virtual void Start()
	{
	    transform.gameObject.active = false;
	}

	public virtual void OnMouseDown()
	{
		if (GamePlay.playerStatus == PlayerStatus.actived)
		{
			guiTexture.texture = this.texture_pauseGlow;
		}
	}

	public virtual void OnMouseExit()
	{
		guiTexture.texture = this.texture_pauseNormal;
	}

	public virtual void OnMouseUpAsButton()
	{
		if (GamePlay.playerStatus == PlayerStatus.actived)
		{
			guiTexture.texture = this.texture_pauseNormal;
			GamePlay.@delegate.ButtonPressed(Button.btnPaused);
		}
	}
}
