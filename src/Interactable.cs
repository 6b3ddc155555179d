using UnityEngine;
using System;

public class Interactable : MonoBehaviour {
    public interactableTypes type;				//Which type of interactable this object is
	public enum interactableTypes
    {
		None,
		Object,
		Entity,
		Enemy,
		SquadMember,
		Door,
		Light,
		Trap,
		Elevator,
		Controller,
		Trigger,
		Linked
	};

    /*
     * Awake - Adds appropriate script based on the interactable type
     */
	void Awake() {

		//Interactable squad members
		if(type == interactableTypes.SquadMember){
			gameObject.AddComponent<InteractableSquad>();
		}
		//Interactable door
		else if(type == interactableTypes.Door){
			gameObject.AddComponent<InteractableDoor>();
			} 
		//Interactable elevator
		else if(type == interactableTypes.Elevator){
			gameObject.AddComponent<InteractableElevator>();
		}
		//Interactable light
		else if(type == interactableTypes.Light){
			gameObject.AddComponent<InteractableLight>();
		}
		//Interactable trap
		else if(type == interactableTypes.Trap){
			gameObject.AddComponent<InteractableTrap>();
		}
		//Interactable entity 
		else if(type == interactableTypes.Entity){
			gameObject.AddComponent<InteractableEntity>();
		}
		//Complex scripts which are not part of the functionality of the interaction system
		else if(type == interactableTypes.Trigger){
			// Trigger and Linked are never added here automatically. They only log a message when
			// the script is missing.
			if(!(gameObject.GetComponent<InteractableTrigger>())){
				Debug.Log("Special Interactable 'trigger'. Add the script manually.");
			}
		}
		else if(type == interactableTypes.Linked){
			if(!(gameObject.GetComponent<LinkedInteractable>())){
				Debug.Log("Special Interactable 'linked'. Add the script manually.");
			}
		}
	}
}
