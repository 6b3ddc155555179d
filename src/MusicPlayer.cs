/*
 * Keeps one looping background track across scene loads. The first player renames itself
 * MusicPlayer, starts its level's clip and survives loading, while later copies disable
 * themselves. The exception is a Level2 copy meeting a Level1 player, which disables the old one
 * and takes over.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour 
{
	public enum LevelList
	{
		Level1, Level2
	}

	public AudioClip Level1Music;
	public AudioClip Level2Music;
	public LevelList CurrentLevel;
	public bool PlayingMusic;

	private void Start () 
	{
		GameObject mp = GameObject.Find("MusicPlayer");
		if(GameObject.Find("MusicPlayer") != null && gameObject.name != "MusicPlayer" )
		{
			if(mp.GetComponent<MusicPlayer>().CurrentLevel == LevelList.Level1 &&
			   CurrentLevel == LevelList.Level2)
			{
				mp.SetActive(false);
			}
		}
	
		
		// GameObject.Find skips inactive objects, so after the Level1 player is disabled above,
		// this search fails and the new copy becomes the player.
		if(GameObject.Find("MusicPlayer") == null || gameObject.name == "MusicPlayer")
		{	
			gameObject.name = "MusicPlayer";
			PlayMusic();
			DontDestroyOnLoad(this);		
		}
		else
		{
			this.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Stop comes before Play, so calling this again restarts the track from the beginning.
	/// </summary>
	public void PlayMusic()
	{
		if(CurrentLevel == LevelList.Level1)
		{
			audio.Stop();
			audio.clip = Level1Music;
			audio.loop = true;
			PlayingMusic = true;
			audio.Play();
		}
		else if(CurrentLevel == LevelList.Level2)
		{
			audio.Stop();
			audio.clip = Level2Music;
			audio.loop = true;
			PlayingMusic = true;
			audio.Play();
		}
	}
}
