/*
 * Alerts enemies near a point. Every object with alertType within radius of target is found, and
 * each one carrying an EnemyBehaviorController is aggroed. With raycastable false all of them are
 * alerted. Otherwise a listener is alerted only if the first line-cast hit from target is its own
 * collider, so anything in between blocks the alert.
 */
using UnityEngine;
using System.Linq;

public class BehaviorUtil : MonoBehaviour {

	public BehaviorUtil() {
	}

	public static void Alert(Vector3 target, float radius, bool raycastable, GameTags.Tags targetType, GameTags.Tags alertType) {
		var listAllListeners = Utils.ObjectsInRadiusWithTag (target, radius, alertType);
		if (listAllListeners != null) {

			for (int i = 0; i < listAllListeners.Count; i++) {
				// Non-raycast alerts pass through walls: distance alone decides who hears.
				if (!raycastable) {
					if (listAllListeners [i].GetComponent<EnemyBehaviorController> () != null) {
						Debug.Log (listAllListeners [i].name);
						listAllListeners [i].GetComponent<EnemyBehaviorController> ().Aggro ();
					}
						
				} else {
					// Colliders that hold target, such as the spotted unit's own, are passed over; a line
					// that hits nothing alerts no one.
					var wall = Physics2D.LinecastAll (target, listAllListeners[i].transform.position).FirstOrDefault (hit => !hit.collider.OverlapPoint (target));
					// If another collider, such as a wall, is hit first, this listener stays
					// unalerted.
					if (listAllListeners [i].GetComponent<EnemyBehaviorController> () != null && wall.collider != null && wall.collider.gameObject == listAllListeners [i]) {
						Debug.Log (listAllListeners [i].name);
						listAllListeners [i].GetComponent<EnemyBehaviorController> ().Aggro ();
					}
				}
					
			}
		}
	}
}
