/*
 * Checks that an ObjectiveDoor stays shut and closes its waypoint until the KillObjective it
 * requires is complete, and then opens. The scene has a three-point floor, a guard tracked by the
 * objective, and a door with an ODoorTrigger on the middle waypoint. The test runs the host,
 * checks the closed state, kills the guard, and checks the open state.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ObjectiveDoorsTests
{
	[Fact]
	public void J08_ObjectiveDoors () {
		ObjectiveDoor door = null;
		WaypointController point = null;
		Enemy guard = null;
		SceneKit.Load("ObjectiveDoors", () => {
			GameObject[] floor = Squad.Floor(0f, 4f, 8f);
			point = floor[1].GetComponent<WaypointController>();
			guard = SceneKit.Unit("Guard", new Vector3(20f, 0f, 0f), GameTags.Tags.Enemy).AddComponent<Enemy>();
			ObjectiveManager manager = new GameObject("ObjectiveManager").AddComponent<ObjectiveManager>();
			manager.ObjectiveMenuText = new GameObject("Menu").AddComponent<tk2dTextMesh>();
			manager.ObjectivePanelText = new GameObject("Panel").AddComponent<tk2dTextMesh>();
			KillObjective kill = DemoScenes.Tagged("Kill", Vector3.zero, GameTags.Tags.Objective).AddComponent<KillObjective>();
			kill.TrackedTargets = new List<Avatar> { guard };
			door = DemoScenes.Box<BoxCollider2D>(new GameObject("VaultDoor"), new Vector2(1f, 2f), false).gameObject.AddComponent<ObjectiveDoor>();
			door.transform.position = floor[1].transform.position;
			door.Requirement = kill;
			ODoorTrigger trigger = door.gameObject.AddComponent<ODoorTrigger>();
			trigger.Door = door.gameObject;
			// The trigger gets the same middle waypoint that point reads, so the asserts on point
			// show the access the door sets.
			trigger.WaypointController = floor[1];
		});
		Host.Run(1f);
		Assert.False(door.isOpen);
		Assert.False(point.EnabledForSquad || point.EnabledForEnemy);

		// Once the 200 damage kills the guard, the objective should complete within the next
		// second, and the door should turn into a trigger and reopen the waypoint to both sides.
		guard.ApplyDamage(200, null);
		Host.Run(1f);
		Assert.True(door.isOpen);
		Assert.True(door.collider2D.isTrigger);
		Assert.True(point.EnabledForSquad && point.EnabledForEnemy);
	}
}
