/*
 * Checks game audio across level loads. A door with an AudioEffect plays clips from an AudioList
 * as one-shots. A MusicPlayer survives a reload of its own level but gives way to a new one when a
 * level with other music loads. Scenes are registered with Host.AddScene and loaded through
 * Application.LoadLevel, and each load takes effect after a Host.Step.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AudioTests
{
	/// <summary>
	/// Single() on this result asserts that exactly one music player exists at that moment.
	/// </summary>
	static MusicPlayer[] Players () {
		return GameObject.FindGameObjectsWithTag("Untagged").Select(g => g.GetComponent<MusicPlayer>()).Where(m => m != null).ToArray();
	}

	static void Music (MusicPlayer.LevelList level) {
		MusicPlayer music = new GameObject("Music").AddComponent<MusicPlayer>();
		music.gameObject.AddComponent<AudioSource>();
		music.CurrentLevel = level;
		music.Level1Music = new AudioClip { name = "Level1Music" };
		music.Level2Music = new AudioClip { name = "Level2Music" };
	}

	[Fact]
	public void J24_Audio () {
		AudioList clips = null;
		Door door = null;
		Host.Reset();
		Host.AddScene("Level1", () => {
			Music(MusicPlayer.LevelList.Level1);
			clips = new GameObject("GameAudioList").AddComponent<AudioList>();
			clips.DoorOpen = new AudioClip { name = "DoorOpen" };
			clips.PistolShot = new AudioClip { name = "PistolShot" };
			door = Squad.Door("Door", Squad.Floor(0f, 4f)[0]);
			door.gameObject.AddComponent<AudioSource>();
			door.gameObject.AddComponent<AudioEffect>().GameAudioList = clips.gameObject;
		});
		Host.AddScene("Level2", () => Music(MusicPlayer.LevelList.Level2));
		Application.LoadLevel("Level1");
		Host.Step();
		door.ToggleDoor(true, null);
		Assert.Equal(new[] { clips.DoorOpen }, door.audio.oneShots);
		door.GetComponent<AudioEffect>().PlayOneShotEffect(AudioEffect.OneShotSoundEffects.PistolShot);
		Assert.Same(clips.PistolShot, door.audio.oneShots[1]);

		MusicPlayer first = Players().Single();
		// The object was created as Music, so by now the MusicPlayer has renamed it.
		Assert.Equal("MusicPlayer", first.name);
		Assert.Equal("Level1Music", first.audio.clip.name);
		Assert.True(first.audio.isPlaying && first.audio.loop);
		// Reloading Level1 runs Music again and makes a second player, yet only the first one
		// remains after the step.
		Application.LoadLevel("Level1");
		Host.Step();
		Assert.Same(first, Players().Single());

		Application.LoadLevel("Level2");
		Host.Step();
		MusicPlayer second = Players().Single();
		Assert.NotSame(first, second);
		Assert.Equal("Level2Music", second.audio.clip.name);
		Assert.True(second.audio.isPlaying);
	}
}
