/*
 * Objective that completes once every tracked Avatar is destroyed or dead. Each check removes such
 * targets from TrackedTargets.
 */
using UnityEngine;
using System.Collections.Generic;

public class KillObjective : AbstractObjective {
	public List<Avatar> TrackedTargets;

    public override void Init(){}

	public override bool IsObjectiveComplete(){
        if (TrackedTargets != null)
        {
			// Walks backward, so removing an entry never skips one that has not been checked yet.
			for(int i = TrackedTargets.Count - 1; i >= 0 ; i--)
            {
                if (TrackedTargets[i] == null || TrackedTargets[i].Dead)
                {

                    TrackedTargets.Remove(TrackedTargets[i]);
                } 
            }
        }  
            // A null or emptied list completes the objective. Nothing here resets isComplete, so
            // completion sticks.
            if (TrackedTargets == null || TrackedTargets.Count == 0)
            {
                isComplete = true;
            }

            return isComplete;
	}
}
