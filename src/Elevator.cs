/*
 * Carries the squad between paired elevators. Squad colliders inside the trigger are tracked in a
 * set, and once that set holds SquadSize members, StartElevator runs a sequence with one second
 * between steps. The sequence stops their pathing, opens and reorders this elevator, and teleports
 * the members and the camera. It then opens and reorders the destination and restores pathing
 * there. Both elevators are flagged busy while it runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Elevator : MonoBehaviour {
	public float TopCameraBound;
	public float BottomCameraBound;
	public float RightCameraBound;
	public float LeftCameraBound;
	public GameObject destinationElevator;
	public bool Disabled = false;
	bool ElevatorTriggered = false;
	public GameObject camera;
	/// <summary>
	/// Holds only SquadMember-tagged colliders, added on enter and removed on exit; teleported
	/// members join the destination's set through its own trigger.
	/// </summary>
	protected HashSet<Collider2D> collSet = new HashSet<Collider2D>();

	void Start () {
	
	}

	/// <summary>
	/// Flagging the destination too keeps StartElevator on either end from starting a second run
	/// until the destination has re-enabled movement.
	/// </summary>
	IEnumerator ElevatorSequence () {
		if(!Disabled){
			ElevatorTriggered = true;
			destinationElevator.gameObject.GetComponent<Elevator>().ElevatorTriggered = true;
			StopMovement();
			StartElevatorAnimation();
			yield return new WaitForSeconds(1);
			MoveToBackground();
			yield return new WaitForSeconds(1);
			Teleport();
			destinationElevator.gameObject.GetComponent<Elevator>().StartElevatorAnimation();
			yield return new WaitForSeconds(1);
			destinationElevator.gameObject.GetComponent<Elevator>().MoveToForeground();
			yield return new WaitForSeconds(1);
			destinationElevator.gameObject.GetComponent<Elevator>().EnableMovement();
			ElevatorTriggered = false;
			destinationElevator.gameObject.GetComponent<Elevator>().ElevatorTriggered = false;
		}
	}

	void OnTriggerEnter2D (Collider2D coll) {
		if(GameTags.GameObjectHasTags(coll.gameObject,GameTags.Tags.SquadMember)) {
			collSet.Add(coll);
		}
	}

	void OnTriggerExit2D (Collider2D coll) {
		if(GameTags.GameObjectHasTags(coll.gameObject,GameTags.Tags.SquadMember)) {
			collSet.Remove(coll);
		}
	}

	/// <summary>
	/// Returns true as soon as the count equals SquadSize, so with SquadSize 2 it returns at the
	/// second member, even when three are in the set. SquadSize 0 never matches, since counting
	/// starts at one.
	/// </summary>
	bool correctAmountOfSquadAvailable () {
		int squadCount = 0;
		foreach(Collider2D coll in collSet) {
			if(GameTags.GameObjectHasTags(coll.gameObject,GameTags.Tags.SquadMember)) {
				squadCount++;
				Debug.Log(squadCount);
				if(squadCount == Constants.instance.SquadSize) {
					return true;
				}
			}
		}
		return false;
	}

	public void Teleport () {
		if(!Disabled){
			// Members keep their own z. The camera goes to z -9 and gets this elevator's bound
			// fields, not the destination's, copied into EdgePan.
			Vector3 targetDestination = new Vector3(destinationElevator.transform.position.x,destinationElevator.transform.position.y);
			foreach(Collider2D coll in collSet) {
				if(coll.gameObject.transform.GetComponent<GameTags>().Tag(GameTags.Tags.SquadMember)){
					coll.gameObject.transform.position = new Vector3(targetDestination.x,targetDestination.y,coll.gameObject.transform.position.z);
				}
			}
			targetDestination = new Vector3(destinationElevator.transform.position.x,destinationElevator.transform.position.y,-9);
			if(camera != null) {
				camera.gameObject.transform.position = targetDestination;
				camera.gameObject.GetComponent<EdgePan>().TopCameraBound = TopCameraBound;
				camera.gameObject.GetComponent<EdgePan>().BottomCameraBound = BottomCameraBound;
				camera.gameObject.GetComponent<EdgePan>().RightCameraBound = RightCameraBound;
				camera.gameObject.GetComponent<EdgePan>().LeftCameraBound = LeftCameraBound;
			}
		}
	}

	public void ToggleUsable () {
		Disabled = !Disabled;
	}

	public void StartElevator () {
		if(!ElevatorTriggered && correctAmountOfSquadAvailable()) {
			StartCoroutine(ElevatorSequence());
		}
	}

	public void StartElevatorAnimation () {
		if(gameObject.GetComponent<AudioEffect>()) {
			gameObject.GetComponent<AudioEffect>().PlayOneShotEffect(AudioEffect.OneShotSoundEffects.ElevatorBellRing);
		}
		Animator anim = gameObject.GetComponentInChildren<Animator>();
		if(anim != null) {
			anim.SetBool("Open",true);
		}
	}

	public void MoveToBackground () {
		// Order 10 draws these sprites above sprites with lower orders; MoveToForeground's -150
		// puts them below.
		SpriteRenderer[] srs = gameObject.GetComponentsInChildren<SpriteRenderer>();
		for(int i = 0; i < srs.Length; i++) {
			srs[i].sortingOrder = 10;
		}
		Animator anim = gameObject.GetComponentInChildren<Animator>();
		if(anim != null) {
			anim.SetBool("Open",false);
		}
	}

	public void MoveToForeground () {
		SpriteRenderer[] srs = gameObject.GetComponentsInChildren<SpriteRenderer>();
		for(int i = 0; i < srs.Length; i++) {
			srs[i].sortingOrder = -150;
		}
		Animator anim = gameObject.GetComponentInChildren<Animator>();
		if(anim != null) {
			anim.SetBool("Open",false);
		}
	}

	/// <summary>
	/// Each collider in the set must carry a PathfindingController.
	/// </summary>
	public void StopMovement () {
		foreach(Collider2D coll in collSet) {
			coll.GetComponent<PathfindingController>().StopPathing();
			coll.GetComponent<PathfindingController>().PathfindingEnabled = false;
		}
	}

	/// <summary>
	/// Called on the destination, so it reaches the members that have entered its trigger since the
	/// teleport.
	/// </summary>
	public void EnableMovement () {
		foreach(Collider2D coll in collSet) {
			coll.GetComponent<PathfindingController>().PathfindingEnabled = true;
		}
	}
}
