/*
 * Console whose default Interact flips Enabled and toggles the Interactable tag on the attached
 * object. Each use turns that object's interactability on or off. AttachedInteractable must be
 * set, because its tags are read on every use.
 */
using UnityEngine;

public class InteractableTrigger : InteractableObject
{
	public GameTags AttachedInteractable;
	public bool Enabled;

	public InteractableTrigger()
	{
		description = "A Console";
		interactions.AddDirectInteraction("Interact", "gear", this, Interact);
		interactions.SetDefaultDirectInteraction("Interact");
	}

	public InteractionTable.Interrupt Interact(GameObject target, GameObject source)
	{
		Enabled = !Enabled;

		if (AttachedInteractable.Tag(GameTags.Tags.Interactable))
		{
			GameTags.GameObjectRemoveTag(AttachedInteractable.gameObject, GameTags.Tags.Interactable);
		}
		else
		{
			GameTags.GameObjectAddTag(AttachedInteractable.gameObject, GameTags.Tags.Interactable);
		}

		return null;
	}
}
