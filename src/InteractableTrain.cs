/*
 * Gives an object a single direct Interact action, set as the default, that starts the Train on
 * that object.
 */
using UnityEngine;

public class InteractableTrain : InteractableObject
{
	public InteractableTrain()
	{
		description = "Placeholder";
		interactions.AddDirectInteraction("Interact", "gear", this, ActivateTrain); 
		interactions.SetDefaultDirectInteraction("Interact");
	}

	/// <summary>
	/// obj is the interactable's own object, so the Train component must sit on the same object.
	/// </summary>
	private InteractionTable.Interrupt ActivateTrain(GameObject obj, GameObject interacted = null)
	{
		obj.GetComponent<Train>().StartTrain();
		return null;
	}
}
