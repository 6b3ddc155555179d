/// <summary>
/// The waypoint list a PathfindingController walks: the squad's or the enemies'.
/// </summary>
public enum PathfindingLists {
	Squad,
	Enemy
}
