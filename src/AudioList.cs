/*
 * Holds one inspector-assigned clip per sound. AudioEffect looks these fields up by matching enum
 * names, while Level1Music is stored here but has no branch there.
 */
using UnityEngine;

public class AudioList : MonoBehaviour 
{
	public AudioClip PistolShot;
	public AudioClip BurstFireShot;
	public AudioClip SniperRifleShot;
	public AudioClip BombShot;
	public AudioClip LaserShot;
	public AudioClip BeamChargeShot;
	public AudioClip DoorOpen;
	public AudioClip Dying;
	public AudioClip Electricity;
	public AudioClip ElevatorBellRing;
	public AudioClip Explosion;
	public AudioClip GasHissing;
	public AudioClip Helicopter;
	public AudioClip KeyboardTyping;
	public AudioClip MetalDetectorAlarm;
	public AudioClip PowerUp;
	public AudioClip Train;
	public AudioClip TubeElevator;
	public AudioClip Level1Music;
}
