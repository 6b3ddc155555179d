/*
 * Base class for objectives. Subclasses implement Init and IsObjectiveComplete and set isComplete,
 * which Complete exposes as read-only.
 */
using UnityEngine;
using System.Collections;

public abstract class AbstractObjective : MonoBehaviour {

	public bool isComplete = false;
	public bool Primary = false;
	public string Name;
	public string Description;
	public string ShortDescription;
	public float Completion_Delay;
    public int Objective_Group = -1;
	protected ObjectiveStatus status = ObjectiveStatus.incomplete;
	
	public AbstractObjective[] NextObjectives;
    // Use this for initialization
    void Start () 
    {
	
	}

    public bool Complete {
        get{
            return isComplete;
        }
    }
	/// <summary>
	/// Must be run with StartCoroutine. It waits Completion_Delay seconds, sets status to
	/// confirmation, and sets isComplete only if the subclass check passes at that moment.
	/// </summary>
	protected IEnumerator VerifyCompletion()
	{
		yield return new WaitForSeconds(Completion_Delay);
		status = ObjectiveStatus.confirmation;
		if(IsObjectiveComplete())
		{
			isComplete = true;
		}
	}

	public abstract bool IsObjectiveComplete();
	public abstract void Init();

	protected enum ObjectiveStatus
	{
		incomplete,
		validation,
		confirmation,
		complete
	}
}
