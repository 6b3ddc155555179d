/*
 * Logs an alarm when a valid target enters while the trap is untriggered, then sets TrapTriggered
 * for TrapResetTime (six seconds), so later entries are ignored until it clears.
 */
using UnityEngine;
using System.Collections;

public class ActivateAlarmTrap : Trap  {
	
	void Start () 
	{
		TrapType = Traps.Alarm;
		TrapResetTime = 6f;
	}
	
	IEnumerator TrapReset(float waitTime)
	{
		TrapTriggered = true;
		yield return new WaitForSeconds(waitTime);
		TrapTriggered = false;
	}
	
	void OnTriggerEnter2D(Collider2D coll)
	{
		if (IsTrapInteractable(coll) && IsValidTarget(coll) && !TrapTriggered)
		{
			Debug.Log("ALARM ACTIVATED!!!!");
			StartCoroutine(TrapReset(TrapResetTime));
		}
	}
}
