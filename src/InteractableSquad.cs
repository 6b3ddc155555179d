/*
 * Sets up a squad member's interaction menu from its class when the component wakes. Awake reads
 * the SquadMember and Avatar on the same object and adds one class ability. Direct abilities run
 * without a target, and indirect ones receive the clicked target. It then adds an indirect Fire
 * interaction aimed at Enemy-tagged objects. The ability callbacks forward to
 * SquadMember.ActivateAbility and return no interrupt, so releasing them does nothing.
 */
using UnityEngine;

public class InteractableSquad : InteractableEntity
{
	private SquadMember member;

	public InteractableSquad()
	{
		description = "Friendly Unit";
		interactions.SetDefaultIndirectInteraction("Move");
	}

	private void Awake()
	{
		member = gameObject.GetComponent<SquadMember>();
		avatar = gameObject.GetComponent<Avatar>();

		// At most one class ability is added; a class not listed in these branches gets only Fire.
		if (member.SquadMemberClass == Avatar.SquadClasses.Medic)
		{
			interactions.AddDirectInteraction("Heal", "heal", this, DirectSquadAbility);
		}
		else if (member.SquadMemberClass == Avatar.SquadClasses.Sniper)
		{
			interactions.AddIndirectInteraction("EMP", "emp", this, IndirectSquadAbility);
		}
		else if (member.SquadMemberClass == Avatar.SquadClasses.Soldier)
		{
			interactions.AddDirectInteraction("SHIELD", "shield", this, DirectSquadAbility);
		}
		else if (member.SquadMemberClass == Avatar.SquadClasses.Hacker)
		{
			// Remote Hack uses the shared RHack action and only applies to Hackable-tagged
			// targets, unlike the other abilities, which call back into this component.
			interactions.AddIndirectInteraction("Remote Hack", "remHack", this, GameTags.Tags.Hackable, InteractionTable.StringToAction["RHack"]);
		}
		else if (member.SquadMemberClass == Avatar.SquadClasses.Scout)
		{
			interactions.AddDirectInteraction("Stealth", "stealth", this, DirectSquadAbility);
		}

		// The range comes from the avatar read above, so the avatar assignment must come first;
		// the shared Fire action returns a StopFiring interrupt that Release later runs.
		interactions.AddIndirectInteraction(new Interaction(InteractionTable.StringToAction["Fire"], this, GameTags.Tags.Enemy, "Fire", avatar.Range, false, false, "", "attack"));
	}

	private InteractionTable.Interrupt Hide(GameObject source, GameObject target)
	{
		StartCoroutine(Wait(1f));
		source.GetComponent<Avatar>().Detectable = false;
		return CancelHide;
	}

	private void CancelHide(GameObject source)
	{
		StartCoroutine(Wait(.5f));
		avatar.Detectable = true;
	}

	private System.Collections.IEnumerator Wait(float time)
	{
		yield return new WaitForSeconds(time);
	}

	/// <summary>
	/// Returning null leaves the interaction with no pending interrupt, so Release has nothing to
	/// undo.
	/// </summary>
	private InteractionTable.Interrupt DirectSquadAbility(GameObject source, GameObject target)
	{
		member.ActivateAbility();
		return null;
	}

	private InteractionTable.Interrupt IndirectSquadAbility(GameObject source, GameObject target)
	{
		member.ActivateAbility(target);
		return null;
	}
}
