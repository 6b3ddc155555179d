/*
 * Stun trap on a 2D trigger. Interactable colliders are tracked from enter to exit. While
 * TrapTriggered is false, a stay event stuns every tracked target on the opposing side through
 * TrapInteract with the Stun type, followed by a 5-second reset.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Trap to put these components into. 
/// </summary>
public class ActivateStunTrap : Trap 
{
	private void Start()
	{
		TrapType = Traps.Stun;
		TrapResetTime = 5;
	}
	
	private IEnumerator TrapReset(float waitTime)
	{
		TrapTriggered = true;
        yield return new WaitForSeconds(waitTime);
		TrapTriggered = false;
	}

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (IsTrapInteractable(coll))
        {
            if (!collList.Contains(coll))
                collList.Add(coll);
        }
    }

    void OnTriggerStay2D(Collider2D coll)
    {
        if (IsTrapInteractable(coll))
        {
                if (!TrapTriggered)
                {
                    for (int i = 0; i < collList.Count; i++)
                    {
                        if (IsValidTarget(collList[i]))
                        {
                            collList[i].gameObject.GetComponent<Avatar>().TrapInteract(TrapType, gameObject);
                            // With two valid targets inside, both are stunned in one pass, and two
                            // 5-second resets run side by side and end together.
                            StartCoroutine(TrapReset(TrapResetTime));
                        }
                    }
                }
        }
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        collList.Remove(coll);
    }
}
