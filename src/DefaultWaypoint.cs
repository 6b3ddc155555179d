using UnityEngine;

/// <summary>
/// A normal waypoint, just a dot in the map with no special abilities.
/// </summary>
public class DefaultWaypoint : AbstractWaypoint
{
	/// <summary>
	/// Plain walking waypoint; it uses the base walk animation and facing without changes.
	/// </summary>
	public DefaultWaypoint(WaypointController controller) : base(controller) {}

	public DefaultWaypoint(DefaultWaypoint original) : base(original) {}

	public DefaultWaypoint(Vector3 position, bool enabledForSquad, bool enabledForEnemy) : base(position, enabledForSquad, enabledForEnemy)
	{
	}

	/// <summary>
	/// Clones this waypoint.
	/// </summary>
	public override AbstractWaypoint Clone()
	{
		// Goes through the controller constructor, so the clone takes the flags from the
		// controller again.
		return new DefaultWaypoint(this);
	}
}
