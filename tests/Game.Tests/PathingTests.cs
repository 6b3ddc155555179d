/*
 * Checks waypoint pathfinding: waypoints closed to one side, ladder links, a timed idle during a
 * patrol, and chasing a target that moves. Point and Link add single waypoints and two-way
 * adjacency next to a Squad.Floor row. The tests issue moves through the behaviour controllers and
 * step the host, sampling positions each step where an assert depends on motion partway along a
 * path.
 */
using UnityEngine;
using Xunit;

public class PathingTests
{
	static GameObject Point (string name, float x, float y, WaypointType type) {
		GameObject point = DemoScenes.Tagged(name, new Vector3(x, y, 0f), GameTags.Tags.Waypoint);
		point.AddComponent<SpriteRenderer>();
		WaypointController controller = point.AddComponent<WaypointController>();
		controller.EnabledForSquad = controller.EnabledForEnemy = true;
		controller.WaypointType = type;
		return point;
	}

	static void Link (GameObject a, GameObject b) {
		a.GetComponent<WaypointController>().AdjacentWaypoints.Add(b);
		b.GetComponent<WaypointController>().AdjacentWaypoints.Add(a);
	}

	[Fact]
	public void J03_ClosedWaypointsAndLadders () {
		SquadMember medic = null;
		Enemy guard = null;
		GameObject[] floor = null;
		SceneKit.Load("Pathing", () => {
			// The ladder waypoint at (12, 0) links to a ladder top at (12, 4), which leads on to
			// the upper floor at (16, 4). The guard must climb to reach (15, 4).
			GameObject top = Point("LadderTop", 12f, 4f, WaypointType.Ladder);
			GameObject upper = Point("UpperFloor", 16f, 4f, WaypointType.Default);
			floor = Squad.Floor(0f, 4f, 8f, 12f);
			floor[3].GetComponent<WaypointController>().WaypointType = WaypointType.Ladder;
			Link(top, floor[3]);
			Link(top, upper);
			// The waypoint at x 4 is closed to the squad only. That is why the medic, later sent
			// to x 10, is expected to stay at x 1, while the enemy guard walks past it.
			floor[1].GetComponent<WaypointController>().EnabledForSquad = false;
			medic = Squad.Member("Medic", new Vector3(1f, 0f, 0f), Avatar.SquadClasses.Medic);
			guard = Squad.Guard("Guard", new Vector3(3f, 0f, 0f));
			guard.GetComponent<EnemyBehaviorController>().AggroRadius = 0;
		});
		Host.Step();
		PathfindingController legs = guard.GetComponent<PathfindingController>();
		guard.GetComponent<EnemyBehaviorController>().PathTo(new Vector3(15f, 4f, 0f));
		bool climbing = false;
		for (int i = 0; i < 300; i++) {
			Host.Step();
			// A climb is recorded on any step where pathfinding is off and the guard is above the
			// floor.
			climbing |= !legs.PathfindingEnabled && guard.transform.position.y > 0.5f;
		}
		Assert.True(climbing);
		Assert.True(legs.PathfindingEnabled);
		Assert.Equal(new Vector2(15f, 4f), (Vector2)guard.transform.position);

		medic.GetComponent<PlayerBehaviorController>().PathTo(new Vector3(10f, 0f, 0f));
		Host.Run(1f);
		Assert.Equal(1f, medic.transform.position.x, 2);

		// A patrol paused by a timed idle patrols on afterwards.
		PathfindingController patrol = medic.GetComponent<PathfindingController>();
		patrol.PatrolTo(new Vector3(3f, 0f, 0f), WaypointManager.GetDefaultAdjacencyList());
		Host.Run(0.2f);
		medic.GetComponent<PlayerBehaviorController>().Idle(0.3f);
		// lowest is reset whenever the medic gets back near x 3, so it holds the minimum since the
		// last arrival. A value below 2 shows the patrol carried on back toward its start after
		// the idle.
		float lowest = 3f;
		for (int i = 0; i < 120; i++) {
			Host.Step();
			if (medic.transform.position.x > 2.9f) lowest = 3f;
			lowest = Mathf.Min(lowest, medic.transform.position.x);
		}
		Assert.True(lowest < 2f);
	}

	[Fact]
	public void J04_ChaseFollowsAMovingTarget () {
		SquadMember medic = null;
		Enemy guard = null;
		SceneKit.Load("Chase", () => {
			Squad.Floor(0f, 10f, 20f, 30f);
			medic = Squad.Member("Medic", new Vector3(0f, 0f, 0f), Avatar.SquadClasses.Medic);
			guard = Squad.Guard("Guard", new Vector3(10f, 0f, 0f));
			guard.GetComponent<EnemyBehaviorController>().AggroRadius = 0;
		});
		Host.Step();
		medic.GetComponent<PlayerBehaviorController>().ShootWithPathing(guard.gameObject);
		Host.Run(0.5f);
		guard.transform.position = new Vector3(25f, 0f, 0f);
		Host.Run(6f);
		// The guard jumps to x 25. The range expects the medic to follow it there and stop short
		// of it while still shooting.
		Assert.InRange(medic.transform.position.x, 21.9f, 25f);
		Assert.True(medic.GetComponent<GunController>().IsShooting);
	}
}
