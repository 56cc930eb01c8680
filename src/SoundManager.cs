/*
 * Plays music, effects and special sounds on AudioSources added to the camera object it is given,
 * with clips loaded from Resources by the names AllSounds holds. A channel at volume 0 is off;
 * switching it on again restores the last volume it had.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour, ISound
{
	private GameObject cameraRef;
	private AllSounds allSounds;
	private float fxVolume;
	private float musicVolume;
	private float lastFxVolume = 1f;
	private float lastMusicVolume = 1f;
	private AudioSource musicSource;
	private SoundNames currentMusic;
	/// <summary>
	/// One source per SoundNames value, indexed by the enum's int value, made on first play and
	/// then reused.
	/// </summary>
	private AudioSource[] fxSources = new AudioSource[System.Enum.GetValues(typeof(SoundNames)).Length];
	/// <summary>
	/// Each special sound gets its own source; entries whose source was destroyed are pruned on the
	/// next AddSpecialSound.
	/// </summary>
	private List<SpecialSounds> specialSounds = new List<SpecialSounds>();
	private float fadeTime = 1f;
	/// <summary>
	/// musicFade scales the music volume from 0 to 1; fadeSpeed is its change per second, positive
	/// fading in, negative fading out and 0 idle, so with fadeTime 1 a full fade takes one second.
	/// </summary>
	private float musicFade = 1f;
	private float fadeSpeed;

	/// <summary>
	/// Must run before any other call, since the music source is made here; the fx volume set now
	/// reaches sources as they are made.
	/// </summary>
	public void InitializeSoundManager(GameObject _cameraRef, float _fxVolume, float _musicVolume, AllSounds _allSounds)
	{
		cameraRef = _cameraRef;
		allSounds = _allSounds;
		musicSource = cameraRef.AddComponent<AudioSource>();
		SetFxVolume(_fxVolume);
		SetMusicVolume(_musicVolume);
	}

	void Update()
	{
		if(fadeSpeed != 0)
		{
			// Unscaled time keeps fades running while Time.timeScale is 0. Example: fadeSpeed 1
			// for 0.5 seconds gives musicFade 0.5, so music plays at half of musicVolume.
			musicFade = Mathf.Clamp01(musicFade + fadeSpeed * Time.unscaledDeltaTime);
			musicSource.volume = musicVolume * musicFade;
			// A fade out ending at 0 stops music, effects and special sounds; a fade in ending at
			// 1 just stops fading.
			if(musicFade == 0f || musicFade == 1f)
			{
				if(fadeSpeed < 0)
				{
					StopAllSounds();
				}
				fadeSpeed = 0;
			}
		}
	}

	private AudioClip GetClip(SoundNames sound)
	{
		return Resources.Load<AudioClip>(allSounds.GetSoundName(sound));
	}

	public void SetMusicVolume(float adjustPercent)
	{
		musicVolume = adjustPercent;
		// Zero is not remembered, so switching back on restores the previous level: 0.6, then off,
		// then on gives 0.6 again.
		if(musicVolume > 0)
		{
			lastMusicVolume = musicVolume;
		}
		musicSource.volume = musicVolume * musicFade;
	}

	public void SetFxVolume(float adjustPercent)
	{
		fxVolume = adjustPercent;
		if(fxVolume > 0)
		{
			lastFxVolume = fxVolume;
		}
		foreach(AudioSource source in fxSources)
		{
			if(source != null)
			{
				source.volume = fxVolume;
			}
		}
		foreach(SpecialSounds special in specialSounds)
		{
			if(special.audioSource != null)
			{
				special.audioSource.volume = fxVolume;
			}
		}
	}

	public void SetFxStatus(bool _fxOn)
	{
		SetFxVolume(_fxOn ? lastFxVolume : 0f);
	}

	public void SetMusicStatus(bool _musicOn)
	{
		SetMusicVolume(_musicOn ? lastMusicVolume : 0f);
	}

	public float GetMusicVolume()
	{
		return musicVolume;
	}

	public float GetFxVolume()
	{
		return fxVolume;
	}

	public bool GetFxStatus()
	{
		return fxVolume > 0;
	}

	public bool GetMusicStatus()
	{
		return musicVolume > 0;
	}

	public void ChangeFxState()
	{
		SetFxStatus(!GetFxStatus());
	}

	public void ChangeMusicState()
	{
		SetMusicStatus(!GetMusicStatus());
	}

	public void AddLoopSound(SoundNames sound, bool _fadeIn = true, bool loop = true)
	{
		// The same music already playing is left alone, with no restart or fade.
		if(musicSource.isPlaying && currentMusic == sound)
		{
			return;
		}
		currentMusic = sound;
		// A fade in starts silent and reaches full volume over fadeTime.
		musicFade = _fadeIn ? 0f : 1f;
		fadeSpeed = _fadeIn ? 1f / fadeTime : 0f;
		musicSource.clip = GetClip(sound);
		musicSource.loop = loop;
		musicSource.volume = musicVolume * musicFade;
		musicSource.Play();
	}

	public void AddFxSound(SoundNames _sound, bool loop = false)
	{
		// A replayed effect reuses its one source, so Play restarts it instead of overlapping a
		// second copy.
		AudioSource source = fxSources[(int)_sound];
		if(source == null)
		{
			source = cameraRef.AddComponent<AudioSource>();
			source.clip = GetClip(_sound);
			fxSources[(int)_sound] = source;
		}
		source.loop = loop;
		source.volume = fxVolume;
		source.Play();
	}

	public void AddSpecialSound(SpecialSounds sound, bool loop = true)
	{
		specialSounds.RemoveAll(special => special.audioSource == null);
		// The SpecialSounds object passed in gets the new source and is kept in the list, so
		// SetFxVolume and StopSpecialSounds reach it later.
		sound.audioSource = cameraRef.AddComponent<AudioSource>();
		sound.audioSource.clip = GetClip(sound.name);
		sound.audioSource.loop = loop;
		sound.audioSource.volume = fxVolume;
		sound.audioSource.Play();
		specialSounds.Add(sound);
	}

	public void StopSoundsWithFade()
	{
		// Only starts the fade; Update stops every sound when musicFade reaches 0, one second from
		// full with fadeTime 1.
		fadeSpeed = -1f / fadeTime;
	}

	public void StopAllSounds()
	{
		StopMusic();
		StopFxSounds();
		StopSpecialSounds();
	}

	public void StopFxSounds()
	{
		foreach(AudioSource source in fxSources)
		{
			if(source != null)
			{
				source.Stop();
			}
		}
	}

	public void StopMusic()
	{
		// Zeroing fadeSpeed keeps a pending fade out from stopping everything later; musicFade
		// stays where it was.
		fadeSpeed = 0;
		musicSource.Stop();
	}

	public void StopSpecialSounds()
	{
		foreach(SpecialSounds special in specialSounds)
		{
			if(special.audioSource != null)
			{
				special.audioSource.Stop();
			}
		}
	}

	public void DestroyAllSounds()
	{
		StopAllSounds();
		foreach(AudioSource source in fxSources)
		{
			if(source != null)
			{
				Destroy(source);
			}
		}
		foreach(SpecialSounds special in specialSounds)
		{
			if(special.audioSource != null)
			{
				Destroy(special.audioSource);
			}
		}
		// Emptied slots make the next AddFxSound build a fresh source; the music source is kept.
		System.Array.Clear(fxSources, 0, fxSources.Length);
		specialSounds.Clear();
	}
}
