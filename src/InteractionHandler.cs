/*
 * Stores an interactable's interactions in two ordered lists, direct and indirect, and answers
 * queries about them. The Add methods append Interaction objects. SetDefault swaps a named entry
 * to index 0, which the lookups treat as the default. Lookups match on Text or on the target tag.
 * The list-building methods combine tagless indirect interactions with those whose tag a hovered
 * interactable carries. IsInteractionPossible checks range and a line cast before an interaction
 * is run.
 */
using System.Collections.Generic;
using UnityEngine;

public class InteractionHandler
{
	//Indirect interactions with tags and direct indirect interactions without tags
  private List<Interaction> indirectInteractions = new List<Interaction>();
	//Direct interactions without tags
  private List<Interaction> directInteractions = new List<Interaction>();

  private Transform location;

  public InteractionHandler()
  {
  }

  /// <summary>
  /// Range -1 means no limit, so the interaction is always allowed. Otherwise the goal must be
  /// within Range and Utils.LinecastWithObject must succeed. For example, Range 5 with the goal 3
  /// units away still fails if the line cast returns false.
  /// </summary>
  public bool IsInteractionPossible(Interaction interaction, GameObject current, GameObject goal)
  {
      if (interaction.Range == -1) return true;

      if ((goal.transform.position - current.transform.position).magnitude <= interaction.Range
        && Utils.LinecastWithObject(current, goal))
          return true;

      return false;
  }

  /// <summary>
  /// Same rule as the object overload, but measured to a world point and checked with
  /// Utils.LinecastWithLocation.
  /// </summary>
  public bool IsInteractionPossible(Interaction interaction, GameObject current, Vector3 goal)
  {
      if (interaction.Range == -1) return true;

      if ((goal - current.transform.position).magnitude <= interaction.Range
        && Utils.LinecastWithLocation(current, goal))
          return true;

      return false;
  }

	//Move default replacemential sprite the 0 index position in the list. 
  public void SetDefaultDirectInteraction(string name)
  {
      // The loop starts at 1 because index 0 is already the default; an absent name leaves the
      // order unchanged. Swapping moves the old default into the found slot, e.g. [Examine, Hack,
      // Open] with Open becomes [Open, Hack, Examine].
      for (int i = 1; i < directInteractions.Count; i++)
      {
          if (directInteractions[i].Text == name)
          {
              Interaction interaction = directInteractions[i];

              directInteractions[i] = directInteractions[0];
              directInteractions[0] = interaction;
              break;
          }
      }
  }

  public void SetDefaultIndirectInteraction(string name)
  {
      for (int i = 1; i < indirectInteractions.Count; i++)
      {
          if (indirectInteractions[i].Text == name)
          {
              Interaction interaction = indirectInteractions[i];

              indirectInteractions[i] = indirectInteractions[0];
              indirectInteractions[0] = interaction;
              break;
          }
      }
  }

	//Add direct and indirect interactions. 
  public void AddIndirectInteraction(string name, AbstractInteractable source, GameTags.Tags target, InteractionTable.Action action)
  {
      // These overloads use the Interaction constructor without a range, so the interaction gets
      // Range -1 and never fails IsInteractionPossible.
      Interaction interaction = new Interaction(action, source, target, name, false);
      indirectInteractions.Add(interaction);
  }

  /// <summary>
  /// Tags.None marks an interaction as tagless; the name and list queries below include those for
  /// every hover.
  /// </summary>
  public void AddIndirectInteraction(string name, AbstractInteractable source, InteractionTable.Action action)
  {
      Interaction interaction = new Interaction(action, source, GameTags.Tags.None, name, false);
      indirectInteractions.Add(interaction);
  }

  public void AddDirectInteraction(string name, AbstractInteractable source, InteractionTable.Action action)
  {
      directInteractions.Add(new Interaction(action, source, GameTags.Tags.None, name, true));
  }

  public void AddIndirectInteraction(string name, string spriteName, AbstractInteractable source, GameTags.Tags target, InteractionTable.Action action)
  {
    Interaction interaction = new Interaction(action, source, target, name, false, "", spriteName);
      indirectInteractions.Add(interaction);
  }

  public void AddIndirectInteraction(string name, string spriteName, AbstractInteractable source, InteractionTable.Action action)
  {
    Interaction interaction = new Interaction(action, source, GameTags.Tags.None, name, false, "", spriteName);
      indirectInteractions.Add(interaction);
  }

  public void AddDirectInteraction(string name, string spriteName, AbstractInteractable source, InteractionTable.Action action)
  {
      directInteractions.Add(new Interaction(action, source, GameTags.Tags.None, name, true, "", spriteName));
  }

    /// <summary>
    /// The same Interaction object is stored, so its Calls count and pending interrupt are shared
    /// with any other list holding it.
    /// </summary>
    public void AddIndirectInteraction(Interaction existing)
    {
        indirectInteractions.Add(existing);
    }

    public void AddDirectInteraction(Interaction existing)
    {
        directInteractions.Add(existing);
    }

	//Get default or custom direct/indirect interaction
  public string GetDefaultDirectInteraction()
  {
      // Index 0 is read directly, so this throws if no direct interaction was added.
      return directInteractions[0].Text;
  }

  /// <summary>
  /// An empty name returns the default at index 0, and a null name throws on Length. An unknown
  /// name returns null.
  /// </summary>
  public Interaction GetDirectInteraction(string name)
  {
	  //If no name is given, return default. 
      if (name.Length == 0)
          return directInteractions[0];
      else
      {
          for (int i = 0; i < directInteractions.Count; i++)
          {
              if (directInteractions[i].Text == name)
                  return directInteractions[i];
          }
      }

      return null;
  }

  /// <summary>
  /// Walks the tags in AssignedTags order and returns the first indirect interaction, in list
  /// order, that targets one of them. Example: tags [Enemy, Hackable] and list [Move(None),
  /// Fire(Enemy), Remote Hack(Hackable)] give Fire. With null tags or no match it falls back to
  /// index 0, which throws on an empty list.
  /// </summary>
  Interaction findDefaultIndirectAction(GameTags tags)
  {
      if (tags == null) return indirectInteractions[0];

      foreach(GameTags.Tags tag in tags.AssignedTags)
      {
          foreach (Interaction interaction in indirectInteractions)
          {
              if (interaction.Target == tag)
                  return interaction;
          }

      }

      return indirectInteractions[0];
  }


  /// <summary>
  /// With an empty name, the target's tags choose the interaction; otherwise the first whose Text
  /// equals name is returned, or null.
  /// </summary>
  public Interaction GetIndirectInteraction(string name, GameTags tags)
  {
	  //If there is no name given, look for an interaction that corresponds with the tags, else we return the default 
      if (name.Length == 0)
          return findDefaultIndirectAction(tags);
      else
      {
          for (int i = 0; i < indirectInteractions.Count; i++)
          {
              if (indirectInteractions[i].Text == name)
                  return indirectInteractions[i];
          }
      }

      return null;
  }

	//Get all the names of the direct/indirect interactions
  public List<string> GetDirectInteractionNames()
  {
      List<string> names = new List<string>();

      foreach(Interaction interaction in directInteractions)
      {
          names.Add(interaction.Text);
      }

      return names;
  }

  public List<string> GetIndirectInteractionNames()
  {
      List<string> names = new List<string>();

      foreach (Interaction interaction in indirectInteractions)
      {
          names.Add(interaction.Text);
      }

      return names;
  }

  /// <summary>
  /// Tagless interactions come first, then, for each interactable, every interaction whose tag it
  /// carries, in list order. A name repeats when several interactables match the same interaction.
  /// </summary>
  public List<string> GetIndirectInteractionNames(List<AbstractInteractable> interactables)
  {
      //When hovering over one interactable, it is possible that this interactable is closed and overlaps with more.
      List<string> names = new List<string>();


      //Add all the indirect actions without a tag
      foreach (Interaction interaction in indirectInteractions)
      {
          if (interaction.Target == GameTags.Tags.None)
              names.Add(interaction.Text);
      }
      
      //If this is the case, return all of them
      if (interactables.Count == 1 && interactables[0] == null)
          return names;

      //Here we create the rest of the possible actions. These are all the actions based upon the combination of interactables and indirect actions
      for (int x = 0; x < interactables.Count; x++)
      {
          // Apart from the single-null case, each entry must be non-null and carry a GameTags
          // component, or the tag check throws.
          GameTags tags = interactables[x].GetComponent<GameTags>();

          for (int i = 0; i < indirectInteractions.Count; i++)
          {
              if (tags.Tag(indirectInteractions[i].Target))
                  names.Add(indirectInteractions[i].Text);
          }
      }

      // An empty result becomes null rather than an empty list. The single-null case above still
      // returns its list even when empty.
      if (names.Count > 0)
          return names;

      return null;
  }

	//Get all the direct/indirect interactions
  public List<Interaction> GetDirectInteractions()
  {
      // Returns the live list, so a caller that changes it changes this handler's order and
      // contents.
      return directInteractions;
  }

  public List<Interaction> GetIndirectInteractions()
  {
      return indirectInteractions;
  }

  /// <summary>
  /// Same selection as the name version, but collecting the Interaction objects themselves.
  /// </summary>
  public List<Interaction> GetIndirectInteractions(List<AbstractInteractable> interactables)
  {
	  //Same as the string version, but returns a list of interactions instead of a list of strings
      List<Interaction> possibleInteractions = new List<Interaction>();

      foreach(Interaction interaction in indirectInteractions)
      {
          if (interaction.Target == GameTags.Tags.None)
              possibleInteractions.Add(interaction);
      }
      
      // A single null entry stands for no hovered interactable, so only tagless interactions are
      // returned, possibly as an empty list.
      if (interactables.Count == 1 && interactables[0] == null)
          return possibleInteractions;

      for (int x = 0; x < interactables.Count; x++)
      {
          Debug.Log(x);

          GameTags tags = interactables[x].GetComponent<GameTags>();

          for (int i = 0; i < indirectInteractions.Count; i++)
          {
              if (tags.Tag(indirectInteractions[i].Target))
                  possibleInteractions.Add(indirectInteractions[i]);
          }
      }

      // As in the name version, an empty result is returned as null.
      if (possibleInteractions.Count > 0)
          return possibleInteractions;

      return null;
  }
}
