/*
 * Pairs a sound name with an AudioSource, which may stay null.
 */
using UnityEngine;

public class SpecialSounds 
{
	public SoundNames name;
	public AudioSource audioSource;
	
	public SpecialSounds (SoundNames _name, AudioSource _audioSource = null)
	{
		name = _name;
		audioSource = _audioSource;
	}
}
