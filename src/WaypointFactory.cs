/*
 * Maps a WaypointController's WaypointType to the matching waypoint subclass, built from that
 * controller's values.
 */
using System;
using UnityEngine;

public class WaypointFactory
{
    public static AbstractWaypoint MakeWaypoint(WaypointController controller)
    {
        switch (controller.WaypointType)
        {
            case WaypointType.Default:
                return new DefaultWaypoint(controller);
            case WaypointType.Ladder:
                return new LadderWaypoint(controller);
            default:
                // Unknown types log and return null, so the controller's Waypoint getter tries to
                // build it again on each read.
                Debug.LogError(new Exception("WaypointController " + controller.gameObject.name + " tried to create a non-existant WaypointType."));
                return null;
        }
    }
}
