/*
 * Object whose default Activate interaction marks it Toggled and enables the WaypointController on
 * the same object for the squad.
 */
using UnityEngine;

public class InteractableWaypoint : InteractableObject
{
	public bool Toggled;

	public InteractableWaypoint()
	{
		description = "Placeholder";
		interactions.AddDirectInteraction("Activate", "gear", this, ActivateWaypoint);
		interactions.SetDefaultDirectInteraction("Activate");
	}

	private InteractionTable.Interrupt ActivateWaypoint(GameObject obj, GameObject interacted = null)
	{
		// Toggled is only ever set to true here; nothing in this class clears it.
		Toggled = true;
		obj.GetComponent<WaypointController>().EnabledForSquad = true;
		return null;
	}
}
