using System;
using UnityEngine;

/// <summary>
/// music playing script.
/// contains all music related functions and properties.
/// </summary>
[System.Serializable]
public class MusicPlayingScript : MonoBehaviour
{
	
	[System.NonSerialized]
	public static AudioSource backgroungMusic;
	
	[System.NonSerialized]
	public static string currentMusicFlag;
	
	[System.NonSerialized]
	public static string targetMusicFlag;
	
	[System.NonSerialized]
	public static int isMusicOn;
	
	[System.NonSerialized]
	public static bool isCreated;
	
	public AudioClip bgMusic;
	
	public AudioClip buttonSound;
	
	public AudioClip cashSpentSound;
	
	[System.NonSerialized]
	public static MusicPlayingScript @delegate;
	
	public MusicPlayingScript()
	{
	}
	
	/// <summary>
	/// Unity function to awake the Main method
	/// </summary>
	public virtual void Awake()
	{
		// Every Awake resets the target to menu, including that of a copy about to be destroyed.
		MusicPlayingScript.targetMusicFlag = "menu";
		// Marked to survive loads before the duplicate check; a later copy is destroyed at the end
		// of the frame, and isCreated stays true. Only the first copy becomes the delegate.
		DontDestroyOnLoad(transform.gameObject);
		if (MusicPlayingScript.isCreated)
		{
			Destroy(transform.gameObject);
			return;
		}
		@delegate = this;
		MusicPlayingScript.isCreated = true;
	}
	
	/// <summary>
	/// Use this for initialization
	/// </summary>
	public virtual void Start()
	{
		// A duplicate on its way out leaves the first copy's music source in place.
		if (@delegate != this) return;
		// Music counts as on from the start; Update acts only while isMusicOn is 1.
		MusicPlayingScript.isMusicOn = 1;
		MusicPlayingScript.backgroungMusic = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		MusicPlayingScript.backgroungMusic.loop = true;
		MusicPlayingScript.backgroungMusic.playOnAwake = true;
		MusicPlayingScript.backgroungMusic.clip = this.bgMusic;
		MusicPlayingScript.backgroungMusic.volume = 1;
		MusicPlayingScript.backgroungMusic.pitch = 1;
		MusicPlayingScript.backgroungMusic.rolloffMode = AudioRolloffMode.Linear;
	}
	
	/// <summary>
	/// Update is called once per frame
	/// </summary>
	public virtual void Update()
	{
		// Acts once per change of targetMusicFlag, since the current flag is updated so the same
		// target is not re-applied each frame.
		if (MusicPlayingScript.isMusicOn == 1 && MusicPlayingScript.currentMusicFlag != MusicPlayingScript.targetMusicFlag)
		{
			// menu starts the looping track, game and airShip stop it, and any other value changes
			// nothing but is still recorded.
			if (MusicPlayingScript.targetMusicFlag == "menu")
			{
				MusicPlayingScript.backgroungMusic.Play();
			}
			if (MusicPlayingScript.targetMusicFlag == "game")
			{
				MusicPlayingScript.backgroungMusic.Stop();
			}
			if (MusicPlayingScript.targetMusicFlag == "airShip")
			{
				MusicPlayingScript.backgroungMusic.Stop();
			}
			MusicPlayingScript.currentMusicFlag = MusicPlayingScript.targetMusicFlag;
		}
	}
	
	/// <summary>
	/// Plays the button sound.
	/// </summary>
	public virtual void playButtonSound()
	{
		// Uses the static music source, which exists only after Start has run.
		MusicPlayingScript.backgroungMusic.PlayOneShot(this.buttonSound);
	}
	
	/// <summary>
	/// Plays the cash sound.
	/// </summary>
	public virtual void playCashSound()
	{
		MusicPlayingScript.backgroungMusic.PlayOneShot(this.cashSpentSound);
	}
}
