using System;

public class PathfindingListsUtil
{
    /// <summary>
    /// Gets whether the pathfindingController is enabled for the type of the waypoint
    /// </summary>
    /// <param name="pathfindingController">pathfindingController to check</param>
    /// <param name="waypoint">waypoint to check</param>
    /// <returns>whether the pathfindingController is enabled for this type</returns>
    public static bool EnabledForType(PathfindingController pathfindingController, AbstractWaypoint waypoint)
    {
        // Any list value other than Squad or Enemy throws, and this is called inside the search
        // loop.
        switch (pathfindingController.UsedPathfindingList)
        {
            case PathfindingLists.Squad:
                return waypoint.EnabledForSquad;
            case PathfindingLists.Enemy:
                return waypoint.EnabledForEnemy;
            default:
                throw new Exception("Unimplemented case for PathfindingLists -- " + pathfindingController.UsedPathfindingList);
        }
    }

    /// <summary>
    /// gets whether the given waypoint is enabled for a group
    /// </summary>
    /// <param name="waypoint">waypoint to check</param>
    /// <returns>boolean array of whether the waypoint is enabled for each waypoint type.</returns>
    public static bool[] IsEnabledForType(AbstractWaypoint waypoint)
    {
        // Index 0 is for the squad and index 1 is for enemies; ToggleForType uses the same order.
        bool[] returnBool = new bool[2] {false, false};
        if (waypoint.EnabledForSquad)
        {
            returnBool[0] = true;
        }
        if (waypoint.EnabledForEnemy)
        {
            returnBool[1] = true;
        }
        return returnBool;
    }

    /// <summary>
    /// toggles the enabled state of the waypoint
    /// </summary>
    /// <param name="option">option to set</param>
    /// <param name="waypoint">waypoint to modify</param>
    public static void ToggleForType(int option, AbstractWaypoint waypoint)
    {
        // 0 means squad only, 1 means enemy only, 2 means both, and any other value turns the
        // waypoint off for both.
        switch (option)
        {
            case 0:
                waypoint.EnabledForSquad = true;
                waypoint.EnabledForEnemy = false;
                break;
            case 1:
                waypoint.EnabledForSquad = false;
                waypoint.EnabledForEnemy = true;
                break;
            case 2:
                waypoint.EnabledForSquad = true;
                waypoint.EnabledForEnemy = true;
                break;
            default:
                waypoint.EnabledForSquad = false;
                waypoint.EnabledForEnemy = false;
                break;
        }
    }
}
