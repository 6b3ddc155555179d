/*
 * Once StartSpawner is called, a coroutine spawns an Orb every five seconds, gives it the target
 * trigger, then applies 100 damage to this object's own Avatar; spawnerStarted stops repeated
 * starts from running a second loop until StopSpawner clears it.
 */
using UnityEngine;
using System.Collections;

public class FlyingOrbSpawner : MonoBehaviour {

	public GameObject Orb;
	public GameObject FlyingBossTargetTrigger;
	private float spawnTime = 5f;
	private bool spawnerStarted = false;

	void Start () {
	
	}

	IEnumerator Spawner(){
		spawnerStarted = true;
		while (true) {
			yield return new WaitForSeconds (spawnTime);
			SpawnFlyingOrb ();
			this.gameObject.GetComponent<Avatar> ().ApplyDamage (100, this.gameObject);
		}	
	}

	public void SpawnFlyingOrb(){
		GameObject orb = Instantiate (Orb, this.gameObject.transform.position, Quaternion.Euler (new Vector3 (0,0,0))) as GameObject;
		orb.gameObject.GetComponent<FlyingOrb> ().BossTargetTrigger = FlyingBossTargetTrigger.gameObject;
	}

	public void StartSpawner(){
		if (!spawnerStarted) {
			StartCoroutine(Spawner());
		}
	}

	public void StopSpawner(){
		if (spawnerStarted) {
			// This ends every coroutine on this component, not just Spawner.
			StopAllCoroutines();
			spawnerStarted = false;
		}
	}

	void Update () {
	
	}
}
