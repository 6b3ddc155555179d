using System;
using System.Collections.Generic;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What the editor does for a test scene: a one-scene world to load, a camera rig and moving units.
/// </summary>
static class SceneKit
{
	/// <summary>Runs the example's commands in turn.</summary>
	public static void Play (params string[] commands) {
		foreach (string command in commands) Program.Execute(command);
	}

	/// <summary>The example's command that puts the mouse over a world position.</summary>
	public static string MouseAt (Vector3 at) {
		return string.Format(System.Globalization.CultureInfo.InvariantCulture, "mouse {0} {1}", at.x, at.y);
	}

	/// <summary>The open radial menu's button with this label, or null.</summary>
	public static UI_Rad_ContextElem Button (string label) {
		foreach (GameObject g in GameObject.FindGameObjectsWithTag(GameTags.GameTag)) {
			UI_Rad_ContextElem elem = g.GetComponent<UI_Rad_ContextElem>();
			if (elem != null && elem.text == label) return elem;
		}
		return null;
	}

	public static void Load (string name, Action build) {
		Host.Reset();
		Host.AddScene(name, build);
		Application.LoadLevel(name);
	}

	/// <summary>The main camera with the MouseController the interactions read, and the UI_Manager it finds.</summary>
	public static GameObject Rig (Vector3 position) {
		GameObject ui = new GameObject("UI_Manager");
		ui.AddComponent<UI_Mgr>().blackScreen = ui.AddComponent<tk2dSprite>();
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.transform.position = position;
		cam.AddComponent<Camera>();
		cam.AddComponent<MouseController>();
		return cam;
	}

	/// <summary>A moving unit: a Rigidbody2D without gravity and a trigger box.</summary>
	public static GameObject Unit (string name, Vector3 position, params GameTags.Tags[] tags) {
		GameObject go = DemoScenes.Tagged(name, position, tags);
		go.AddComponent<Rigidbody2D>().gravityScale = 0f;
		DemoScenes.Box<BoxCollider2D>(go, Vector2.one, true);
		return go;
	}
}

static class Squad
{
	/// <summary>The WaypointManager, then waypoints in a row at y 0, each linked to its neighbours.</summary>
	public static GameObject[] Floor (params float[] xs) {
		new GameObject("WaypointManager").AddComponent<WaypointManager>();
		GameObject[] points = new GameObject[xs.Length];
		for (int i = 0; i < xs.Length; i++) {
			points[i] = DemoScenes.Tagged("Waypoint" + i, new Vector3(xs[i], 0f, 0f), GameTags.Tags.Waypoint);
			points[i].AddComponent<SpriteRenderer>();
			WaypointController controller = points[i].AddComponent<WaypointController>();
			controller.EnabledForSquad = controller.EnabledForEnemy = true;
		}
		for (int i = 0; i < xs.Length; i++) {
			if (i > 0) points[i].GetComponent<WaypointController>().AdjacentWaypoints.Add(points[i - 1]);
			if (i < xs.Length - 1) points[i].GetComponent<WaypointController>().AdjacentWaypoints.Add(points[i + 1]);
		}
		return points;
	}

	/// <summary>A door standing on a waypoint, with the DoorTrigger that keeps the waypoint's access.</summary>
	public static Door Door (string name, GameObject waypoint) {
		Door door = DemoScenes.Box<BoxCollider2D>(new GameObject(name), new Vector2(1f, 2f), false).gameObject.AddComponent<Door>();
		door.transform.position = waypoint.transform.position;
		DoorTrigger trigger = door.gameObject.AddComponent<DoorTrigger>();
		trigger.Door = door.gameObject;
		trigger.WaypointController = waypoint;
		return door;
	}

	public static SquadMember Member (string name, Vector3 position, Avatar.SquadClasses squadClass) {
		GameObject go = SceneKit.Unit(name, position, GameTags.Tags.SquadMember, GameTags.Tags.Selectable, GameTags.Tags.Pathfinding);
		go.AddComponent<SpriteRenderer>();
		SquadMember member = go.AddComponent<SquadMember>();
		member.SquadMemberClass = squadClass;
		go.AddComponent<PathfindingController>().UsedPathfindingList = PathfindingLists.Squad;
		go.AddComponent<GunController>().Bullet = DemoScenes.Bullet("Bullet", true);
		go.AddComponent<PlayerBehaviorController>();
		return member;
	}

	public static Enemy Guard (string name, Vector3 position) {
		GameObject go = SceneKit.Unit(name, position, GameTags.Tags.Enemy, GameTags.Tags.Pathfinding);
		go.AddComponent<SpriteRenderer>();
		Enemy guard = go.AddComponent<Enemy>();
		go.AddComponent<PathfindingController>().UsedPathfindingList = PathfindingLists.Enemy;
		go.AddComponent<GunController>().Bullet = DemoScenes.Bullet("HostileBullet", false);
		go.AddComponent<EnemyBehaviorController>();
		return guard;
	}
}
