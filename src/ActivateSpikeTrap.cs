/*
 * Spike trap that hits each tracked opposing-side target on stay events while idle. For every hit
 * it fires the Trigger parameter on all child Animators, then locks for 2 seconds. It also drops
 * tracked colliders whose objects have been deactivated.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Trap to put these components into. 
/// </summary>
public class ActivateSpikeTrap : Trap 
{
	private void Start()
	{
		TrapType = Traps.Spike;
		TrapResetTime = 2;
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
    /// <summary>
    /// Scratch buffer for colliders to drop. It is filled during the loop and emptied after it, so
    /// collList is never shortened while it is being indexed.
    /// </summary>
    List<Collider2D> deadStuff = new List<Collider2D>();
	
    void OnTriggerStay2D(Collider2D coll)
    {
        if (IsTrapInteractable(coll))
        {
			if(!TrapTriggered)
			{
					for(int i=0; i<collList.Count; i++)
					{
						if(IsValidTarget(collList[i]))
						{
							collList[i].gameObject.GetComponent<Avatar>().TrapInteract(TrapType, gameObject);
							Debug.Log(collList[i]);
							Animator[] animators = gameObject.GetComponentsInChildren<Animator>();
							for (int j = 0; j < animators.Length; j++)
							{
								animators[j].SetTrigger("Trigger");
							}
							StartCoroutine(TrapReset(TrapResetTime));
						}
                        // This check runs for every entry, valid target or not. Pruning only
                        // happens on passes where the trap was idle.
                        if (!collList[i].gameObject.activeSelf)
                            deadStuff.Add(collList[i]);
					}

            for (int i = 0; i < deadStuff.Count; i++)
                collList.Remove(deadStuff[i]);
            deadStuff.Clear();
			}
        }
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        collList.Remove(coll);

    }
}
