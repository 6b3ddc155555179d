/*
 * Objective that completes once any tracked Avatar comes within range of this object. After that,
 * isComplete stays true.
 */
using UnityEngine;
using System.Collections.Generic;

public class LocationObjective : AbstractObjective {
	
	public List<Avatar> TrackedTargets;
	public float RequiredDistance;


	public override void Init(){}
	
	private bool inRange(Avatar target){
        // Compares the squared 2D distance, ignoring z, with RequiredDistance itself, so a value
        // of 9 means a radius of 3 units.
        if (Vector2.SqrMagnitude((Vector2)((target.gameObject.transform.position) - transform.position)) <= RequiredDistance)
        {
            return true;
        }
        return false;
	}
	
	public override bool IsObjectiveComplete(){
		bool isPlayerInRange = false;
        if (TrackedTargets != null)
        {
			// Stops at the first target in range. A null or empty list never completes the
			// objective.
			for(int i = 0; i < TrackedTargets.Count; i++)
            {
                if (inRange(TrackedTargets[i]))
                {
                    isPlayerInRange = true;
                    break;
                }
            }
        }
            if (isPlayerInRange)
            {
                isComplete = true;
            }
            return isComplete;
	}
}
