using System.Collections.Generic;
using UnityEngine;

public class WaypointController : MonoBehaviour
{
	public List<GameObject> AdjacentWaypoints;
	public WaypointType WaypointType;
	public bool					EnabledForSquad;
	public bool					EnabledForEnemy;

	/// <summary>
	/// Built in Awake, or on first use when another object's Awake asks first.
	/// </summary>
	private AbstractWaypoint waypoint;
	public bool ConsiderForLinepoints = true;
	
	/// <summary>
	/// Gets the AbstractWaypoint built from this WaypointController.
	/// </summary>
	public AbstractWaypoint Waypoint
	{
		get
		{
			if (waypoint == null)
				Awake();
			return waypoint;
		}
	}

	/// <summary>
	/// Make sure our object has its AbstractWaypoint ready to go on bootup.
	/// </summary>
	protected void Awake()
	{
		if (waypoint == null)
			waypoint = WaypointFactory.MakeWaypoint(this);
	}
	
	public void OnDrawGizmos()
	{
		foreach (GameObject adjacentObject in AdjacentWaypoints)
		{
			WaypointController controller = adjacentObject.GetComponent<WaypointController>();

			// Adjacency must go both ways; a link that goes only one way is logged every time
			// gizmos are drawn.
			if (!controller.AdjacentWaypoints.Contains(gameObject))
			{
				Debug.LogException(new System.Exception(gameObject.name + " has " + adjacentObject.name + "in its adjacency list but not the other way around."));
			}

			Gizmos.color = Color.gray;
			Gizmos.DrawLine(gameObject.transform.position, adjacentObject.transform.position);
		}
	}
}
