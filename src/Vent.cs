/*
 * Teleports scout squad members between paired vents. Entering scouts are tracked in collSet, and
 * the first one starts VentSequence. That sequence marks both vents triggered, moves every tracked
 * scout to the destination vent's x and y with pathfinding paused, and clears both flags after
 * five seconds. The shared flag stops arrivals at the destination vent from sending scouts
 * straight back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Vent : MonoBehaviour {

	public GameObject destinationVent;
	private bool VentTriggered = false;
	protected HashSet<Collider2D> collSet = new HashSet<Collider2D>();
	
	// Use this for initialization
	void Start () {
	
	}
	
	IEnumerator VentSequence(){
		VentTriggered = true;
		
		//Set the VentTriggered value on the other vent
		destinationVent.gameObject.GetComponent<Vent>().VentTriggered = true;
		//Teleport the scouts
		Teleport();
        // Both flags stay set for five seconds, so neither vent of the pair can fire again in that
        // time.
        yield return new WaitForSeconds(5.0f);

        //Set the VentTriggered value on the other vent
        destinationVent.gameObject.GetComponent<Vent>().VentTriggered = false;
		VentTriggered = false;
	}
	
	void OnTriggerEnter2D(Collider2D coll){
		// Only scouts are tracked, and only one entering while the pair is idle starts a sequence.
		if(GameTags.GameObjectHasTags(coll.gameObject, GameTags.Tags.SquadMember)){
			if(coll.gameObject.GetComponent<SquadMember>().SquadMemberClass == Avatar.SquadClasses.Scout){
				collSet.Add(coll);
				if(!VentTriggered){
					StartCoroutine(VentSequence());
				}
			}
		}

	}
	
	void OnTriggerExit2D(Collider2D coll){
		if(GameTags.GameObjectHasTags(coll.gameObject, GameTags.Tags.SquadMember)){
			if(coll.gameObject.GetComponent<SquadMember>().SquadMemberClass == Avatar.SquadClasses.Scout){
				collSet.Remove(coll);
			}
		}
	}
	
	
	public void Teleport(){
		Vector3 to = new Vector3(destinationVent.transform.position.x, destinationVent.transform.position.y);
		DisableMovement();
		
		foreach(Collider2D coll in collSet){
            if (coll.gameObject.GetComponent<SquadMember>().SquadMemberClass == Avatar.SquadClasses.Scout){
                // Keeps each scout's own z and takes only x and y from the destination.
                coll.gameObject.transform.position = new Vector3(to.x, to.y, coll.gameObject.transform.position.z);
            }
		}
		
		EnableMovement();
	}
	
	/// <summary>
	/// Every collider in collSet needs a PathfindingController. Pathing is stopped and disabled for
	/// the move, then re-enabled by EnableMovement.
	/// </summary>
	public void DisableMovement(){
		foreach(Collider2D coll in collSet)
		{
			coll.GetComponent<PathfindingController>().StopPathing();
			coll.GetComponent<PathfindingController>().PathfindingEnabled = false;
		}
	}
	
	public void EnableMovement(){
		foreach(Collider2D coll in collSet)
		{
			coll.GetComponent<PathfindingController>().PathfindingEnabled = true;
		}
	}

	void Update () {
	
	}
}
