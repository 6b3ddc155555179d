using UnityEngine;

public class InteractableLight : InteractableObject {

    /*
     * InteractableLight - Initializes the light and adds 'Interact' to its interaction options
     */
	public InteractableLight() {
		description = "Placeholder";			//Replace this with a written description
        interactions.AddDirectInteraction("Interact", "gear",
                                          this, ToggleLight);
        interactions.SetDefaultDirectInteraction("Interact");
	}

    /*
     * ToggleLight - Calls the LightState script to toggle the light
     */
    private InteractionTable.Interrupt ToggleLight(GameObject obj, GameObject interacted = null)
    {
        // This assumes obj carries a LightState component.
        obj.GetComponent<LightState>().ToggleLighting();
        return null;
    }
}
