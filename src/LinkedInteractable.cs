/// <summary>
/// Mirrors another interactable's orders, sharing the same Interaction objects, so Calls and
/// interrupts are shared.
/// </summary>
class LinkedInteractable : AbstractInteractable
{
    //Linked is the interactable which has the sprite attached to it. That object can only be unlocked while doing actions can be done directly on the lock
    public AbstractInteractable Linked;

    void Awake()
    {
        // Linked must be set before Awake, or this throws.
        description = "Linked to GameObject: " + Linked.name;

        foreach (Interaction interaction in Linked.GetDirectInteractions(false))
        {
            // Examine is left out so this object keeps its own.
            if (interaction.Text != "Examine")
                interactions.AddDirectInteraction(interaction);
        }

        foreach(Interaction interaction in Linked.GetAllIndirectInteractions())
        {
            interactions.AddIndirectInteraction(interaction);
        }

        // Keeps the same default as the linked object.
        interactions.SetDefaultDirectInteraction(Linked.getHandler().GetDefaultDirectInteraction());
    }
}
