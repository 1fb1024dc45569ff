/*
 * Plays music and sound effects using the shared Options settings. Each play checks the matching
 * enable flag and applies the stored volume at that moment, so an option change affects only later
 * plays. Music is paused when the application pauses and resumed on return if it had been playing.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour 
{
	private Options options;
	public AudioSource music;
	/// <summary>
	/// Set when an app pause stopped playing music, so the resume path knows to restart it.
	/// </summary>
	private bool shouldResumeMusic;


	void Start () 
	{
		options = Options.GetInstance ();

		if (music != null) 
		{
			PlayMusic (music);
		}
	}


	public void PlaySFX(AudioSource audioSource)
	{
		if (options.enable_sfx) 
		{
			audioSource.volume = options.sfx_level;
			audioSource.Play ();
		}
	}


	public void PlayMusic (AudioSource audioSource, bool loop = true)
	{
		if (options.enable_music) 
		{
			audioSource.volume = options.music_level;
			audioSource.loop = loop;
			audioSource.Play ();
		}
	}

	public void PlayMusic ()
	{
		PlayMusic (music);
	}


	public void MusicEnabled (bool value)
	{
		if (value) 
		{
			if (!music.isPlaying) 
			{
				PlayMusic (music);
			}
		}
		else
		{
			if (music.isPlaying) 
			{
				music.Stop ();
				shouldResumeMusic = false;
			}
		}
	}


	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus) 
		{
			if (music.isPlaying) 
			{
				music.Pause ();
				shouldResumeMusic = true;
			}
		}
		else 
		{
			if (shouldResumeMusic && music.isActiveAndEnabled) 
			{
				music.Play ();
			}
		}
	}
}
