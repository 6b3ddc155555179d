using UnityEngine;

public class InteractableDoor : InteractableObject {
    private Door door;						//The door object
    private DoorTrigger doorTrigger;		//The door trigger
	
    /*
     * InteractableDoor - Initializes the door and adds 'Open' and 'Unlock/Lock' to its interaction options
     */
	public InteractableDoor() {
		description = "Placeholder";			//Replace this with a written description
		// The first name is the label shown in menus. The second is a short key whose meaning is
		// defined by AddDirectInteraction, and it is not used elsewhere in this class.
		interactions.AddDirectInteraction("Open", "open",
                                          this, ToggleDoor);
		interactions.AddDirectInteraction("Unlock/Lock", "lock",
		                                  this, ToggleLocked);
		interactions.SetDefaultDirectInteraction("Open");
	}

    /*
     * Awake - Finds the door scripts on the Door game object
     */
	void Awake() {
        // These references are cached here, but the toggle methods look Door up again on the
        // target object they are passed.
        door = gameObject.GetComponent<Door>();
        doorTrigger = gameObject.GetComponent<DoorTrigger>();
	}

    /*
     * ToggleDoor - Signals the Door script to toggle the door open or close
     */
    private InteractionTable.Interrupt ToggleDoor(GameObject obj, GameObject interacted = null)
    {
        // The component is taken from obj, so obj must carry a Door or this call throws.
        obj.GetComponent<Door>().ToggleDoor(true, null);
        return null;
    }
	
    /*
     * Toggles the door's locked flag
     */
    private InteractionTable.Interrupt ToggleLocked(GameObject obj, GameObject interacted = null)
    {
        obj.GetComponent<Door>().ToggleLocked();
        return null;
    }
}
