using UnityEngine;
using System;

/// <summary>
/// Shared movement and shooting for characters; Update chases currentTarget and fires once it is
/// close and unobstructed.
/// </summary>
public class AbstractBehaviorController : MonoBehaviour {
	protected Avatar avatar;
	protected PathfindingController pathfinding;
	protected GunController gun;

	// these two variables are very specific to our current setup, 
	// and so this can and should be subclassed
	protected Vector2 targetLocation;
	protected GameObject currentTarget;

	// These two variables define the general 
	// behavior of AI characters. For AI characters, we want them
	// to behave in the same way.
	public double FiringRadius = 3;
	public double RepathRadius = 4;
	public bool BehaviorEnabled = true;

	/// <summary>
	/// Missing components are only logged, so later calls through gun or pathfinding will throw.
	/// </summary>
	private void Awake () {
		pathfinding = gameObject.GetComponent<PathfindingController>();
		gun 		= gameObject.GetComponent<GunController>();
		avatar		= gameObject.GetComponent<Avatar>();

		if (pathfinding == null) {
			Debug.LogException (new System.Exception("PathfindingController on object "+ gameObject.name + " is null."));
		}
		
		if (gun == null) {
			Debug.LogException (new System.Exception("GunController on object " + gameObject.name + " is null."));
		}
	}

	// this is a potential hack solution to the problem we were facing
	public void Refresh() {
		Awake ();
	}
	
	/// <summary>
	/// Shooting halts movement; the zeroed targetLocation makes Update pick a fresh chase point
	/// afterwards.
	/// </summary>
	public void ShootAt(GameObject target) {
		if(BehaviorEnabled) {
			gun.StartShooting(target);
			pathfinding.StopPathing ();

			// Vector2.zero marks that no chase destination is set, so a real target at the origin
			// counts as unset.
			targetLocation = Vector2.zero;
		}
	}

	public bool PathTo(Vector3 location) {
		if(BehaviorEnabled) {
			return pathfinding.PathTo (location, WaypointManager.GetDefaultAdjacencyList ());
		} else {
			return false;
		}
	}

	public void StopPathing() {
		pathfinding.StopPathing ();
	}

	/// <summary>
	/// Only records the target; Update does the chasing and firing.
	/// </summary>
	public void ShootWithPathing(GameObject target) {
		if(BehaviorEnabled) {
			currentTarget = target;
			targetLocation = Vector2.zero;
		}
	}

	/// <summary>
	/// Runs even when BehaviorEnabled is false, so characters can always be stood down.
	/// </summary>
	public void StopShootingWithPathing() {
		currentTarget = null;
		targetLocation = Vector2.zero;
		gun.StopShooting ();
	}

	public void Idle(float timeInSeconds) {
		pathfinding.IdleForTime (timeInSeconds);
	}

	// Update is called once per frame
	public void Update () {
		if(BehaviorEnabled && currentTarget != null) {
			// The linecast only hits Terrain, so a hit means a wall blocks the view; a miss means
			// the target is visible.
			RaycastHit2D isVisible = Physics2D.Linecast((Vector2)transform.position, (Vector2)currentTarget.transform.position, 
			                                            1 << LayerMask.NameToLayer("Terrain"));

			// Only horizontal distance is compared, e.g. a target 2 units across and 10 up is
			// within a radius of 3.
			if(Math.Abs(currentTarget.transform.position.x - transform.position.x) <= FiringRadius &&
			   	!isVisible) {
				// No shot is started while pathfinding is disabled.
				if (pathfinding.PathfindingEnabled) {
					pathfinding.StopPathing ();
					if (!gun.IsShooting) {
						ShootAt(currentTarget);
					}
				}
			}
			else if(targetLocation == Vector2.zero || 
			        isVisible ||
			        Math.Abs(targetLocation.x - currentTarget.transform.position.x) > RepathRadius) {
				// A new path is only set once the current one finishes, so a moving target is
				// followed in steps.
				if(!pathfinding.CurrentlyPathing) {
					targetLocation = currentTarget.transform.position;
					PathTo((Vector3)targetLocation);
					if(gun.IsShooting)
						gun.StopShooting();
				}
			}			
		}
	}

}
