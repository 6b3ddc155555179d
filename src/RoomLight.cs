/*
 * Holds a room's light flag. On each trigger-stay step it flips any overlapping LightState whose
 * lit state disagrees, so objects inside match the room.
 */
using UnityEngine;

public class RoomLight : MonoBehaviour {

	public bool LightEnabled = true;
	
	public void OnTriggerStay2D (Collider2D other){
		if(other.gameObject.GetComponent<LightState>() != null){
			if(LightEnabled && !other.gameObject.GetComponent<LightState>().IsLit){
				other.gameObject.GetComponent<LightState>().ToggleLighting();
			}else if(!LightEnabled && other.gameObject.GetComponent<LightState>().IsLit){
				other.gameObject.GetComponent<LightState>().ToggleLighting();
			}
		}
	}
    /// <summary>
    /// Only flips the flag. Overlapping objects follow on their next trigger-stay callback.
    /// </summary>
    public void Toggle()
    {
        if (LightEnabled)
        {

            LightEnabled = false;
        }
        else {

            LightEnabled = true;
        }
    
    }
}
