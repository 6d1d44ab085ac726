/*
 * Awake reads both switches from PlayerPrefs, treating a missing key as on, and mutes the music to
 * match. Each switch flips its flag and saves it, so the next level's SoundManager starts the same
 * way. PlaySound does nothing while sounds are off.
 */
using System;
using UnityEngine;

[Serializable]
public class SoundManager : MonoBehaviour
{
	public AudioSource music;//background music
	private bool musicEnabled;
	private bool soundsEnabled;

	public void Awake()
	{
		musicEnabled = PlayerPrefs.GetInt("Slicer_MusicEnabled", 1) == 1;//settings kept between levels and runs
		soundsEnabled = PlayerPrefs.GetInt("Slicer_SoundsEnabled", 1) == 1;
		music.mute = !musicEnabled;
	}

	public void PlaySound(AudioClip clip)
	{
		if (soundsEnabled)
		{
			AudioSource.PlayClipAtPoint(clip, transform.position);
		}
	}

	public bool GetMusicEnabled()
	{
		return musicEnabled;
	}

	public bool GetSoundsEnabled()
	{
		return soundsEnabled;
	}

	public void MusicSwitch()
	{
		musicEnabled = !musicEnabled;
		PlayerPrefs.SetInt("Slicer_MusicEnabled", musicEnabled ? 1 : 0);
		music.mute = !musicEnabled;
	}

	public void SoundsSwitch()
	{
		soundsEnabled = !soundsEnabled;
		PlayerPrefs.SetInt("Slicer_SoundsEnabled", soundsEnabled ? 1 : 0);
	}
}
