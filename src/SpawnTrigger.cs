/*
 * On the first entry of any collider, asks the linked Spawner for three enemies two seconds apart
 * and plays the alarm effect if an AudioEffect is present; ResetTrigger re-arms it.
 */
using UnityEngine;

public class SpawnTrigger : MonoBehaviour
{
	public GameObject LinkedSpawner;
	public bool Triggered;

	// Use this for initialization
	void Start()
	{
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		if (!Triggered)
		{
			Triggered = true;
			LinkedSpawner.gameObject.GetComponent<Spawner>().SpawnEnemy(3, 2f);

			if (gameObject.GetComponent<AudioEffect>())
				gameObject.GetComponent<AudioEffect>().PlayOneShotEffect(
					AudioEffect.OneShotSoundEffects.MetalDetectorAlarm);
		}
	}

	public void ResetTrigger()
	{
		Triggered = false;
	}

	// Update is called once per frame
	void Update()
	{
	}
}
