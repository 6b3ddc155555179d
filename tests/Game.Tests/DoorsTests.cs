/*
 * Builds a small Doors scene from a five-waypoint floor, with an automatic door, a locked neutral
 * door and a side door that carries both the squad and enemy tags. It also adds a one-second wait
 * point and a wait point tied to the automatic door, then drives a medic and an enemy walker
 * across the floor. The medic's run checks that it pauses at the wait point, is held at the door
 * while the door opens, arrives, and that the door shuts again. The walker shows an enemy getting
 * through the automatic door. The last part checks how locking decides which side may use each
 * door's waypoint.
 */
using UnityEngine;
using Xunit;

public class DoorsTests
{
	[Fact]
	public void J07_Doors () {
		SquadMember medic = null;
		Door automatic = null, neutral = null, side = null;
		GameObject wait = null;
		GameObject[] floor = null;
		SceneKit.Load("Doors", () => {
			floor = Squad.Floor(-6f, -2f, 2f, 6f, 10f);
			automatic = Squad.Door("AutoDoor", floor[2]);
			automatic.Automatic = true;
			floor[2].GetComponent<WaypointController>().EnabledForEnemy = false;
			neutral = Squad.Door("Door", floor[4]);
			neutral.isOpen = true;
			new GameObject("DoorUnlocker").AddComponent<DoorUnlocker>().Door = neutral;
			side = Squad.Door("SideDoor", floor[0]);
			side.isOpen = true;
			side.tag = GameTags.GameTag;
			side.gameObject.AddComponent<GameTags>().AssignedTags.AddRange(new[] { GameTags.Tags.SquadMember, GameTags.Tags.Enemy });
			wait = DemoScenes.Tagged("WaitPoint", new Vector3(-4f, 0f, 0f), GameTags.Tags.ActionPoint);
			DemoScenes.Box<BoxCollider2D>(wait, Vector2.one, true);
			wait.AddComponent<SpriteRenderer>();
			wait.AddComponent<WaitActionPointController>().WaitTime = 1f;
			GameObject doorWait = DemoScenes.Tagged("DoorWaitPoint", new Vector3(1f, 0f, 0f), GameTags.Tags.ActionPoint);
			DemoScenes.Box<BoxCollider2D>(doorWait, Vector2.one, true);
			doorWait.AddComponent<SpriteRenderer>();
			doorWait.AddComponent<DoorWaitActionPointController>().door = automatic;
			new GameObject("ActionManager").AddComponent<ActionManager>();
			medic = Squad.Member("Medic", new Vector3(-6f, 0f, 0f), Avatar.SquadClasses.Medic);
		});
		Host.Step();
		Assert.False(automatic.isOpen);
		Assert.False(wait.renderer.enabled);
		// The w key toggles whether the wait point is drawn: the first press shows it and the
		// second hides it again.
		Program.Execute("key w");
		Assert.True(wait.renderer.enabled);
		Program.Execute("key w");
		Assert.False(wait.renderer.enabled);

		medic.GetComponent<PlayerBehaviorController>().PathTo(new Vector3(5.5f, 0f, 0f));
		Host.Run(0.5f);
		float paused = medic.transform.position.x;
		// Half a second after setting off toward x = 5.5, the medic should be stopped near the
		// wait point at x = -4. The next half second leaves x unchanged because the point holds it
		// for its WaitTime of 1.
		Assert.InRange(paused, -5.2f, -3.2f);
		Host.Run(0.5f);
		Assert.Equal(paused, medic.transform.position.x);

		bool opened = false;
		int heldAtDoor = 0;
		// Steps until pathing ends, capped at 400 steps so a stuck medic cannot loop forever. A
		// step counts as held at the door when x did not change and lies between -1 and 1, near
		// the door wait point at x = 1.
		for (int i = 0; i < 400 && medic.GetComponent<PathfindingController>().CurrentlyPathing; i++) {
			float x = medic.transform.position.x;
			Host.Step();
			opened |= automatic.isOpen;
			if (x == medic.transform.position.x && x > -1f && x < 1f) heldAtDoor++;
		}
		// About 50 to 70 still steps are expected while the door opens, and the door must have
		// been seen open on at least one step.
		Assert.InRange(heldAtDoor, 50, 70);
		Assert.True(opened);
		Assert.Equal(5.5f, medic.transform.position.x, 1);
		// One step after the medic stops, the automatic door is expected to be closed again.
		Host.Step();
		Assert.False(automatic.isOpen);

		GameObject walker = SceneKit.Unit("Walker", new Vector3(3f, 0f, 0f), GameTags.Tags.Enemy, GameTags.Tags.Pathfinding);
		PathfindingController walk = walker.AddComponent<PathfindingController>();
		walk.UsedPathfindingList = PathfindingLists.Enemy;
		Assert.True(walk.PathTo(new Vector3(-1f, 0f, 0f), WaypointManager.GetDefaultAdjacencyList()));
		opened = false;
		float furthest = 3f;
		for (int i = 0; i < 120; i++) {
			Host.Step();
			opened |= automatic.isOpen;
			// furthest tracks the largest x the walker reaches; staying at 3 shows it did not pass
			// its start on any step while heading to -1.
			furthest = Mathf.Max(furthest, walker.transform.position.x);
		}
		Assert.True(opened);
		Assert.Equal(3f, furthest);
		Assert.Equal(-1f, walker.transform.position.x, 1);

		WaypointController neutralPoint = floor[4].GetComponent<WaypointController>();
		// The neutral door starts locked, and while it is locked its waypoint is closed to both
		// squad and enemies. One ToggleLocked opens the waypoint to both.
		Assert.True(neutral.isLocked);
		Assert.False(neutralPoint.EnabledForSquad || neutralPoint.EnabledForEnemy);
		neutral.ToggleLocked();
		Assert.True(neutralPoint.EnabledForSquad && neutralPoint.EnabledForEnemy);

		WaypointController sidePoint = floor[0].GetComponent<WaypointController>();
		// After one ToggleLocked the side door's waypoint is open to enemies only. Neither
		// ToggleDoor call from the medic leaves the door open or changes that split.
		side.ToggleLocked();
		Assert.True(sidePoint.EnabledForEnemy);
		Assert.False(sidePoint.EnabledForSquad);
		side.ToggleDoor(true, medic.gameObject);
		Assert.False(side.isOpen);
		Assert.True(sidePoint.EnabledForEnemy);
		Assert.False(sidePoint.EnabledForSquad);
		side.ToggleDoor(true, medic.gameObject);
		Assert.False(side.isOpen);
	}
}
