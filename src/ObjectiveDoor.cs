/*
 * Drives a door that animates open or shut, switches its collider between solid and trigger, and
 * tells an ODoorTrigger, set through Trigger, what access to allow via ToggleAccess. The door
 * starts locked, and Update unlocks and opens it once Requirement completes. Doors tagged
 * SquadMember or Enemy are not neutral, and their locked access and toggle rules depend on that
 * tag. Open, Close, OpenAccess and CloseAccess use doorTrigger without a null check, so Trigger
 * must be set before Start calls them.
 */
using System.Collections;
using UnityEngine;

public class ObjectiveDoor : MonoBehaviour
{
	public bool isOpen;
	public AbstractObjective Requirement;
	public bool Automatic;

	private ODoorTrigger doorTrigger;
	private bool isLocked = true;
	private bool neutral = true;

	public ODoorTrigger Trigger
	{
		set { this.doorTrigger = value; }
	}

	void Update()
	{
		// ToggleLocked clears isLocked here, so this fires only once; Requirement must be
		// assigned.
		if (Requirement.isComplete && isLocked)
		{
			ToggleLocked();
			Open(null);
		}
	}

	void Start()
	{
		if (Automatic)
		{
			// Flipping to unlocked first makes ToggleLocked lock the door again and push locked
			// access. Because neutral is still true at this point, the result is
			// ToggleAccess(false, false) with isLocked true.
			this.isLocked = !this.isLocked;
			ToggleLocked();
		}
		else
		{
			if(GameTags.GameObjectHasTags(gameObject, GameTags.Tags.SquadMember, GameTags.Tags.Enemy))
			{
				neutral = false;
				if (isOpen)
				{
					Open(null);
				}
				else
				{
					Close(null);
				}
			}
			else
			{
				if (isOpen)
				{
					Open(null);
				}
				else
				{
					Close(null);
				}
			}
		}
	}

	public void CloseAccess()
	{
		if (!isLocked)
		{
			doorTrigger.ToggleAccess(true, true);
			return;
		}
		
		if (!neutral)
		{
			if (GameTags.GameObjectHasTags(gameObject, GameTags.Tags.SquadMember))
			{
				doorTrigger.ToggleAccess(false, true);
			}
			else
			{
				doorTrigger.ToggleAccess(true, false);
			}
		}
		else
		{
			doorTrigger.ToggleAccess(false, false);
		}
	}

	public void OpenAccess()
	{
		doorTrigger.ToggleAccess(true, true);
	}

	public void Close(GameObject obj)
	{
		Animator anim = gameObject.GetComponentInChildren<Animator>();
		// Animator may be null because of objective doors that don't need animation.
		if (anim != null)
		{
			anim.SetBool("Open", false);
		}

		StartCoroutine(FlipDirection());

		CloseAccess();
		isOpen = false;
		gameObject.collider2D.isTrigger = false;
	}

	/// <summary>
	/// After 0.05 seconds, mirrors a negative x scale back to positive, undoing the flip that Open
	/// may apply.
	/// </summary>
	IEnumerator FlipDirection()
	{
		yield return new WaitForSeconds(0.05f);

		if (gameObject.transform.localScale.x < 0)
		{
			gameObject.transform.localScale = Vector3.Scale(gameObject.transform.localScale, new Vector3 (-1, 1, 1));
		}
	}

	public void Open(GameObject obj)
	{
		Animator anim = gameObject.GetComponentInChildren<Animator>();
		if (anim != null)
		{
			anim.SetBool("Open", true);
		}

		if (obj != null)
		{
			// Mirrors the door horizontally when the opener stands to its right.
			if (obj.transform.position.x > gameObject.transform.position.x)
			{
				gameObject.transform.localScale = Vector3.Scale(gameObject.transform.localScale, new Vector3 (-1, 1, 1));
			}
		}

		OpenAccess();
		isOpen = true;
		gameObject.collider2D.isTrigger = true;
	}

	public void ToggleDoor(bool manual, GameObject obj)
	{
		// Manual toggles are ignored on Automatic doors; non-manual calls always go through.
		if (!Automatic || !manual)
		{
			if (!neutral)
			{
				// A locked door tagged Enemy refuses to toggle, while other non-neutral doors
				// toggle even when locked.
				if (GameTags.GameObjectHasTags(gameObject, GameTags.Tags.Enemy) && isLocked)
				{
					return;
				}

				if (isOpen)
				{
					Close(obj);
				}
				else if (!isOpen)
				{
					Open(obj);
				}
			}
			else
			{
				if (isLocked)
				{
					return;
				}

				if (isOpen)
				{
					Close(obj);
				}
				else if (!isOpen)
				{
					Open(obj);
				}
			}
		}
	}

	public void ToggleLocked()
	{
		// Each branch flips isLocked and pushes the access for the new state; unlocking grants
		// (true, true) in every branch.
		if (!neutral)
		{
			if (GameTags.GameObjectHasTags(gameObject, GameTags.Tags.Enemy))
			{
				if (isLocked == false)
				{
					if (doorTrigger) doorTrigger.ToggleAccess(true, false);
					isLocked = !isLocked;
				}
				else
				{
					if (doorTrigger) doorTrigger.ToggleAccess(true, true);
					isLocked = !isLocked;
				}
			}
			else if (GameTags.GameObjectHasTags(gameObject, GameTags.Tags.SquadMember))
			{
				if (isLocked == false)
				{
					if (doorTrigger) doorTrigger.ToggleAccess(false, true);
					isLocked = !isLocked;
				}
				else
				{
					if (doorTrigger) doorTrigger.ToggleAccess(true, true);
					isLocked = !isLocked;
				}
			}
		}
		else if (isLocked == false)
		{
			if (doorTrigger) doorTrigger.ToggleAccess(false, false);
			isLocked = !isLocked;
		}
		else
		{
			if (doorTrigger) doorTrigger.ToggleAccess(true, true);
			isLocked = !isLocked;
		}
	}
}
