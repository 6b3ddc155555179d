using UnityEngine;

/// <summary>
/// A waypoint which allows pathing on/off of.
/// </summary>
public class LadderWaypoint : AbstractWaypoint
{
	public LadderWaypoint(WaypointController controller) : base(controller) {}

	public LadderWaypoint(LadderWaypoint original) : base(original) {}

	public LadderWaypoint(Vector3 position, bool enabledForSquad, bool enabledForEnemy) : base(position, enabledForSquad, enabledForEnemy)
	{
	}

	/// <summary>
	/// Disables pathfinding and starts climbing when the next waypoint is a ladder
	/// </summary>
	public override void WaypointStartTraverseAction(GameObject pathingGameObject, AbstractWaypoint nextWaypoint)
	{
		if (nextWaypoint != null && nextWaypoint.Controller != null && nextWaypoint.Controller.WaypointType == WaypointType.Ladder)
		{
			var controller = pathingGameObject.GetComponent<PathfindingController>();

			if (controller!= null)
				controller.PathfindingEnabled = false;

			var anim = pathingGameObject.GetComponentInChildren<Animator>();
			if (anim != null)
				anim.SetBool("Climb", true);
		}
	}

	/// <summary>
	/// Restores enemy movement after climbing
	/// </summary>
	public override void WaypointEndTraverseAction(GameObject pathingGameObject, AbstractWaypoint previousWaypoint)
	{
		if (previousWaypoint != null && previousWaypoint.Controller != null && previousWaypoint.Controller.WaypointType == WaypointType.Ladder)
		{
			var controller = pathingGameObject.GetComponent<PathfindingController>();

			if (controller != null)
				controller.PathfindingEnabled = true;

			var anim = pathingGameObject.GetComponentInChildren<Animator>();
			if (anim != null)
				anim.SetBool("Climb", false);
		}
	}

	/// <summary>
	/// Clones this waypoint.
	/// </summary>
	public override AbstractWaypoint Clone()
	{
		return new LadderWaypoint(this);
	}
}
