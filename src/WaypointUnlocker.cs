/*
 * One second after Start, enables the assigned WaypointController for the squad, if one is set and
 * this object is still active in the hierarchy.
 */
using UnityEngine;
using System.Collections;

public class WaypointUnlocker : MonoBehaviour
{
    //The waypoint that has to be unlocked.
    public WaypointController point;

    private void Start()
    {
        StartCoroutine(DelayStart());
    }

    private IEnumerator DelayStart()
    {
        yield return new WaitForSeconds(1);
		if(point != null && gameObject.activeInHierarchy)
            point.EnabledForSquad = true;
    }
}
