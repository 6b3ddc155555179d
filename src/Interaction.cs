using UnityEngine;

/// <summary>
/// One order: what runs, whom it targets, how it is labelled, and the reach it needs.
/// </summary>
public class Interaction
{
    private InteractionTable.Action action;

    //If an interrupt interaction - this will be called on the next invoke or release
    private InteractionTable.Interrupt done;

    //Should be one tag
    private GameTags.Tags target;
    private AbstractInteractable source;

    private bool directInteraction;

	//Labels
    private string text;
    private string subText;
    private string spriteName = "";

	//Obstacles
    private double range;
    private bool throughObstacle;

    /// <summary>
    /// Raised on every Invoke and part of Equals, so an invoked interaction no longer equals an
    /// uninvoked copy.
    /// </summary>
    public int Calls = 0;

	//The constructor for interactions with tags. 
    public Interaction(InteractionTable.Action action, AbstractInteractable source, GameTags.Tags target, string text, double range, bool throughObstacle, bool directInteraction, string subText = "", string spriteName = "examine")
    {
        this.action = action;
        done = null;
        this.target = target;
        this.text = text;
        this.subText = subText;
        this.spriteName = spriteName;
        this.range = range;
        this.throughObstacle = throughObstacle;
        this.source = source;
        this.directInteraction = directInteraction;
    }

    //When having no tags -> interaction without tags need to be indirect
    public Interaction(InteractionTable.Action action, AbstractInteractable source, GameTags.Tags target, string text, bool directInteraction, string subText = "", string spriteName = "")
    {
        this.action = action;
        done = null;
        this.target = target;
        this.text = text;
        this.subText = subText;
        this.spriteName = spriteName;
        // -1 means no range check; InteractionHandler treats it as always possible.
        range = -1;
        throughObstacle = false;
        this.source = source;
        this.directInteraction = directInteraction;
    }

	//Decides wether 2 interactions are the same. This takes in account the amount of times this interaction was called. Same interaction but different calls -> unequal
	public bool Equals(Interaction obj)
    {
        if (obj == null) return false;

        return (
				obj.action == action &&
				obj.done == done &&
				obj.target == target &&
				obj.source == source &&
				obj.directInteraction == directInteraction &&
				obj.text == text &&
				obj.range == range &&
				obj.Calls == Calls
                );
    }

	//Does not compare calls. This is used for the prototyping interactions.
    public bool LooseEquals(Interaction obj)
    {
        if (obj == null) return false;

        return (
                obj.action == action &&
                obj.done == done &&
                obj.directInteraction == directInteraction &&
                obj.text == text &&
                obj.range == range
                );
    }

	//Invoke the interaction
    public void Invoke(GameObject target)
    {
        Calls++;
        // Stores the returned interrupt, replacing any earlier one without releasing it.
        done = action(source.gameObject, target);
    }

	//Release the interrupt. This will stop it's action.
    public void Release()
    {
		Debug.Log("RELEASE!");
        if (done != null)
            done(source.gameObject);

    }

    // PROPERTIES

    public string Text
    {
        get { return text; }
        set { text = value; }
    }

    public string SubText
    {
        get { return subText; }
        set { subText = value; }
    }

    public string SpriteName
    {
        get { return spriteName; }
        set { spriteName = value; }
    }

    public GameTags.Tags Target
    {
        get { return target; }
        set { target = value; }
    }

    public double Range
    {
        get { return range; }
        set { range = value; }
    }

    public bool ThroughObstacle
    {
        get { return throughObstacle; }
        set { throughObstacle = value; }
    }

    public InteractionTable.Action Action
    {
        get { return action; }
        set { action = value; }
    }

    public bool IsDirectInteraction
    {
        get { return directInteraction; }
        set { directInteraction = value; }
    }
}
