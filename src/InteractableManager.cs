/*
 * Finds the interactable components in the scene and answers the context menu's questions: which
 * interactions to offer for a clicked object given the current selection, and where to send the
 * chosen one. InteractionOptions merges the indirect interactions of the other selected objects
 * with the clicked object's direct ones, dropping loose duplicates. isPlayerDirect decides whether
 * a request counts as the player acting alone, which is what lets an object's playerInteractable
 * flag hide its direct options.
 */
using UnityEngine;
using System.Collections.Generic;

public class InteractableManager {
    public List<AbstractInteractable> interactables; //List of interactables in the game
    private MouseController controller;

    /*
     * InteractableManager - Populates the interactables list with all game objects with the 'Interactable' tag that have the
     *                       AbstractInteractable component.
     */
    public InteractableManager(MouseController controller)
    {
        this.controller = controller;
        // Keeps only tagged objects that also carry an AbstractInteractable; the list is filled
        // once, in this constructor.
        GameObject[] taggedObjects = GameTags.GetGameObjectsWithTagsToArray(new GameTags.Tags[] { GameTags.Tags.Interactable } );
        this.interactables = new List<AbstractInteractable>();
        for (int i = 0; i < taggedObjects.Length; i++)
        {
            if (taggedObjects[i].GetComponent<AbstractInteractable>())
            {
                interactables.Add(taggedObjects[i].GetComponent<AbstractInteractable>());
                
            }
        }
    }

    public List<Interaction> InteractionOptions(GameObject obj)
    {
        List<Interaction> indirectOptions = new List<Interaction>();
        List<AbstractInteractable> interactables = new List<AbstractInteractable>();
        // Reads the selection from the main camera's MouseController, not the stored controller
        // field, and skips the clicked object so it is not asked to act on itself.
        foreach (GameObject selectedObject in Camera.main.GetComponent<MouseController>().GetSelectedObjects())
        {
            if (selectedObject != obj)
            {
                interactables.Add(selectedObject.GetComponent<AbstractInteractable>());
            }
        }

        // recipient is null when obj is null or has no AbstractInteractable, and is still passed
        // to each selected object's indirect lookup.
        AbstractInteractable recipient = IsInteractable(obj) ? obj.GetComponent<AbstractInteractable>() : null;
        foreach (AbstractInteractable a in interactables)
        {
            List<Interaction> candidates = a.GetIndirectInteractions(recipient);
            for (int i = 0; i < candidates.Count; i++)
            {
                // An option is kept only if no option gathered so far LooseEquals it, so when two
                // selected objects offer equivalent interactions the first one's instance wins.
                bool unique = true;
                for (int j = 0; j < indirectOptions.Count; j++)
                {
                    if (indirectOptions[j].LooseEquals(candidates[i]))
                    {
                        unique = false;
                        break;
                    }
                }
                if (unique)
                {
                    indirectOptions.Add(candidates[i]);
                }
            }
            
        }
        if (obj != null && IsInteractable(obj))
        {
            // Direct options go after the indirect ones and are deduplicated against them as well.
            List<Interaction> candidates = obj.GetComponent<AbstractInteractable>().GetDirectInteractions(isPlayerDirect(obj));
            for (int i = 0; i < candidates.Count; i++)
            {
                bool unique = true;
                for (int j = 0; j < indirectOptions.Count; j++)
                {
                    if (indirectOptions[j].LooseEquals(candidates[i]))
                    {
                        unique = false;
                        break;
                    }
                }
                if (unique)
                {
                    indirectOptions.Add(candidates[i]);
                }
            }
        }
        // Returns a fresh copy, so the result is never null.
        return new List<Interaction>(indirectOptions);
    }

    public Interaction[] InteractionOptionsToArray(GameObject obj)
    {
        List<Interaction> options = InteractionOptions(obj);
        return options == null ? null : options.ToArray();
    }

    private bool isPlayerDirect(GameObject obj)
    {
        // Example: with units A and B selected and a door clicked, Count is 2, so this returns
        // false and the door's direct options are shown whatever its playerInteractable flag says.
        if ((controller.GetSelectedObjects().Count == 1 && controller.GetSelectedObjects().Contains(obj))
            || controller.GetSelectedObjects().Count == 0)
        {
            return true;
        }
        return false;
    }

    /*
     * DirectInteractions - Builds and returns a list of options that were added to the direct interaction table
     */
    public List<string> DirectInteractionOptions(GameObject obj)
    {
        // Returns null for a null or non-interactable object.
        if(IsInteractable(obj))
        {
            return obj.GetComponent<AbstractInteractable>().GetDirectInteractionNames(isPlayerDirect(obj));
        }
        return null;
    }

    /*
     * DirectInteractionsAsArray - Returns the direct interaction options as an array of names.
     */
    public string[] DirectInteractionOptionsToArray(GameObject obj)
    {
        return DirectInteractionOptions(obj).ToArray();
    }

    /*
     * IndirectInteractions - Builds and returns a list of options that were added to the indirect interaction table
     */
    public List<string> IndirectInteractionOptions(GameObject obj)
    {
        if(IsInteractable(obj))
        {
            // Passes the object's own component as the partner, so this lists the indirect
            // interactions it has toward itself.
            return obj.GetComponent<AbstractInteractable>().GetIndirectInteractionNames(obj.GetComponent<AbstractInteractable>());
        }
        return null;
    }

    /*
     * IndirectInteractionsAsArray - Returns all interaction options for the object as an array.
     */
    public Interaction[] IndirectInteractionOptionsToArray(GameObject obj)
    {
        // Gives the same merged list as InteractionOptionsToArray, without its null check.
        return InteractionOptions(obj).ToArray();
    }

    /*
     * SetInteraction - Sets the interaction performed by the source game object
     */
    public bool SetInteraction(string str, GameObject source, GameObject target, bool isDirectInteraction)
    {
        // Direct requests need an interactable target; indirect ones need an interactable source
        // and accept a null target. Any other combination returns false without acting.
        if (isDirectInteraction && target != null && target.GetComponent<AbstractInteractable>())
        {

            if (isDirectInteraction)
            {
                Debug.Log(str.Length == 0);
                Debug.Log(" " + isPlayerDirect(target));
                Debug.Log(" " + target.GetComponent<AbstractInteractable>().playerInteractable);
                // When the player acts alone, a target with playerInteractable off refuses the
                // request; otherwise the selected source, if any, is handed over.
                if(isPlayerDirect(target))
                { //player exclusive call
                    if(!target.GetComponent<AbstractInteractable>().playerInteractable)
                    {
                        return false;
                    }
                    // With nothing selected the source is null and the player acts directly.
                    target.GetComponent<AbstractInteractable>().DirectInteraction(str, source == null ? null : source.GetComponent<AbstractInteractable>());
                } else {
                    // DirectInteraction then moves the source to the target first when it is an
                    // InteractableEntity.
                    target.GetComponent<AbstractInteractable>().DirectInteraction(str, source.GetComponent<AbstractInteractable>());
                }
                // True only means the request was handed off; the named option may still not exist
                // on the target.
                return true;
            }
            
        } else if (IsInteractable(source) && !isDirectInteraction) {
            // The named interaction is looked up on the source using the target's GameTags.
            source.GetComponent<AbstractInteractable>().IndirectInteraction(str, target);
            return true;
        }
        return false;
    }

    
    /*
     * IsInteractable - Returns if the provided game object has the Interactable component
     */
    public bool IsInteractable(GameObject obj)
    {
        if (obj == null)
        {
            return false;
        }
        return obj.GetComponent<AbstractInteractable>() != null;
    }
}
