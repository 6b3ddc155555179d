/// <summary>
/// The kinds of waypoint WaypointFactory makes.
/// </summary>
public enum WaypointType {
	Default,
	Ladder
}
