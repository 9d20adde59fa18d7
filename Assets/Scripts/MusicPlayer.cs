using System;
using UnityEngine;

[System.Serializable]
public class MusicPlayer : MonoBehaviour
{

	public AudioClip bgMusic;

	public AudioClip sound_Shoot;

	public AudioClip sound_metal1;

	public AudioClip sound_metal2;

	public AudioClip sound_wall;

	public AudioClip sound_headShot;

	public AudioClip[] sound_Blast;

	public AudioSource audioSource;

	[System.NonSerialized]
	public static MusicPlayer @delegate;

	[System.NonSerialized]
	public static bool isCreated;

	public MusicPlayer()
	{
	}

	/// <summary>
	/// Unity function to awake the Main method
	/// </summary>
	public virtual void Awake()
	{
		// Only the first instance survives scene loads; later copies from reloaded scenes destroy
		// themselves.
		if (MusicPlayer.isCreated)
		{
			Destroy(gameObject);
		}
		else
		{
			// The kept instance is the delegate and creates its own full-volume AudioSource at
			// runtime.
			@delegate = this;
			this.audioSource = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
			this.audioSource.volume = 1;
			this.audioSource.rolloffMode = AudioRolloffMode.Linear;
			DontDestroyOnLoad(gameObject);
			MusicPlayer.isCreated = true;
		}
	}

	/// <summary>
	/// Plays the sound when the sound function is requested by other scripts. For suppose if sound is 1, then audio source plays sound_Shoot.
	/// </summary>
	/// <param name="number">Number.</param>
	public virtual void PlaySound(int number)
	{
		// Only 1 is handled; any other number plays nothing.
		switch (number)
		{
			case 1:
			{
				audio.PlayOneShot(this.sound_Shoot);
				break;
			}
		}
	}

	/// <summary>
	/// Will get fired at every frame.
	/// Intensionally left empty.
	/// </summary>
	public virtual void Update()
	{
	
	}
}
