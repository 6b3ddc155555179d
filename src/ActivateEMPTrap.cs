/*
 * Turns a 2D trigger into an EMP trap. Colliders whose Avatar is ITrapInteractable are kept in the
 * base class collList between enter and exit. On a stay event while the trap is idle, every
 * tracked target on the opposing side gets TrapInteract with the EMP type, and the trap then stays
 * triggered for 8 seconds.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Trap to put these components into. 
/// </summary>
public class ActivateEMPTrap : Trap 
{
    private void Start()
	{
		TrapType = Traps.EMP;
		TrapResetTime = 8;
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
                            // The loop never rechecks TrapTriggered, so every valid target in this
                            // pass is hit and each one starts its own reset.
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
