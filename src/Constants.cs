/*
 * Shared squad size and level numbers, exposed through a static instance set in Start.
 */
using UnityEngine;

public class Constants : MonoBehaviour {

	public static Constants instance;
	public int SquadSize = 1;
	public int CurrentLevel;
	public int LastPlayedLevel;

	// Use this for initialization
	public void Start () {
		instance = this;
	}
}
