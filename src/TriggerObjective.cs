/*
 * Drops each tracked InteractableTrigger once it is Enabled and completes when none remain, so a
 * null or empty list completes on the first poll.
 */
using UnityEngine;
using System.Collections.Generic;

public class TriggerObjective : AbstractObjective
{
	public List<InteractableTrigger> TrackedTargets;
	
	public override void Init()
	{
		
	}
	
	public override bool IsObjectiveComplete ()
	{	
		if (TrackedTargets != null)
		{
			// Iterating backwards keeps each removal from skipping the next entry.
			for(int i = TrackedTargets.Count - 1; i >= 0; i--)
			{				
				if (TrackedTargets[i].Enabled)
				{
					TrackedTargets.Remove(TrackedTargets[i]);
				}
			}
		}
			
		if (TrackedTargets == null || TrackedTargets.Count == 0)
		{
			isComplete = true;
		}
		
		return isComplete;
	}
}
