/*
 * Reports complete once its per-second countdown of Time has ended.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TimeObjective : AbstractObjective
{
	public float Time;
	
	public override void Init()
	{
		
	}
	
	public override bool IsObjectiveComplete ()
	{	

		if( this.status == ObjectiveStatus.incomplete)
		{
			// Countdown sets status to validation before its first yield, so later polls do not
			// start a second countdown.
			this.StartCoroutine(Countdown());
			return false;
		}
		
		if (this.status == ObjectiveStatus.validation)
		{
			return false;
		}
		
		if (isComplete == false)
		{			
			isComplete = true;
		}
		
		return isComplete;
	}
	
	IEnumerator Countdown()
	{
		// A Time of 3 runs four one-second ticks and ends at -1; a negative start completes at
		// once.
		while(Time >= 0)
		{
			this.status = ObjectiveStatus.validation;
			yield return new WaitForSeconds(1);
			Time--;
		}
		
		this.status = ObjectiveStatus.complete;
	}

}
