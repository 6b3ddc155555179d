using UnityEngine;

public class BehaviorUtil : MonoBehaviour {

	public BehaviorUtil() {
	}

	/// <summary>
	/// Makes enemies with the alertType tag within radius aggro; with raycastable, only those first
	/// hit by a line from target.
	/// </summary>
	public static void Alert(Vector3 target, float radius, bool raycastable, GameTags.Tags targetType, GameTags.Tags alertType) {
		var listAllListeners = Utils.ObjectsInRadiusWithTag (target, radius, alertType);
		if (listAllListeners != null) {

			for (int i = 0; i < listAllListeners.Count; i++) {
				if (!raycastable) {
					if (listAllListeners [i].GetComponent<EnemyBehaviorController> () != null) {
						Debug.Log (listAllListeners [i].name);
						listAllListeners [i].GetComponent<EnemyBehaviorController> ().Aggro ();
					}
						
				} else {
					var wall = Physics2D.Linecast (target, listAllListeners[i].transform.position);
					// Throws if the linecast hits nothing; it also starts inside whatever collider
					// sits at target.
					if (listAllListeners [i].GetComponent<EnemyBehaviorController> () != null && wall.collider.gameObject == listAllListeners [i]) {
						Debug.Log (listAllListeners [i].name);
						listAllListeners [i].GetComponent<EnemyBehaviorController> ().Aggro ();
					}
				}
					
			}
		}
	}
}
