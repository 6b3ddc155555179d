using UnityEngine;

public class ActivateAtomizeField : Trap  {
	
	void Start ()
	{
		TrapType = Traps.AtomizeField;
	}
	
	void OnTriggerEnter2D(Collider2D coll)
	{
		// collList keeps each interacting collider once, so units staying inside are hit every
		// physics step.
		if (IsTrapInteractable(coll) && !collList.Contains(coll))
		{
			collList.Add(coll);
		}
	}
	
	void OnTriggerStay2D(Collider2D coll)
	{
		if (IsTrapInteractable(coll) && !TrapTriggered)
		{
			// Stay comes once per unit inside, so each call hits only the unit it reports.
			for(int i = 0; i < collList.Count; i++)
			{
				if (collList[i] == coll && IsValidTarget(collList[i]))
				{
					collList[i].gameObject.GetComponent<Avatar>().TrapInteract(TrapType, gameObject);
				}
			}
		}
	}
	
	void OnTriggerExit2D(Collider2D coll)
	{
		if (IsTrapInteractable(coll))
		{
			collList.Remove(coll);
		}
	}
}
