/*
 * Each orb adds itself to the shared BossTargeting orbList, opens fire at the first collider that
 * trigger already holds, if there is one, and then drifts between random points like the boss.
 */
using UnityEngine;
using System.Collections;

public class FlyingOrb : MonoBehaviour {
	public GameObject BossTargetTrigger;
	private GunController gun;
	private Vector3 moveVector = new Vector3(0f, 0f, 0f);
	private float moveSpeed = 5f;
	// Use this for initialization
	void Start () {
		this.gun = this.gameObject.GetComponent<GunController> ();
		BossTargetTrigger.GetComponent<BossTargeting> ().orbList.Add (this.gameObject);
		if (BossTargetTrigger.GetComponent<BossTargeting> ().collList.Count > 0) {
			// Orbs spawned mid-fight join at once; orbs spawned with an empty collList stay idle
			// here.
			gun.StartShooting (BossTargetTrigger.GetComponent<BossTargeting> ().collList [0].gameObject);
		}
		StartCoroutine (OrbMovement ());
	}

	IEnumerator OrbMovement() {
		while (true) {
			// Every 4 seconds it picks a point with x in -10..60 and y in 40..50, and Update moves
			// it there at 5 units per second.
			float posX = Random.value*70.0f - 10.0f;
			float posY = Random.value*10.0f + 40.0f;
			moveVector = new Vector3(posX, posY, 0.0f);
			yield return new WaitForSeconds (4);
		}
	}
	
	// Update is called once per frame
	void Update () {
		float step = moveSpeed * Time.deltaTime;
		this.transform.position = Vector3.MoveTowards (this.transform.position, moveVector, step);
	}
}
