using UnityEngine;

public class InteractableObject : AbstractInteractable {

    /*
     * InteractableObject - Sets the generic description of the object
     */
    public InteractableObject(): base() {
		// Subclasses set their own description after this runs, so "Generic Object" stays only
		// when they don't.
		description = "Generic Object";
	}
}
