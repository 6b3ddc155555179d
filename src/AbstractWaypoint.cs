using UnityEngine;

/// <summary>
/// All of the information relating to a waypoint and how a player/enemy should move through it.
/// </summary>
public abstract class AbstractWaypoint
{
	private WaypointController controller;
	private Vector3 position;

	public bool EnabledForSquad;
	public bool EnabledForEnemy;

	/// <summary>
	/// Clones this waypoint.
	/// </summary>
	public abstract AbstractWaypoint Clone();

	/// <summary>
	/// Creates an AbstractWaypoint from a WaypointController's values.
	/// </summary>
	protected AbstractWaypoint(WaypointController controller)
	{
		// Setting Controller also sets position, so the next line writes the same value again.
		Controller = controller;
		position = controller.transform.position;

		EnabledForSquad = controller.EnabledForSquad;
		EnabledForEnemy = controller.EnabledForEnemy;
	}

	/// <summary>
	/// Creates a copy of an AbstractWaypoint; one with a controller takes the controller's values again.
	/// </summary>
	protected AbstractWaypoint(AbstractWaypoint original) : this(original.position, original.EnabledForSquad, original.EnabledForEnemy)
	{
		if (original.Controller != null)
		{
			Controller = original.Controller;
			EnabledForSquad = controller.EnabledForSquad;
			EnabledForEnemy = controller.EnabledForEnemy;
		}
	}

	/// <summary>
	/// Creates an AbstractWaypoint with a position, enabled status for squad and enabled status for enemies.
	/// </summary>
	protected AbstractWaypoint(Vector3 position, bool enabledForSquad, bool enabledForEnemy)
	{
		this.position = position;
		EnabledForSquad = enabledForSquad;
		EnabledForEnemy = enabledForEnemy;
	}

	/// <summary>
	/// Returns this waypoint's position.
	/// </summary>
	public Vector3 Position
	{
		get { return position; }
	}

	/// <summary>
	/// Gets or sets the controller of this waypoint; setting it also takes over the controller's position.
	/// </summary>
	public WaypointController Controller
	{
		get { return controller; }
		set
		{
			controller = value;
			position = value.gameObject.transform.position;
		}
	}

	/// <summary>
	/// Effects when a pathfinding GameObject starts moving from this waypoint to the next one.
	/// </summary>
	/// <param name="pathingGameObject">The GameObject that is moving.</param>
	/// <param name="nextWaypoint">The waypoint it is moving to.</param>
	public virtual void WaypointStartTraverseAction(GameObject pathingGameObject, AbstractWaypoint nextWaypoint)
	{
		var a = pathingGameObject.GetComponentInChildren<Animator>();

		if (a != null)
			a.SetBool("Walk", true);

		var av = pathingGameObject.GetComponent<Avatar>();

		if (av != null)
			av.Face(nextWaypoint.Position);
	}

	/// <summary>
	/// Effects earned from arriving at this waypoint.
	/// </summary>
	/// <param name="pathingGameObject">The GameObject arriving.</param>
	public virtual void WaypointEndTraverseAction(GameObject pathingGameObject, AbstractWaypoint previousWaypoint) {}

	/// <summary>
	/// Equality and hashing depend only on position, so two waypoints at the same spot are the same
	/// dictionary key.
	/// </summary>
	public override bool Equals(object o)
	{
		if (o == null)
		{
			return false;
		}

		var castedObject = o as AbstractWaypoint;
		if (castedObject == null)
		{
			return false;
		}

		return position == castedObject.position;
	}

	public override int GetHashCode()
	{
		return Position.GetHashCode();
	}

	public override string ToString()
	{
		return "Waypoint " + position;
	}
}
