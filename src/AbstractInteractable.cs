using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public abstract class AbstractInteractable : MonoBehaviour {

    /// <summary>
    /// ***LEGACY*** Is able to be directly interacted with by the player
    /// Used only by interactions with other interactables and determining the availability of options in the context menu.
    /// </summary>
    [SerializeField]
    public bool playerInteractable;
    public bool PlayerInteractable
    {
        get
        {
            return playerInteractable;
        }
        set
        {
            playerInteractable = value;
        }
    }

    protected string description;  //A written description of the interactable that can be displayed later
    protected InteractionHandler interactions = new InteractionHandler();   //The collection of interactions and the relationships between them
    protected Interaction currentInteraction;   //The current Interaction that is queued

    /// <summary>
    /// Every interactable starts with Examine. Subclass constructors run after this one and add
    /// their own interactions on top.
    /// </summary>
    public AbstractInteractable()
    {
        interactions.AddDirectInteraction("Examine", this, InteractionTable.StringToAction["Examine"]);
        description = "nothing";
    }

    /// <summary>
    /// Releases the current interaction if it exists.
    /// </summary>
    private void ReleaseInteraction()
    {
        if (currentInteraction != null)
        {
            currentInteraction.Release();
        }
    }

    /// <summary>
    /// Invokes the current interaction onto the provided game object. Used primarily for Indirect actions using targets.
    /// </summary>
    /// <param name="target">Target game object.</param>
    private void InvokeInteraction(GameObject target)
    {
        // With no target, the goal falls back to the last mouse position the player acted on,
        // which indirect actions on empty ground rely on.
        Vector3 goal = target != null
            ? target.transform.position
            : Camera.main.GetComponent<MouseController>().LastInteractedMousePosition;
        // If the interaction can be done from here, it runs at once. Otherwise the unit walks
        // closer, and only if PathTo succeeds.
        if(interactions.IsInteractionPossible(currentInteraction, this.gameObject, goal))
        {
            currentInteraction.Invoke(target);
        }
        else
        {
            AbstractBehaviorController body = this.gameObject.GetComponent<AbstractBehaviorController>();
            if (body != null && body.PathTo(goal))
            {
                FloatingText positioning = (FloatingText)Instantiate(Camera.main.GetComponent<MouseController>().FloatText);
                positioning.Initialize(this.gameObject.transform.position, "Positioning", 2f);
                // The retry passes the interaction captured now, so queueing a new one later
                // cancels this wait.
                StartCoroutine(WaitToInteract(body, currentInteraction, target, goal));
            }
            else
            {
                FloatingText positioning = (FloatingText)Instantiate(Camera.main.GetComponent<MouseController>().FloatText);
                positioning.Initialize(this.gameObject.transform.position, "I am unable to " + currentInteraction.Text, 2f);
            }
        }
    }

    /// <summary>
    /// Waits until the body of the entity to be close enough to the target before invoking the interaction.
    /// </summary>
    /// <returns>The to interact.</returns>
    /// <param name="controller">Controller.</param>
    /// <param name="waitInteraction">Wait interaction.</param>
    /// <param name="target">Target.</param>
    /// <param name="goal">Goal.</param>
    public IEnumerator WaitToInteract(AbstractBehaviorController controller, Interaction waitInteraction, GameObject target, Vector2 goal)
    {
        // Distances are compared in squared form, so Range 2 means stopping within a squared
        // distance of 4. The loop also ends when currentInteraction changes, and then the newer
        // interaction is left to run alone.
        while(this.currentInteraction == waitInteraction && (goal.x - this.transform.position.x) * (goal.x - this.transform.position.x) +
            (goal.y  - this.transform.position.y) * (goal.y  - this.transform.position.y)  > waitInteraction.Range  * waitInteraction.Range)
        {
            // The distance is checked every quarter second rather than every frame.
            yield return new WaitForSeconds(.25f);
        }
        if (this.currentInteraction == waitInteraction)
        {
            controller.StopPathing();
            InvokeInteraction(target);
        }
    }

    /// <summary>
    /// Gets the handler.
    /// </summary>
    /// <returns>The handler.</returns>
    public InteractionHandler getHandler()
    {
        return interactions;
    }

    /// <summary>
    /// Plays a generic animation when the interactable is being accessed.
    /// </summary>
    /// <returns>The animation coroutine.</returns>
    /// <param name="animation">Animation.</param>
    /// <param name="duration">Duration.</param>
    private IEnumerator PlayAnimation(string animation, float duration)
    {
        Animator anim = GetComponentInChildren<Animator>(); 
        if (anim != null)
        {
            anim.SetBool(animation, true);
            yield return new WaitForSeconds(duration);
            anim.SetBool(animation, false);
        }
    }

    /// <summary>
    /// Waits for accessor to run.
    /// </summary>
    /// <returns>The for accessor to run.</returns>
    /// <param name="accessor">Accessor.</param>
    /// <param name="interaction">Interaction.</param>
    /// <param name="option">Option.</param>
    private IEnumerator WaitForAccessorToRun(AbstractInteractable accessor, Interaction interaction, string option)
    {
        // Calls is taken as a snapshot. If the accessor's Move interaction runs again, or is
        // replaced, waiting stops without acting.
        int calls = interaction.Calls;
        Debug.Log("Wait begin " + calls);
        while (calls == interaction.Calls && interaction == accessor.currentInteraction)
        {
            Debug.Log(interaction.Calls + " " + interaction.Text);
            // The accessor counts as arrived once it is within 3 world units, a fixed distance
            // separate from the interaction's Range.
            if (Vector3.Magnitude(accessor.gameObject.transform.position - this.gameObject.transform.position) < 3f)
            {
                currentInteraction = interactions.GetDirectInteraction(option);
                if (currentInteraction != null && (currentInteraction.Text == "Activate" || currentInteraction.Text == "Open"
                    || currentInteraction.Text == "Interact" || currentInteraction.Text == "Hack"))
                {
                    // Only these interaction texts play the accessor's Activate animation for 2
                    // seconds.
                    StartCoroutine(accessor.PlayAnimation("Activate", 2f));
                }
                Debug.Log("Wait exit");
                if (currentInteraction != null)
                {
                    InvokeInteraction(null);
                }
                break;
            }
            yield return new WaitForSeconds(.1f);
        }
        Debug.Log("Wait finish");
        yield return 0;
    }

    /// <summary>
    /// Specifies the direct interaction.
    /// </summary>
    /// <param name="option">Option.</param>
    /// <param name="accessor">Accessor.</param>
    public void DirectInteraction(string option, AbstractInteractable accessor)
    {
        if (accessor != null)
        {
            // Only an InteractableEntity can be sent walking. Any other non-null accessor makes
            // the call do nothing.
            if(accessor is InteractableEntity)
            {
                accessor.ReleaseInteraction();
                // The accessor first walks to this object using its own Move interaction, and this
                // object's option is carried out only after it gets there.
                accessor.IndirectInteraction("Move", this.gameObject);
                StartCoroutine(WaitForAccessorToRun(accessor, accessor.currentInteraction, option));
            }
        }
        else
        {
            currentInteraction = interactions.GetDirectInteraction(option);
            if (currentInteraction != null)
            {
                InvokeInteraction(null);
            }
        }
    }

    /// <summary>
    /// Specifies the indirect interaction.
    /// </summary>
    /// <param name="option">Option.</param>
    /// <param name="target">Target.</param>
    public void IndirectInteraction(string option, GameObject target)
    {
        // The previous interaction is released before a new one replaces it, so a stale coroutine
        // can't match currentInteraction.
        ReleaseInteraction();
        currentInteraction = interactions.GetIndirectInteraction(option, target == null ? null : target.GetComponent<GameTags>());
        if (currentInteraction != null)
        {
            InvokeInteraction(target);
        }
    }

    /// <summary>
    /// Gets the description.
    /// </summary>
    /// <returns>The description.</returns>
    public string getDescription()
    {
        return description;
    }

    /// <summary>
    /// Gets the indirect interaction names.
    /// </summary>
    /// <returns>The indirect interaction names.</returns>
    /// <param name="interactable">Interactable.</param>
    public List<string> GetIndirectInteractionNames(AbstractInteractable interactable)
    {
        List<AbstractInteractable> interactables = new List<AbstractInteractable>();
        interactables.Add(interactable);
        return GetIndirectInteractionNames(interactables);
    }

    /// <summary>
    /// Gets the direct interaction names.
    /// </summary>
    /// <returns>The direct interaction names.</returns>
    /// <param name="playerDirect">If set to <c>true</c> player direct.</param>
    public List<string> GetDirectInteractionNames(bool playerDirect)
    {
        List<string> ins;
        // When the request comes straight from the player and this object doesn't allow that, no
        // direct names are returned.
        if (!this.playerInteractable && playerDirect)
        {
            ins = new List<string>();

        }
        else
        {
            ins = interactions.GetDirectInteractionNames();
        }
        return ins;
    }

    /// <summary>
    /// Gets the indirect interaction names.
    /// </summary>
    /// <returns>The indirect interaction names.</returns>
    /// <param name="interactables">Interactables.</param>
    public List<string> GetIndirectInteractionNames(List<AbstractInteractable> interactables)
    {
        return interactions.GetIndirectInteractionNames(interactables);
    }
    



    /// <summary>
    /// Gets the indirect interactions for this object. 
    /// </summary>
    /// <returns>The indirect interactions.</returns>
    public List<string> GetAllIndirectInteractionNames()
    {
        return interactions.GetIndirectInteractionNames();
    }

    /// <summary>
    /// Gets the interaction names.
    /// </summary>
    /// <returns>The interaction names.</returns>
    /// <param name="interactables">Interactables.</param>
    /// <param name="playerDirect">If set to <c>true</c> player direct.</param>
    public List<string> getInteractionNames(List<AbstractInteractable> interactables, bool playerDirect)
    {
        List <string> ins;
        if (!this.playerInteractable && playerDirect)
        {
            ins = new List<string>();
        }
        else
        {
            ins = interactions.GetDirectInteractionNames();
        }
        ins.AddRange(interactions.GetIndirectInteractionNames(interactables));
        return ins;
    }


    /// <summary>
    /// Gets the indirect interactions.
    /// </summary>
    /// <returns>The indirect interactions.</returns>
    /// <param name="interactable">Interactable.</param>
    public List<Interaction> GetIndirectInteractions(AbstractInteractable interactable)
    {
        List<AbstractInteractable> interactables = new List<AbstractInteractable>();
        interactables.Add(interactable);
        return GetIndirectInteractions(interactables);
    }

    /// <summary>
    /// Gets the direct interactions.
    /// </summary>
    /// <returns>The direct interactions.</returns>
    /// <param name="playerDirect">If set to <c>true</c> player direct.</param>
    public List<Interaction> GetDirectInteractions(bool playerDirect)
    {
        if(playerDirect && !playerInteractable)
        {
            return new List<Interaction>();
        }
        return interactions.GetDirectInteractions();
    }

    /// <summary>
    /// Gets the indirect interactions.
    /// </summary>
    /// <returns>The indirect interactions.</returns>
    /// <param name="interactables">Interactables.</param>
    public List<Interaction> GetIndirectInteractions(List<AbstractInteractable> interactables)
    {
        return interactions.GetIndirectInteractions(interactables);
    }

    /// <summary>
    /// Gets the indirect interactions for this object. 
    /// </summary>
    /// <returns>The indirect interactions.</returns>
    public List<Interaction> GetAllIndirectInteractions()
    {
        return interactions.GetIndirectInteractions();
    }

    /// <summary>
    /// Gets all interactions.
    /// </summary>
    /// <returns>The interactions.</returns>
    /// <param name="playerDirect">If set to <c>true</c> player direct.</param>
    public List<Interaction> GetAllInteractions(bool playerDirect)
    {
        List <Interaction> ins;
        // Like GetDirectInteractions, direct interactions are left out only for a player request
        // on an object that doesn't allow it; the handler's list is copied before it is extended.
        if (playerDirect && !playerInteractable)
        {
            ins = new List<Interaction>();
        }
        else
        {
            ins = new List<Interaction>(interactions.GetDirectInteractions());
        }
        ins.AddRange(interactions.GetIndirectInteractions());
        return ins;
    }


    /// <summary>
    /// Gets the interactions.
    /// </summary>
    /// <returns>The interactions.</returns>
    /// <param name="interactables">Interactables.</param>
    /// <param name="playerDirect">If set to <c>true</c> player direct.</param>
    public List<Interaction> getInteractions(List<AbstractInteractable> interactables, bool playerDirect)
    {
        List<Interaction> ins;
        if (playerDirect && !playerInteractable)
        {
            ins = new List<Interaction>();
        }
        else
        {
            ins = new List<Interaction>(interactions.GetDirectInteractions());
        }
        ins.AddRange(interactions.GetIndirectInteractions(interactables));
        return ins;
    }

}
