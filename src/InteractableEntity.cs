/*
 * Gives an entity the indirect Move interaction on top of the inherited Examine, caches its Avatar
 * component in Awake, and keeps a destination that callers set and read.
 */
using UnityEngine;

public class InteractableEntity : AbstractInteractable {
    protected Avatar avatar = null;
    /// <summary>
    /// Stays at the origin until setDestination is called.
    /// </summary>
    protected Vector2 destination = Vector2.zero;

    /*
     * InteractableEntity - Adds the option 'Move' to the list of entity interactions
     */
	public InteractableEntity() {
        interactions.AddIndirectInteraction("Move", "move",
                                            this, InteractionTable.StringToAction["Move"]);
        description = "Unknown Entity";
	}
	void Awake() {
		avatar = gameObject.GetComponent<Avatar>();
	}

	public void setDestination(Vector2 goal) {
        destination = goal;
	}

    public Vector2 getDestination()
    {
        return destination;
    }
}
