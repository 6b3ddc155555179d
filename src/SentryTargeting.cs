using System.Collections.Generic;
using UnityEngine;

public class SentryTargeting : MonoBehaviour {

	public bool attacking = false;
	public GameObject Turret;
	public GameObject Target;
	private GameObject ActiveTarget;
	public List<Collider2D> collList = new List<Collider2D>();

	void Start () {

	}

	void OnTriggerEnter2D(Collider2D coll){
		//Only add enemy tagged entities
		if (!collList.Contains (coll) && GameTags.GameObjectHasTags(coll.gameObject, GameTags.Tags.Enemy)) {
			collList.Add(coll);
		}
	}
	
	void OnTriggerStay2D(Collider2D coll){
		// Only one target at a time; it is fired at until it leaves, is gone (a dead body sends no
		// exit), or the list empties.
		if (!attacking || ActiveTarget == null || !ActiveTarget.activeInHierarchy) {
			if(collList.Contains(coll)){
				attacking = true;
				ActiveTarget = coll.gameObject;
				//If we find an enemy, attack it. that's the hacked version for now, obviously not with a turret of sentry
				if(Turret.GetComponent<GunController>() != null){
					// Fire at a gone target is stopped first, so it cannot cancel the switch.
					Turret.GetComponent<GunController>().StopShooting();
					Turret.GetComponent<GunController>().StartShooting(coll.gameObject);
				}
			}
		}
	}

	void OnTriggerExit2D(Collider2D coll){
		//Only remove the removed thing if it was an enemy added. Otherwise we get errors.
		if (collList.Contains (coll)) {
			if(GameTags.GameObjectHasTags(coll.gameObject, GameTags.Tags.Enemy)){
				collList.Remove (coll);
				//Bang, stop shooting if there's no more dudes, or if the one shot at left; the next
				//stay picks another.
				if(collList.Count == 0 || coll.gameObject == ActiveTarget){
					if(Turret.GetComponent<GunController>() != null){
						attacking = false;
						Turret.GetComponent<GunController>().StopShooting();
					}
				}
			}
		}
	}

	void Update () {

	}
}
