using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// All traps should have this component attached!!!
/// </summary>

public abstract class Trap : MonoBehaviour
{
    public enum Traps
    {
        Spike,
        ElectricField,
        AtomizeField,
        Alarm,
        Stun,
        Poison,
        EMP,
        EMPField,
        PoisonField,

    }
	
    /// <summary>
    /// Set by each subclass in Start and passed to Avatar.TrapInteract, which picks the effect from
    /// it.
    /// </summary>
    protected Traps TrapType;
    public bool TrapTriggered = false;
    protected float TrapResetTime = 2;

    /// <summary>
    /// Colliders currently inside the trigger, filled on enter and emptied on exit; every listed
    /// collider carries an Avatar.
    /// </summary>
    protected List<Collider2D> collList = new List<Collider2D>();

    protected bool IsTrapInteractable(Collider2D coll)
    {
        if (coll.gameObject.transform.GetComponent<Avatar>() as ITrapInteractable != null)
            return true;
        else return false;
    }

    /// <summary>
    /// A trap only hits the opposing side: SquadMember targets for an Enemy-tagged trap, Enemy
    /// targets for a SquadMember-tagged trap. An untagged trap hits nothing.
    /// </summary>
    protected bool IsValidTarget(Collider2D coll)
    {
        if (GameTags.GameObjectHasTags(coll.gameObject, GameTags.Tags.SquadMember) &&
            GameTags.GameObjectHasTags(gameObject, GameTags.Tags.Enemy))
        {
            return true;
        } 
        else if (GameTags.GameObjectHasTags(coll.gameObject, GameTags.Tags.Enemy) &&
            GameTags.GameObjectHasTags(gameObject, GameTags.Tags.SquadMember))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Switches the side the trap belongs to
    /// </summary>
    public void ToggleHacked()
    {
        // Flipping the trap's side tag reverses which targets IsValidTarget accepts from then on.
        Utils.SwitchSide(gameObject.GetComponent<GameTags>());
    }

    /// <summary>
    /// Lets an avatar be dropped from tracking without waiting for OnTriggerExit2D.
    /// </summary>
    public void RemoveObject(GameObject avatar)
    {
        collList.Remove(avatar.collider2D);
    }
}
