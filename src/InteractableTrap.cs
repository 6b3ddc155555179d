/// <summary>
/// Object whose default direct interaction runs the shared Hack action on itself.
/// </summary>
public class InteractableTrap : InteractableObject
{
	public InteractableTrap()
	{
		description = "Placeholder";
		interactions.AddDirectInteraction("Hack", "hackRel", this, InteractionTable.StringToAction["Hack"]);
		interactions.SetDefaultDirectInteraction("Hack");
	}
}
