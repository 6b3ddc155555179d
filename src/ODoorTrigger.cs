/*
 * Links itself to the door's ObjectiveDoor in Awake, and toggles or sets the EnabledForEnemy and
 * EnabledForSquad flags on the WaypointController component of a given object.
 */
using UnityEngine;

public class ODoorTrigger : MonoBehaviour {
	public GameObject Door;
    private ObjectiveDoor doorComponent;
    private bool automatic;
    public bool isTriggered = false;
    public GameObject WaypointController;

	// Use this for initialization
	void Awake () {
	    // Runs in Awake so the door holds its Trigger reference before Start runs. Door must carry
	    // an ObjectiveDoor.
	    doorComponent = Door.GetComponent<ObjectiveDoor>();
        doorComponent.Trigger = this;
        automatic = doorComponent.Automatic;
	}

    public void ToggleAccess() {
        WaypointController w = WaypointController.GetComponent<WaypointController>();

        // Flips each flag separately, so flags that differ stay different.
        w.EnabledForEnemy = !w.EnabledForEnemy;
        w.EnabledForSquad = !w.EnabledForSquad;
    }
    public void ToggleAccess(bool enemy, bool squad)
    {
        WaypointController w = WaypointController.GetComponent<WaypointController>();
        w.EnabledForEnemy = enemy;
        w.EnabledForSquad = squad;
    }
}
