/*
 * Drives the menu's play button. On wake it caps the frame rate at 60, launches an interstitial ad
 * and asks for menu music. A completed click slides two door overlays shut over 0.5 seconds. The
 * bottom door tween's completion callback calls NextLevel on this object, so the scene loads only
 * after the doors close.
 */
using System;
using UnityEngine;

[System.Serializable]
public class MainMenu : MonoBehaviour
{


	public Texture2D texture_playNormal;

	public Texture2D texture_playGlow;

	public GUITexture loadScreen;
	
	public GUITexture gui_topDoor;

	public GUITexture gui_buttomDoor;

	public AudioClip sfx_btn;

	public MainMenu()
	{
	}

	/// <summary>
	/// Unity function to awake the Main method
	/// </summary>
	public virtual void Awake()
	{
		Application.targetFrameRate = 60;
		JCBridge.LaunchAdInterstitial();
		// MusicPlayingScript's Update compares this flag with the current one and starts the
		// background loop when they differ.
		MusicPlayingScript.targetMusicFlag = "menu";
	}

	public virtual void OnMouseDown()
	{
		guiTexture.texture = this.texture_playGlow;
	}

	public virtual void OnMouseExit()
	{
		guiTexture.texture = this.texture_playNormal;
	}

	public virtual void OnMouseUpAsButton()
	{
		
		
		guiTexture.texture = this.texture_playNormal;
		
		// Each door is reset to its start height, the bottom one at -1 and the top one at 1,
		// before it is shown. Every click therefore replays the full close to y 0.
		this.gui_buttomDoor.transform.position = new Vector3(this.gui_buttomDoor.transform.position.x, -1, this.gui_buttomDoor.transform.position.z);
		this.gui_topDoor.transform.position = new Vector3(this.gui_topDoor.transform.position.x, 1, this.gui_topDoor.transform.position.z);
		gui_buttomDoor.enabled = true;
		gui_topDoor.enabled = true;
		
		iTween.MoveTo(gui_topDoor.gameObject, iTween.Hash("position", new Vector3(0, 0, gui_topDoor.transform.position.z), "easetype", iTween.EaseType.linear, "time", 0.5f));
		
		iTween.MoveTo(gui_buttomDoor.gameObject, iTween.Hash("position", new Vector3(0, 0, gui_buttomDoor.transform.position.z), "easetype", iTween.EaseType.linear, "time", 0.5f, "oncomplete", "NextLevel", "oncompletetarget", this.gameObject));
		
	}

	public virtual void NextLevel()
	{
		// The scene is loaded by name, so it must be in the build settings.
		Application.LoadLevel("level_1");	
	}

}
