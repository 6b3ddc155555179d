/*
 * Half a second after Start, toggles the assigned Door's lock once, if a door is set and this
 * object is still active.
 */
using UnityEngine;
using System.Collections;

public class DoorUnlocker : MonoBehaviour
{
    //The door that has to be unlocked.
    public Door Door;

    private void Start()
    {
        StartCoroutine(DelayStart());
    }

    private IEnumerator DelayStart()
    {
        yield return new WaitForSeconds(.5f);
		if(Door != null && gameObject.activeInHierarchy)
        	Door.ToggleLocked();
    }
}
