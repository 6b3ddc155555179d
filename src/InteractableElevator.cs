using UnityEngine;

public class InteractableElevator : InteractableObject {

    /*
     * InteractableElevator - Initializes the elevator and adds 'Interact' to its interaction options
     */
	public InteractableElevator() {
		description = "Placeholder";			//Replace this with a written description
        interactions.AddDirectInteraction("Interact", "gear",
                                          this, UseElevator);
        interactions.SetDefaultDirectInteraction("Interact");
	}

    /*
     * UseElevator - Signals the Elevator script to start, which starts the animation and teleports the occupant
     */
    private InteractionTable.Interrupt UseElevator(GameObject obj, GameObject interacted = null)
    {
        // This assumes obj carries an Elevator component.
        obj.GetComponent<Elevator>().StartElevator();
        return null;
    }
}
