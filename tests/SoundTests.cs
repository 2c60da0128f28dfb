/*
 * Exercises MenuSoundController directly. Stored sfx and music volumes set on DataController must
 * reach the engine, brake, music and pool sources. Engine and music pitch must follow the time
 * scale during slow down, and the brake sound state is checked after waited time.
 */
using UnityEngine;
using Xunit;
using static Menu;

public class SoundTests
{
	[Fact]
	public void EngineBrakeAndMusicFollowTheGameAndTheSettings()
	{
		start();
		var sound = MenuSoundController.instance;
		DataController.instance.sfxVolume = 0.5f;
		DataController.instance.musicVolume = 0.25f;
		sound.setCarEngineSound(1);
		sound.startCarEngineSound();
		Assert.Equal("[000001]engine_1", sound.audioCarEngine.clip.name);
		Assert.True(sound.audioCarEngine.isPlaying);
		Assert.Equal(0.5f, sound.audioCarEngine.volume);
		Assert.Equal(0.25f, sound.audioMusic.volume);
		Assert.Equal(0.5f, sound.pool[1].sources[0].volume);
		sound.stopCarEngineSound();
		Assert.False(sound.audioCarEngine.isPlaying);

		// Slow down scales pitch by Time.timeScale at the moment of the call: 1.2 × 0.5 = 0.6 for
		// the engine and 1 × 0.5 for music. It keeps those values after timeScale is set back to
		// 1.
		Time.timeScale = 0.5f;
		sound.setCarEngineSoundPitch(1.2f);
		sound.slowDownAudio();
		Time.timeScale = 1;
		Assert.Equal(0.6f, sound.audioCarEngine.pitch);
		Assert.Equal(0.5f, sound.audioMusic.pitch);
		sound.endSlowDownAudio();
		Assert.Equal(1, sound.audioMusic.pitch);

		sound.startBrakeSound();
		// Brake pitch is expected within 0.9 to 1.1 rather than at one fixed value.
		Assert.InRange(sound.audioCarBrake.pitch, 0.9f, 1.1f);
		sound.endBrakeSound();
		sound.startBrakeSound();
		// After half a second the brake must be playing at the sfx volume of 0.5.
		run("wait 0.5");
		Assert.True(sound.audioCarBrake.isPlaying);
		Assert.Equal(0.5f, sound.audioCarBrake.volume);
		sound.endBrakeSound();
		run("wait 0.5");
		Assert.False(sound.audioCarBrake.isPlaying);

		sound.stopMusic();
		Assert.False(sound.audioMusic.isPlaying);
		sound.resumeMusic();
		Assert.True(sound.audioMusic.isPlaying);
	}
}
