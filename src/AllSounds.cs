/*
 * Looks up a sound name, using a SoundNames value's integer as the testSound index.
 */
using UnityEngine;
using System.Collections.Generic;

public class AllSounds : MonoBehaviour {
	public bool showSettings;
	[HideInInspector]
	public List<string> testSound;
	public string GetSoundName(SoundNames soundName)
	{		
		return testSound[(int)soundName];
	}
}
