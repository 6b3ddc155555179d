/*
 * Opens, closes and locks a door, and through its DoorTrigger sets which sides may path through
 * the linked waypoint. Open doors get a trigger collider that units pass through, and closed doors
 * get a solid one. Start needs the trigger registered first, which DoorTrigger does in its Awake,
 * run before any Start.
 */
using UnityEngine;
using System.Collections;

public class Door : MonoBehaviour {
	public bool isOpen;
	public bool isLocked;
	public bool Automatic;
	DoorTrigger doorTrigger;
	/// <summary>
	/// False only when the door carries both SquadMember and Enemy tags; while locked, such a
	/// one-sided door leaves enemies their access.
	/// </summary>
	bool neutral = true;

	public DoorTrigger Trigger { set { doorTrigger = value; } }

	void Start () {
		if(!Automatic) {
			if(GameTags.GameObjectHasTags(gameObject,GameTags.Tags.SquadMember,GameTags.Tags.Enemy)){
				neutral = false;
				if(!isOpen) {
					Close(null);
				} else {
					Open(null);
				}
			} else {
				if(!isOpen) {
					Close(null);
				}
				else
				{
					Open(null);
				}
			}
		}else{
			neutral = !GameTags.GameObjectHasTags(gameObject,GameTags.Tags.SquadMember,GameTags.Tags.Enemy);
			// Inverting first lets ToggleLocked flip it back, so the inspector lock state ends up
			// applied to access: true becomes false here, then ToggleLocked locks and sets it true
			// again.
			isLocked = !isLocked;
			ToggleLocked();
		}
	}

	/// <summary>
	/// Unlocked gives both sides access; locked gives enemies only on a one-sided door and nobody
	/// on a neutral one.
	/// </summary>
	public void CloseAccess () {
		if(!isLocked) {
			doorTrigger.ToggleAccess(true,true);
		}	else {
			if(!neutral) {
				// Like ToggleLocked, the Enemy tag decides the side that keeps access.
				if(GameTags.GameObjectHasTags(gameObject,GameTags.Tags.Enemy)) {
					doorTrigger.ToggleAccess(true,false);
				}else{
					doorTrigger.ToggleAccess(false,true);
				}
			} else {
				doorTrigger.ToggleAccess(false,false);
			}
		}
	}

	public void OpenAccess () {
		doorTrigger.ToggleAccess(true,true);
	}

	public void Close (GameObject obj) {
		Animator anim = gameObject.GetComponentInChildren<Animator>();
		if(anim != null) {
			anim.SetBool("Open",false);
		}
		// After 0.05 seconds this undoes any mirroring Open applied, restoring a positive x scale.
		StartCoroutine(FlipDirection());
		CloseAccess();
		isOpen = false;
		gameObject.collider2D.isTrigger = false;
	}

	IEnumerator FlipDirection () {
		yield return new WaitForSeconds (.05f);
		if(gameObject.transform.localScale.x < 0) {
			gameObject.transform.localScale = Vector3.Scale(gameObject.transform.localScale,new Vector3(-1,1,1));
		}
	}

	public void Open (GameObject obj) {
		Animator anim = gameObject.GetComponentInChildren<Animator>();
		if(anim != null) {
			anim.SetBool("Open",true);
		}
		// Mirrors the door on x when the opener is to its right; a null opener, as from Start,
		// leaves the scale alone.
		if(obj != null) {
			if(obj.transform.position.x > gameObject.transform.position.x) {
				gameObject.transform.localScale = Vector3.Scale(gameObject.transform.localScale,new Vector3(-1,1,1));
			}
		}
		if(gameObject.GetComponent<AudioEffect>()) {
			gameObject.GetComponent<AudioEffect>().PlayOneShotEffect(AudioEffect.OneShotSoundEffects.DoorOpen);
		}
		OpenAccess();
		isOpen = true;
		gameObject.collider2D.isTrigger = true;
	}

	public void ToggleDoor (bool manual, GameObject obj) {
		// Manual calls work only on non-automatic doors, while non-manual calls from DoorTrigger
		// act on every door. An open door closes whatever its lock state; a closed, locked door
		// stays shut.
		if(!Automatic && manual || !manual) {
			if(!neutral) {
				if(isOpen) {
					Close(obj);
				} else
				{
					if(!(GameTags.GameObjectHasTags(gameObject,GameTags.Tags.Enemy) && isLocked)) {
						if(!isOpen) {
							Open(obj);
						}
					}
				}
			} else {
				if(isOpen)
				{
					Close(obj);
				}else{
					if(!isLocked && !isOpen) {
						Open(obj);
					}
				}
			}
		}
	}

	public void ToggleLocked () {
		if(!neutral) {
			if(GameTags.GameObjectHasTags(gameObject,GameTags.Tags.Enemy)) {
				if(!isLocked) {
					// Without a registered trigger only the lock flag flips.
					if(doorTrigger) {
						doorTrigger.ToggleAccess(true,false);
					}
					isLocked = !isLocked;
				}
				else
				{
					if(doorTrigger) {
						doorTrigger.ToggleAccess(true,true);
					}
					isLocked = !isLocked;
				}
			} else {
				if(GameTags.GameObjectHasTags(gameObject,GameTags.Tags.SquadMember)) {
					if(!isLocked)
					{
						if(doorTrigger) {
							doorTrigger.ToggleAccess(false,true);
						}
						isLocked = !isLocked;
					}
					else
					{
						if(doorTrigger) {
							doorTrigger.ToggleAccess(true,true);
						}
						isLocked = !isLocked;
					}
				}
			}
		}else{
			if(!isLocked) {
				if(doorTrigger) {
					doorTrigger.ToggleAccess(false,false);
				}
				isLocked = !isLocked;
			} else {
				if(doorTrigger) {
					doorTrigger.ToggleAccess(true,true);
				}
				isLocked = !isLocked;
			}
		}
	}
}
