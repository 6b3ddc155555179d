using System.Linq;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the shared waypoint graph that pathfinding reads.
/// </summary>
public class WaypointManager : MonoBehaviour
{
	// Waypoint graph: each waypoint mapped to the waypoints adjacent to it.
	private static Dictionary<AbstractWaypoint, List<AbstractWaypoint>> AdjacencyList;
	public static List<GameObject> Waypoints;

    public bool GraphEnabled;

	/// <summary>
	/// Returns initial waypoint configuration.
	/// </summary>
	public static Dictionary<AbstractWaypoint, List<AbstractWaypoint>> GetDefaultAdjacencyList()
	{
		return AdjacencyList;
	}

	/// <summary>
	/// Returns a copy of the initial waypoint configuration.
	/// </summary>
	public static Dictionary<AbstractWaypoint, List<AbstractWaypoint>> GetCloneOfDefaultAdjacencyList()
	{
		return CloneAdjacencyList(AdjacencyList);
	}

	/// <summary>
	/// Makes a clone of the given dictionary.
	/// </summary>
	public static Dictionary<AbstractWaypoint, List<AbstractWaypoint>> CloneAdjacencyList(Dictionary<AbstractWaypoint, List<AbstractWaypoint>> adjacencyList)
	{
		// Clones every key and neighbour separately. Equality by position keeps the copied entries
		// matching each other.
		return adjacencyList.ToDictionary(
			keyValuePair => keyValuePair.Key.Clone(),
			keyValuePair => keyValuePair.Value.Select(obj => obj.Clone()).ToList());
	}

	/// <summary>
	/// Builds AdjacencyList from the tagged waypoint objects and hides them.
	/// </summary>
	public void Awake()
	{
		AdjacencyList = new Dictionary<AbstractWaypoint, List<AbstractWaypoint>>();

		Waypoints = GameTags.GetGameObjectsWithTags(new[] { GameTags.Tags.Waypoint });

		if (Waypoints != null)
		{
			foreach (GameObject theGameObject in Waypoints)
			{
				var adjacent = theGameObject.GetComponent<WaypointController>().AdjacentWaypoints;
				// Waypoint builds the waypoint here when its controller has not woken yet.
				AdjacencyList.Add(theGameObject.GetComponent<WaypointController>().Waypoint, adjacent.Select(otherWaypoint => otherWaypoint.GetComponent<WaypointController>().Waypoint).ToList());
                theGameObject.renderer.enabled = false;
            }
		}
	}
    
    public void Update()
	{
        if(Input.GetKeyDown(KeyCode.W))
        {
            this.GraphEnabled = !this.GraphEnabled;
            // Throws if Waypoints is null, which Awake allows.
            foreach(GameObject theGameObject in Waypoints)
            {
                theGameObject.renderer.enabled = this.GraphEnabled;
            }
            Debug.Log((GraphEnabled ? "DISPLAYING" : "DISABLING") + " WAYPOINT GRAPH");
        }
    }
}
