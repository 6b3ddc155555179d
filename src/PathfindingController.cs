using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Moves this object along a waypoint path one frame at a time; the graph passed in is cloned
/// before it is changed, so the shared graph is never altered here.
/// </summary>
public class PathfindingController : MonoBehaviour
{
	public enum MoveBehavior
	{
		Idle,
		PathToPoint,
		Patrol
	}

	/// <summary>
	/// World-unit tolerance for arriving at a waypoint and for widening a segment's bounding box
	/// when testing whether a point lies on it.
	/// </summary>
	private const float DistanceLeniency = 0.2f;

	public PathfindingLists UsedPathfindingList;
	public bool PathfindingEnabled = true;
	public float Speed = 5f;

	public bool CurrentlyPathing;

	private MoveBehavior Option = MoveBehavior.Idle;
	private MoveBehavior resumeOption = MoveBehavior.PathToPoint;
	private Path currentPath;
	private float idleTime;

	public void Update()
	{
		// Idle is checked after pathing, so a path that finishes this frame through StopPathing is
		// already Idle when the timer check runs.
		if (currentPath != null)
		{
			// Path or Patrol pathfinding behaviors
			if (Option == MoveBehavior.PathToPoint || Option == MoveBehavior.Patrol)
			{
				PathIteration();
			}
		}

		// Idle Behavior
		if (Option == MoveBehavior.Idle)
		{
			// A zero idleTime means idling with no end; only a positive time counts down and then
			// resumes pathing.
			if (idleTime > 0)
			{
				idleTime -= Time.deltaTime;

				// The switch happens only once the timer goes below zero, so a countdown landing
				// exactly on zero stays idle until the next call sets a time.
				if (idleTime < 0)
				{
					Option = resumeOption;
					idleTime = 0;
					PathfindingEnabled = true;
				}
			}
		}
	}

	/// <summary>
	/// Does nothing while PathfindingEnabled is false, so a timed idle or a ladder climb cannot be
	/// cancelled here.
	/// </summary>
	public void StopPathing()
	{
		if (PathfindingEnabled)
		{
			Animator anim = this.gameObject.GetComponentInChildren<Animator>();

			if (anim != null)
			{
				anim.SetBool("Walk", false);
			}

			CurrentlyPathing = false;
			currentPath = null;
			Option = MoveBehavior.Idle;
		}
	}

	public bool PathTo(Vector3 destLocation, Dictionary<AbstractWaypoint, List<AbstractWaypoint>> adjacencyList)
	{
		return StartPathfinding(destLocation, adjacencyList, MoveBehavior.PathToPoint);
	}

	public void PatrolTo(Vector3 destLocation, Dictionary<AbstractWaypoint, List<AbstractWaypoint>> adjacencyList)
	{
		StartPathfinding(destLocation, adjacencyList, MoveBehavior.Patrol);
	}

	/// <summary>
	/// Returns true whenever a destination line was found, even when FindPath gives no path; in
	/// that case Option stays unchanged.
	/// </summary>
	private bool StartPathfinding(Vector3 destLocation, Dictionary<AbstractWaypoint, List<AbstractWaypoint>> adjacencyList, MoveBehavior option)
	{
		if (PathfindingEnabled)
		{
			// The clone keeps the splice below from editing the shared graph, and the new point is
			// added only to this copy.
			adjacencyList = WaypointManager.CloneAdjacencyList(adjacencyList);

			WaypointLinePoint destination = NearestPointOnWaypointLine(destLocation, adjacencyList);
			if (destination != null)
			{
				AbstractWaypoint linePoint = destination.Point;

				//insert new linepoint into adjacency list
				adjacencyList[destination.StartWaypoint].Remove(destination.EndWaypoint);
				adjacencyList[destination.StartWaypoint].Add(linePoint);
				adjacencyList[destination.EndWaypoint].Remove(destination.StartWaypoint);
				adjacencyList[destination.EndWaypoint].Add(linePoint);
				// Keys compare by position, so a projected point that falls exactly on an existing
				// waypoint is not added a second time.
				if (!adjacencyList.ContainsKey(destination.Point))
				{
					adjacencyList.Add(destination.Point, new List<AbstractWaypoint> {destination.StartWaypoint, destination.EndWaypoint});
				}

				//pathfind to linepoint
				currentPath = FindPath(destination, adjacencyList);

				if (currentPath != null)
				{
					Option = option;
				}
				return true;
			}
		}
		return false;
	}

	public WaypointLinePoint NearestPointOnWaypointLine(Vector3 location, Dictionary<AbstractWaypoint, List<AbstractWaypoint>> adjacencyList)
	{
		// Looks for the two nearest visible waypoints within 100 units of the location; both must
		// exist to form a line.
		AbstractWaypoint[] waypointLine = FindClosestWaypoints(location, 2, 100f, adjacencyList);

		if (waypointLine == null || waypointLine[0] == null || waypointLine[1] == null)
		{
            Debug.Log("Couldn't find a waypoint line to path to for location " + location);
			return null;
		}

		// Projects the location onto the line through the two waypoints. For example, with
		// waypoints at (0,0) and (10,0), the location (3,4) maps to (3,0). The point is not
		// clamped, so it can lie beyond either end.
		Vector3 adjustedWaypoint = Vector3.Project((location - waypointLine[0].Position), waypointLine[1].Position - waypointLine[0].Position) + waypointLine[0].Position;
		// The new point is usable by a group if either end waypoint is.
		return new WaypointLinePoint(waypointLine[0], waypointLine[1], new DefaultWaypoint(adjustedWaypoint, waypointLine[0].EnabledForSquad || waypointLine[1].EnabledForSquad, waypointLine[0].EnabledForEnemy || waypointLine[1].EnabledForEnemy));
	}

	public void Idle()
	{
		this.Option = MoveBehavior.Idle;
	}

	public void IdleForTime(float timeInSeconds)
	{
		// Blocks new PathTo or PatrolTo calls until Update's countdown turns pathfinding back on;
		// a patrol is then resumed as a patrol.
		if (Option != MoveBehavior.Idle)
			resumeOption = Option;
		PathfindingEnabled = false;
		this.Option = MoveBehavior.Idle;
		idleTime = timeInSeconds;
	}

	public class WaypointLinePoint
	{
		public WaypointLinePoint(AbstractWaypoint startWaypoint, AbstractWaypoint endWaypoint, AbstractWaypoint point)
		{
			StartWaypoint = startWaypoint;
			EndWaypoint = endWaypoint;
			Point = point;
		}

		public AbstractWaypoint StartWaypoint { get; set; }

		public AbstractWaypoint EndWaypoint { get; set; }

		public AbstractWaypoint Point { get; set; }
	}

	/// <summary>
	///     Internal representation of the current path the pathfind controller should take.
	/// </summary>
	public class Path
	{
		public List<AbstractWaypoint> PathVectors;
		public Vector3 Destination;
		public bool currentlyTraversing;
		public int CurrentWaypointProgress;

		public AbstractWaypoint CurrentWaypoint()
		{
			// Returns null once progress passes the end of the list, so callers must check for
			// null.
			return CurrentWaypointProgress < PathVectors.Count() ? PathVectors[CurrentWaypointProgress] : null;
		}

		public AbstractWaypoint PreviousWaypoint()
		{
			return CurrentWaypointProgress > 0 ? PathVectors[CurrentWaypointProgress - 1] : null;
		}

		public AbstractWaypoint NextWaypoint()
		{
			return CurrentWaypointProgress < (PathVectors.Count() - 1) ? PathVectors[CurrentWaypointProgress + 1] : null;
		}
	}

	/// <summary>
	/// Returns the value corresponding to key, or if key is null, returns defaultValue. Useful since DefaultWaypoint is not a GameObject.
	/// </summary>
	/// <typeparam name="T">dictionary value type</typeparam>
	/// <param name="key">key to look up</param>
	/// <param name="dict">dictionary to look up key in</param>
	/// <param name="defaultValue">value to return if key is null or not found</param>
	private T getFromDictWithWaypoint<T>(AbstractWaypoint key, Dictionary<AbstractWaypoint, T> dict, T defaultValue)
	{
		// Matches keys by Position instead of by hash lookup, which costs a linear scan on every
		// call.
		if (key != null)
		{
			foreach (KeyValuePair<AbstractWaypoint,T > keyValuePair in dict)
			{
				if (keyValuePair.Key.Position == key.Position)
				{
					return keyValuePair.Value;
				}
			}
		}
		return defaultValue;
	}

	/// <summary>
	///     Iterate through all adjacent point pairs and determine if a given point lies on the line formed by two adjacent
	///     waypoints. No error will occur if a path between two non adjacent points is specified, however there is no guarantee
	///     that the path will be accurate.
	/// </summary>
	/// <returns>null if no point is found, or an array of the nearest adjacent points forming a line containing the given point.</returns>
	private AbstractWaypoint[] FindWaypointLineForPoint(Vector3 point, Dictionary<AbstractWaypoint, List<AbstractWaypoint>> adjacencyList)
	{
		var foundWaypoints = new List<AbstractWaypoint>();
		// Each undirected edge is tested only once: a waypoint added to foundWaypoints is skipped
		// when it shows up later as a neighbour.
		foreach (AbstractWaypoint waypoint in adjacencyList.Keys.Where(x => x.Controller.ConsiderForLinepoints))
		{
			// Add the initial waypoint to the list of waypoints to determine we do not repeat the same relationship, just reversed.
			foundWaypoints.Add(waypoint);
			foreach (AbstractWaypoint adjacentWaypoint in adjacencyList[waypoint].Where(x => x.Controller.ConsiderForLinepoints))
			{
				// Don't repeat the same relationship waypoint -> x, then x -> waypoint. If it is still in the list, it means
				// it has been found already.
				if (foundWaypoints.Contains(adjacentWaypoint))
					continue;

				// If this point lies on the line segment somewhere along the adjacent waypoint we found, we're good
				Vector3 waypointVector = adjacentWaypoint.Position - waypoint.Position;
				Vector3 pointVector = point - waypoint.Position;

				// Z is dropped so that depth offsets do not affect the 2D collinearity test.
				waypointVector.z = 0;
				pointVector.z = 0;

				// The cross product's size grows with segment length times the point's distance
				// from the line, so the fixed 30 allows more sideways drift on short segments than
				// on long ones.
				Vector3 cross = Vector3.Cross(waypointVector, pointVector);

				// Check to see if the point vector and waypoint vector intersect within a small margin of error, this avoids edge detection dilemmas.
				if (cross.magnitude <= 30)
				{
					// The bounding box, widened by DistanceLeniency on each side, stops points
					// that are collinear but outside the segment from matching.
					if (between(point.x, (Math.Min(adjacentWaypoint.Position.x, waypoint.Position.x) - DistanceLeniency), (Math.Max(adjacentWaypoint.Position.x, waypoint.Position.x) + DistanceLeniency)))
					{
						if (between(point.y, (Math.Min(adjacentWaypoint.Position.y, waypoint.Position.y) - DistanceLeniency), (Math.Max(adjacentWaypoint.Position.y, waypoint.Position.y) + DistanceLeniency)))
						{
							return new[] {waypoint, adjacentWaypoint};
						}
					}
				}
			}
		}
		return null;
	}

	private bool between(double a, double b, double c)
	{
		return a >= b && a <= c;
	}

	private Path FindPath(PathfindingController.WaypointLinePoint destination, Dictionary<AbstractWaypoint, List<AbstractWaypoint>> adjacencyList)
	{
		//we always do pathfinding from our own location, so we always want to use the default adjacency list as we need access to the player's position which is defined within DefaultWaypoint
		AbstractWaypoint[] startLine = FindWaypointLineForPoint(gameObject.transform.position, WaypointManager.GetDefaultAdjacencyList());
		AbstractWaypoint start = new DefaultWaypoint(gameObject.transform.position, true, true); 

		if (startLine == null || startLine[0] == null || startLine[1] == null)
			return null;

		// When the start and the destination lie on the same segment, the path goes straight there
		// with no graph search.
		if ((destination.StartWaypoint.Equals(startLine[0]) && destination.EndWaypoint.Equals(startLine[1])) || (destination.StartWaypoint.Equals(startLine[1]) && destination.EndWaypoint.Equals(startLine[0])))
		{
			return new Path
			{
				PathVectors = new List<AbstractWaypoint> {start, destination.Point},
				Destination = destination.Point.Position
			};
		}

		var dist = new Dictionary<AbstractWaypoint, float>();
		var prev = new Dictionary<AbstractWaypoint, AbstractWaypoint>();

		foreach (AbstractWaypoint waypoint in adjacencyList.Keys)
		{
			dist[waypoint] = float.MaxValue;
			prev[waypoint] = null;
		}

		// start is not a key of adjacencyList, so it is never taken from Q; only its two segment
		// ends are seeded.
		dist[start] = 0;
		for (var i = 0; i < 2; i++)
		{
			if (PathfindingListsUtil.EnabledForType(this, startLine[i].Clone()))
			{
				// Edge costs are squared distances, so the search prefers many short hops over one
				// long one of equal total length.
				dist[startLine[i]] = (startLine[i].Position - start.Position).sqrMagnitude;
				prev[startLine[i]] = start;
			}
		}

		var Q = new HashSet<AbstractWaypoint>(adjacencyList.Keys);
		while (Q.Any())
		{
			AbstractWaypoint u = null;
			float shortest = float.MaxValue;

			foreach (AbstractWaypoint waypoint in Q)
			{
				// The <= comparison lets a node at MaxValue still be picked, so u is null only
				// when every remaining node is disabled for this group.
				if (PathfindingListsUtil.EnabledForType(this, waypoint) && getFromDictWithWaypoint(waypoint, dist, float.MaxValue) <= shortest)
				{
					shortest = dist[waypoint];
					u = waypoint;
				}
			}

			if (u == null)
			{
				Debug.Log("No path to " + destination);
				return null; // No possible paths available
			}
				
			Q.Remove(u);

			// The closest node left is unreachable, so no remaining node can be reached either.
			if (Math.Abs(getFromDictWithWaypoint(u, dist, float.MaxValue)) == float.MaxValue)
				break;

			if (u.Equals(destination.Point))
			{
				// A destination with no predecessor was never reached through the graph.
				if (getFromDictWithWaypoint(u, prev, null) == null)
					return null; // Dead end

				var S = new List<AbstractWaypoint>();

				AbstractWaypoint waypoint = u;
				// Follows the prev links back to start; this ends only if each chain leads to
				// start.
				while (!waypoint.Equals(start))
				{
					S.Add(waypoint);
					waypoint = getFromDictWithWaypoint(waypoint, prev, null);
				}
				S.Add(start);
				S.Reverse();

				return new Path
				{
					PathVectors = S,
					Destination = destination.Point.Position
				};
			}

			foreach (var v in adjacencyList[u])
			{
				// Uses <=, so on equal cost the last neighbour checked becomes the predecessor.
				var alt = getFromDictWithWaypoint(u, dist, float.MaxValue) + (u.Position - v.Position).sqrMagnitude;
				if (PathfindingListsUtil.EnabledForType(this, v) && alt <= getFromDictWithWaypoint(v, dist, float.MaxValue))
				{
					dist[v] = alt;
					prev[v] = u;
				}
			}
		}

		return null;
	}

	/// <summary>
	///     Find the closest waypoints with a maximum distance of 9999. Best to not use this unless you need to find all the
	///     waypoints near a position regardless of distance, since distance complexity is linear.
	/// </summary>
	/// <param name="num">number of waypoints to find.</param>
	private AbstractWaypoint[] FindClosestWaypoints(int num, Dictionary<AbstractWaypoint, List<AbstractWaypoint>> adjacencyList)
	{
		return FindClosestWaypoints(num, 9999f, adjacencyList);
	}

	/// <summary>
	///     Find the closest waypoints to a given position with a maximum distance of 9999. Best to not use this unless you need to find all the waypoints near a position regardless of distance, since distance complexity is linear.
	/// </summary>
	/// <param name="num">number of waypoints to find.</param>
	private AbstractWaypoint[] FindClosestWaypoints(Vector3 location, int num, Dictionary<AbstractWaypoint, List<AbstractWaypoint>> adjacencyList)
	{
		return FindClosestWaypoints(location, num, 9999f, adjacencyList);
	}

	/// <summary>
	///     Finds the closest waypoints to this object limited by a maximum distance.
	/// </summary>
	/// <param name="num">the number of waypoints to retrieve</param>
	/// <param name="maxDistance">the maximum distance a found waypoint can be.</param>
	/// <returns>Returns an array of waypoints, up to size num, possibly including nulls.</returns>
	private AbstractWaypoint[] FindClosestWaypoints(int num, float maxDistance, Dictionary<AbstractWaypoint, List<AbstractWaypoint>> adjacencyList)
	{
		return FindClosestWaypoints(gameObject.transform.position, num, maxDistance, adjacencyList);
	}

	/// <summary>
	///     Finds the closest waypoints to a given position, limted by a max distance the waypoints can be found at.
	/// </summary>
	/// <param name="location">the position to start from</param>
	/// <param name="num">the number of waypoints to find</param>
	/// <param name="maxDistance">the max distance waypoints to be found within</param>
	private AbstractWaypoint[] FindClosestWaypoints(Vector3 location, int num, float maxDistance, Dictionary<AbstractWaypoint, List<AbstractWaypoint>> adjacencyList)
	{
		var WaypointArray = new AbstractWaypoint[num];
		float maxLastDistance = 0;
		for (var i = 0; i < num; i++)
		{
			// Distances are measured in 2D; Z is ignored.
			Vector2 locationv2 = location;
			var tempDist = maxDistance;

			List<AbstractWaypoint> WaypointsList = adjacencyList.Select(obj => obj.Key).ToList();

			foreach (AbstractWaypoint WV3 in WaypointsList.Where(x => x.Controller.ConsiderForLinepoints))
			{
				float dist = Mathf.Abs(((Vector2) WV3.Position - locationv2).magnitude);

				// Distance must be within the last found distance and maximum distance; a waypoint
				// as far as the one already found still counts, so a point midway between two is
				// not lost.
				if (dist < tempDist && dist >= maxLastDistance && WV3 != WaypointArray[0])
				{
					// Ensure we don't find the same thing repeatedly, by checking our found points on the horizontal.
					if (i==1? WaypointArray[0] != null && XBetween(location, WaypointArray[0].Position, WV3.Position) : true)
						
					{
						// The waypoint counts only if no Terrain collider blocks the straight line
						// to it.
						RaycastHit2D hit = Physics2D.Linecast(locationv2, WV3.Position, 1 << LayerMask.NameToLayer("Terrain"));
						if (hit.collider == null && hit.point == Vector2.zero)
						{
							WaypointArray[i] = WV3;
							tempDist = dist;
						}
					}
				}
			}

			// When nothing is found this round, tempDist stays at maxDistance, so every later
			// round also returns null.
			maxLastDistance = tempDist;
		}

		return WaypointArray;
	}

	/// <summary>
	///     Determine whether the supplied location is between the x values supplied in the position vectors.
	/// </summary>
	private bool XBetween(Vector3 location, Vector3 position1, Vector3 position2)
	{
		var min = Mathf.Min(position1.x, position2.x);
		var max = Mathf.Max(position1.x, position2.x);

		return location.x >= min && location.x <= max;
	}

	/// <summary>
	///     Perform the pathfinding per frame. If we're currently not traversing, it will start it, once we reach the
	///     destination, it will disable the current traversing state and continue. If we reach the end of the path list,
	///     it will either stop pathfinding, or go back through the list if it's in patrol mode.
	/// </summary>
	private void PathIteration()
	{
		// A progress of -1 spends one frame without moving and then starts from index 0.
		if (currentPath.CurrentWaypointProgress == -1)
		{
			currentPath.CurrentWaypointProgress = 0;
			return;
		}

		AbstractWaypoint nextWaypoint = currentPath.NextWaypoint();

		if (nextWaypoint != null)
		{
			Vector2 direction = nextWaypoint.Position - this.transform.position;
			if (!currentPath.currentlyTraversing)
			{
				CurrentlyPathing = true;
				// The start action runs once per segment; ladder waypoints may turn off
				// PathfindingEnabled here.
				currentPath.CurrentWaypoint().WaypointStartTraverseAction(this.gameObject, nextWaypoint);
                currentPath.currentlyTraversing = true;
			}
			else if (direction.magnitude < DistanceLeniency)
			{
				currentPath.currentlyTraversing = false;
                // Snapping to the waypoint stops small overshoot error from adding up across
                // segments.
                this.transform.position = nextWaypoint.Position;
				currentPath.CurrentWaypoint().WaypointEndTraverseAction(this.gameObject, nextWaypoint);
                currentPath.CurrentWaypointProgress++;
            }
            else
            {
	            // The step is not capped at the remaining distance, so Speed * deltaTime must stay
	            // small compared with DistanceLeniency, or the object can move back and forth past
	            // the waypoint.
	            Vector2 step = direction.normalized * Speed * Time.deltaTime;
	            this.transform.position += new Vector3(step.x, step.y, 0);
            }
		}
		else
		{
			if (Option == MoveBehavior.PathToPoint)
			{
				StopPathing();
			}
			else
			{
                // Patrol reverses the list in place and walks it back from index 0, which repeats
                // forever.
                currentPath.PathVectors.Reverse();
                currentPath.CurrentWaypointProgress = 0;
			}
		}

		return;
	}
}
