/*
 * Makes each entering object that has a PlayerBehaviorController idle for WaitTime seconds through
 * its AbstractBehaviorController. That object is then ignored until RecurranceDelay seconds of UTC
 * wall-clock time have passed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class WaitActionPointController : AbstractActionPointController {
	public float WaitTime = 1;
	public float RecurranceDelay = 2;

	private Dictionary<GameObject, DateTime> enterList = new Dictionary<GameObject, DateTime> ();

	public override void OnTriggerEnter2D(Collider2D collider) {
		var go = collider.gameObject;

		// Objects without a PlayerBehaviorController are never recorded, so they are neither idled
		// nor tracked.
		if(!enterList.ContainsKey(go) && go.GetComponent<PlayerBehaviorController>() != null) {
			DateTime now = DateTime.Now.ToUniversalTime();
			enterList.Add (go, now);
			if(go.GetComponent<AbstractBehaviorController>() != null) {
				go.GetComponent<AbstractBehaviorController>().Idle(WaitTime);
			}
		}
	}

	/// <summary>
	/// Runs every frame and drops entries older than RecurranceDelay, copying them to a list first,
	/// since removing from a dictionary while enumerating it throws.
	/// </summary>
	public void Update() {
		var removeList = 
			enterList.Where (d => DateTime.Now.ToUniversalTime().Subtract(d.Value).TotalSeconds > RecurranceDelay).ToList(); 
		
		foreach(var remove in removeList) {
			enterList.Remove(remove.Key);
		}
	}
}
