/*
 * Plays short sounds by name. At Start it fetches the AudioList component from the assigned
 * GameAudioList object. PlayOneShotEffect then maps each enum value to the AudioList clip of the
 * same name and plays it through this object's AudioSource. Level1Music has no branch here, so
 * that value produces no sound.
 */
using UnityEngine;

public class AudioEffect : MonoBehaviour 
{
	/// <summary>
	/// Values match AudioList field names one for one, so a new sound needs a field there as well
	/// as a branch in PlayOneShotEffect.
	/// </summary>
	public enum OneShotSoundEffects
	{
		PistolShot, BurstFireShot, SniperRifleShot, BombShot, LaserShot, BeamChargeShot, DoorOpen,
		Dying, Electricity, ElevatorBellRing, Explosion, GasHissing, Helicopter, KeyboardTyping, 
		MetalDetectorAlarm, PowerUp, Train, TubeElevator, Level1Music
	}

	/// <summary>
	/// Start reads this object's AudioList directly, so it has to be set before Start runs.
	/// </summary>
	public GameObject GameAudioList;
	/// <summary>
	/// Stays null until Start, so calls made earlier, for example from another object's Awake, are
	/// silently ignored by the guard below.
	/// </summary>
	private AudioList selfAudioList;

	private void Start () 
	{
		selfAudioList = GameAudioList.GetComponent<AudioList>();
	}

	/// <summary>
	/// PlayOneShot lets several effects overlap on the same AudioSource rather than replacing the
	/// clip it is playing.
	/// </summary>
	public void PlayOneShotEffect(AudioEffect.OneShotSoundEffects effect)
	{
		if(selfAudioList != null)
		{
			// The values are checked in enum order, and at most one clip plays per call.
			if(effect == OneShotSoundEffects.PistolShot)
				audio.PlayOneShot(selfAudioList.PistolShot);
			else if(effect == OneShotSoundEffects.BurstFireShot)
				audio.PlayOneShot(selfAudioList.BurstFireShot);
			else if(effect == OneShotSoundEffects.SniperRifleShot)
				audio.PlayOneShot(selfAudioList.SniperRifleShot);
			else if(effect == OneShotSoundEffects.BombShot)
				audio.PlayOneShot(selfAudioList.BombShot);
			else if(effect == OneShotSoundEffects.LaserShot)
				audio.PlayOneShot(selfAudioList.LaserShot);
			else if(effect == OneShotSoundEffects.BeamChargeShot)
				audio.PlayOneShot(selfAudioList.BeamChargeShot);
			else if(effect == OneShotSoundEffects.DoorOpen)
				audio.PlayOneShot(selfAudioList.DoorOpen);
			else if(effect == OneShotSoundEffects.Dying)
				audio.PlayOneShot(selfAudioList.Dying);
			else if(effect == OneShotSoundEffects.Electricity)
				audio.PlayOneShot(selfAudioList.Electricity);
			else if(effect == OneShotSoundEffects.ElevatorBellRing)
				audio.PlayOneShot(selfAudioList.ElevatorBellRing);
			else if(effect == OneShotSoundEffects.Explosion)
				audio.PlayOneShot(selfAudioList.Explosion);
			else if(effect == OneShotSoundEffects.GasHissing)
				audio.PlayOneShot(selfAudioList.GasHissing);
			else if(effect == OneShotSoundEffects.Helicopter)
				audio.PlayOneShot(selfAudioList.Helicopter);
			else if(effect == OneShotSoundEffects.KeyboardTyping)
				audio.PlayOneShot(selfAudioList.KeyboardTyping);
			else if(effect == OneShotSoundEffects.MetalDetectorAlarm)
				audio.PlayOneShot(selfAudioList.MetalDetectorAlarm);
			else if(effect == OneShotSoundEffects.PowerUp)
				audio.PlayOneShot(selfAudioList.PowerUp);
			else if(effect == OneShotSoundEffects.Train)
				audio.PlayOneShot(selfAudioList.Train);
			else if(effect == OneShotSoundEffects.TubeElevator)
				audio.PlayOneShot(selfAudioList.TubeElevator);
		}
	}
}
