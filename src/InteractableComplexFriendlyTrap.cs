/*
 * Turns the game object on and off through a direct interaction: Start applies the serialized
 * Activated flag, and ToggleActivate flips that flag and applies it again.
 */
using UnityEngine;

public class InteractableComplexFriendlyTrap : InteractableObject {
	public bool Activated = false;

	public InteractableComplexFriendlyTrap() {
		description = "Placeholder";			//Replace this with a written description
		interactions.AddDirectInteraction("Activate/Deactivate", "gear",
		                                  this, ToggleActivate);
		interactions.SetDefaultDirectInteraction("Activate/Deactivate");
	}

	void Start()
	{
		if (Activated)
		{
			gameObject.SetActive(true);
		}
		else 
		{
			gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Ignores both arguments and always returns null, so no interrupt is passed back.
	/// </summary>
	public InteractionTable.Interrupt ToggleActivate(GameObject target, GameObject source)
	{
		Activated = !Activated;
		if (Activated)
		{
			gameObject.SetActive(true);
		}
		else 
		{
			gameObject.SetActive(false);
		}
		return null;
	}
}
