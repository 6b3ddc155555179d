/*
 * While the linked door is closed, makes each entering object idle for WaitTime seconds and
 * records it. That object is then not stopped again until RecurranceDelay seconds of UTC
 * wall-clock time pass. Entering objects need a PlayerBehaviorController.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class DoorWaitActionPointController : AbstractActionPointController {
	public Door door;
	public float WaitTime = 1;
	public float RecurranceDelay = 2;
	
	private Dictionary<GameObject, DateTime> enterList = new Dictionary<GameObject, DateTime> ();

	public override void OnTriggerEnter2D(Collider2D collider) {
		var go = collider.gameObject;

		if(!door.isOpen && !enterList.ContainsKey(go)) {
			DateTime now = DateTime.Now.ToUniversalTime();
			enterList.Add (go, now);
			go.GetComponent<PlayerBehaviorController>().Idle(WaitTime);
		}
	}
	
	public void Update() {
		// Expired entries are collected into a list first, because removing from a dictionary
		// while enumerating it throws.
		var removeList = 
			enterList.Where (d => DateTime.Now.ToUniversalTime().Subtract(d.Value).TotalSeconds > RecurranceDelay).ToList(); 
		
		// For example, with RecurranceDelay 2, an object entering at 0 s can be stopped again
		// after just over 2 s.
		foreach(var remove in removeList) {
			enterList.Remove(remove.Key);
		}
	}
}
