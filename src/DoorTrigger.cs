/*
 * Links a door to a waypoint: it opens automatic doors for pathfinding units allowed on that
 * waypoint, and sets the waypoint's enemy and squad access flags on the door's behalf.
 */
using UnityEngine;

public class DoorTrigger : MonoBehaviour {
	public GameObject Door;
	Door doorComponent;
	bool automatic;
	public bool isTriggered =false;
	public GameObject WaypointController;

	/// <summary>
	/// Registers itself on the door here so that Door.Start can already change access.
	/// </summary>
	void Awake () {
		doorComponent = Door.GetComponent<Door>();
		doorComponent.Trigger = this;
		automatic = doorComponent.Automatic;
	}


	void OnTriggerStay2D (Collider2D coll) {
		// isTriggered lets only the first qualifying unit toggle the door; any collider that
		// leaves afterwards toggles it back and clears the flag.
		if(automatic && !doorComponent.isLocked && !isTriggered)
		{
			if(GameTags.GameObjectHasTags(coll.gameObject, GameTags.Tags.Pathfinding))
			{
				if(PathfindingListsUtil.EnabledForType(coll.gameObject.GetComponent<PathfindingController>(), WaypointController.GetComponent<WaypointController>().Waypoint.Clone()))
				{
					isTriggered = true;
					doorComponent.ToggleDoor(false, coll.gameObject);
				}
			}
		}
	}

	void OnTriggerExit2D (Collider2D coll) {
		if(automatic && isTriggered) {
			doorComponent.ToggleDoor(false, coll.gameObject);
			isTriggered = false;
		}
	}

	public void ToggleAccess () {
		WaypointController waypointComponent = WaypointController.GetComponent<WaypointController>();
		waypointComponent.EnabledForEnemy = !waypointComponent.EnabledForEnemy;
		waypointComponent.EnabledForSquad = !waypointComponent.EnabledForSquad;
	}

	public void ToggleAccess (bool enemy, bool squad) {
		WaypointController waypointComponent = WaypointController.GetComponent<WaypointController>();
		waypointComponent.EnabledForEnemy = enemy;
		waypointComponent.EnabledForSquad = squad;
	}

}
