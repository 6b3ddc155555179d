/*
 * Base for trigger zones whose OnTriggerEnter2D does nothing unless a subclass overrides it.
 */
using UnityEngine;

public class AbstractActionPointController : MonoBehaviour {
	public virtual void OnTriggerEnter2D(Collider2D collider) { }
}
