/*
 * Keeps the interactable colliders inside the field in collList. While the field is not triggered,
 * a stay event sends the EMP interaction to every valid listed unit and starts the one-second
 * TrapReset cooldown. Leaving the field clears the unit's Disabled flag.
 */
using UnityEngine;
using System.Collections;

public class ActivateEMPField : Trap  {
	
	void Start () 
	{
		TrapType = Traps.EMPField;
		TrapResetTime = 1f;
	}
	
	IEnumerator TrapReset(float waitTime)
	{
		TrapTriggered = true;
		yield return new WaitForSeconds(waitTime);
		TrapTriggered = false;
	}
	
	void OnTriggerEnter2D(Collider2D coll)
	{
		if (IsTrapInteractable(coll) && !collList.Contains(coll))
		{
			collList.Add(coll);
		}
	}
	
	void OnTriggerStay2D(Collider2D coll)
	{
		if (IsTrapInteractable(coll) && !TrapTriggered)
		{
			// A stay event from any one listed unit hits every valid unit in the list, not only
			// the one reporting.
			for(int i = 0; i < collList.Count; i++)
			{
				if (IsValidTarget(collList[i]))
				{
					collList[i].gameObject.GetComponent<Avatar>().TrapInteract(TrapType, gameObject);
					StartCoroutine(TrapReset(TrapResetTime));
				}
			}
		}
	}
	
	void OnTriggerExit2D(Collider2D coll)
	{
		if (IsTrapInteractable(coll))
		{
			coll.gameObject.GetComponent<Avatar>().Disabled = false;
		}
		collList.Remove(coll);
	}

}
