// Music, effects and engine sounds on the GUICamera's AudioSources follow the volumes and switches.
using System.Linq;
using UnityEngine;
using Xunit;

public class SoundTests
{
	/// <summary>
	/// Single fails the test if the active GUICamera has no source for the clip or more than one,
	/// so each clip is expected to get exactly one AudioSource.
	/// </summary>
	static AudioSource Source(string clip)
	{
		return TestScene.Find("GUICamera").GetComponents<AudioSource>().Single(s => s.clip != null && s.clip.name == clip);
	}

	[Fact]
	public void SettingsSwitchMusicAndEffects()
	{
		TestScene.Boot();
		AudioSource music = Source("TS_Music");
		// Right after boot the title music already loops at full volume.
		Assert.True(music.isPlaying && music.loop);
		Assert.Equal(1f, music.volume);

		TestScene.Tap("SettingsButton_TitleScreen");
		// Opening the settings plays the button clip once, so its source exists for the effects
		// switch checked below.
		AudioSource button = Source("ButtonGeneric");
		Assert.True(button.isPlaying && !button.loop);
		// The music button mutes the music and also stores volume 0 in the saved settings; a
		// second tap brings back 1.
		TestScene.Tap("MusicButton_Settings");
		Assert.Equal(0f, music.volume);
		Assert.Equal(0f, TestScene.Status.savedProperties.musicVolume);
		TestScene.Tap("SoundButton_Settings");
		Assert.Equal(0f, button.volume);
		TestScene.Tap("MusicButton_Settings");
		Assert.Equal(1f, music.volume);
		Assert.Empty(TestScene.Errors);
	}

	[Fact]
	public void SwitchingOnRestoresTheLastVolume()
	{
		TestScene.Boot();
		ISound sound = Singleton<GameManager>.Instance.GetSoundManager();
		// Adding CarHit first gives Source a CarHit source to find.
		sound.AddFxSound(SoundNames.CarHit);
		sound.SetMusicVolume(0.5f);
		sound.SetFxVolume(0.4f);
		sound.ChangeMusicState();
		sound.SetFxStatus(false);
		Assert.Equal(0f, Source("TS_Music").volume);
		Assert.Equal(0f, Source("CarHit").volume);
		// Switching back on restores the last volumes set, 0.5 and 0.4, not full volume.
		sound.SetMusicStatus(true);
		sound.ChangeFxState();
		Assert.Equal(0.5f, Source("TS_Music").volume);
		Assert.Equal(0.4f, Source("CarHit").volume);
	}

	// Car.InitializeCar hands the truck's engine sound to AddSpecialSound this way.
	[Fact]
	public void EngineSoundGetsALoopingSourceAtTheEffectsVolume()
	{
		TestScene.Boot();
		ISound sound = Singleton<GameManager>.Instance.GetSoundManager();
		sound.SetFxVolume(0.6f);
		SpecialSounds engine = new SpecialSounds(SoundNames.EngineSmallTruck);
		sound.AddSpecialSound(engine, true);
		// AddSpecialSound puts its new source on the GUICamera and stores that same source on the
		// SpecialSounds object.
		Assert.Same(engine.audioSource, Source("EngineSmallTruck"));
		Assert.True(engine.audioSource.isPlaying && engine.audioSource.loop);
		Assert.Equal(0.6f, engine.audioSource.volume);
		// The effects switch reaches the engine source too.
		sound.SetFxStatus(false);
		Assert.Equal(0f, engine.audioSource.volume);
		sound.StopAllSounds();
		// StopAllSounds stops the music as well as the engine.
		Assert.False(engine.audioSource.isPlaying || Source("TS_Music").isPlaying);
	}
}
