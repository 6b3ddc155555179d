/*
 * Completes once every tracked Avatar is within range of this object; a null or empty list counts
 * as in range. With a nonzero Completion_Delay it starts VerifyCompletion instead, unless status
 * is already confirmation.
 */
using UnityEngine;
using System.Collections.Generic;

public class SquadLocationObjective : AbstractObjective
{
	public List<Avatar> TrackedTargets;
	public float RequiredDistance;
	
	public override void Init()
	{

	}	
	private bool inRange(Avatar target)
	{
		// The squared distance is compared with RequiredDistance as it is, so a 3-unit radius
		// needs RequiredDistance 9.
		if( Vector2.SqrMagnitude(target.gameObject.transform.position - this.transform.position) <= RequiredDistance )
		{
			return true;
		}
		return false;
	}
	
	public override bool IsObjectiveComplete ()
	{	
		if (!isComplete )
		{
			if (this.status != ObjectiveStatus.validation && this.status != ObjectiveStatus.complete)
			{
				bool TargetInRange = true;
				
				if (TrackedTargets != null)
				{
					for(int i = 0; i < TrackedTargets.Count; i++)
					{				
						if(inRange(TrackedTargets[i]) == false)
						{
							TargetInRange = false;
							break;
						}
					}
				}
				
				if( TargetInRange)
				{
					if (Completion_Delay != 0 && this.status != ObjectiveStatus.confirmation)
					{
						this.StartCoroutine(VerifyCompletion());
					}
					else
					{
						isComplete = true;
					}
				}
			}
		}
		
		return isComplete;
	}

}
