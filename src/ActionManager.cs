/*
 * Gathers every object tagged as an action point into a static list at Awake and hides their
 * renderers, then lets the W key toggle all of them visible or hidden each frame.
 * IntersectingActionPoint searches that same list. The list is null until an ActionManager's Awake
 * has run, and each later Awake replaces it with a fresh list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ActionManager : MonoBehaviour {
	public static List<AbstractActionPointController> ActionPoints;

	public bool GraphEnabled;

	public void Awake() {
		var actionPoints = GameTags.GetGameObjectsWithTags (GameTags.Tags.ActionPoint);
		ActionManager.ActionPoints = new List<AbstractActionPointController> ();
		foreach(var actionPoint in actionPoints) {
			ActionManager.ActionPoints.Add(actionPoint.GetComponent<AbstractActionPointController>());
			actionPoint.renderer.enabled = false;
		}
	}

	public void Update () {
		if (Input.GetKeyDown (KeyCode.W)){
			GraphEnabled = !GraphEnabled;
			Debug.Log((GraphEnabled ? "DISPLAYING" : "DISABLING") + " ACTIONPOINT GRAPH");
		}

		// Visibility is reapplied every frame, so a renderer switched on elsewhere is forced back
		// to match GraphEnabled.
		foreach (var actionPoint in ActionManager.ActionPoints) {
			actionPoint.gameObject.renderer.enabled = GraphEnabled;
		}
	}

	public static AbstractActionPointController IntersectingActionPoint(Vector3 location, float distance) {
		// FirstOrDefault returns the first point in list order that lies strictly within distance,
		// not the nearest one, and returns null when none does.
		return ActionManager.ActionPoints.FirstOrDefault (actionPoint => (actionPoint.gameObject.transform.position - location).magnitude < distance);
	}
}
