using UnityEngine;

/// <summary>
/// Enemy that targets the closest visible, living squad member within AggroRadius and gives up
/// beyond DeaggroRadius.
/// </summary>
public class EnemyBehaviorController : AbstractBehaviorController {
	public double AggroRadius = 5;
	public double DeaggroRadius;
	
	private bool aggroed = false;
	/// <summary>
	/// Shared by all enemies: the alert colour goes red on the first aggro and returns to normal
	/// only when the count reaches zero.
	/// </summary>
	private static int aggroCount = 0;
	
	/// <summary>
	/// Hides the base version inside this class, so Deaggro calls the base method explicitly.
	/// </summary>
	private void StopShootingWithPathing() {
		Deaggro ();
	}	
	/// <summary>
	/// An alert with no target: counted like Aggro(target), and the enemy then engages the first
	/// squad member it sees.
	/// </summary>
	public void Aggro()
    {
		if(!aggroed) {
			aggroCount++;
			UI_AlertColor.ChangeColor(Color.red);
		}
        aggroed = true;

	}
	public void Aggro(GameObject target) {
		// Don't start aggroing on invisible players
		if(target != null && BehaviorEnabled && !(target.gameObject.GetComponent<Avatar>().Invisible)) {
			if(!aggroed) {
				aggroCount++;
				UI_AlertColor.ChangeColor(Color.red);				
			}
			aggroed = true;
			ShootWithPathing (target);
		}
	}
	
	public void Deaggro() {
		if(aggroed) {
			aggroCount--;
			if(aggroCount == 0) {
                UI_AlertColor.ChangeColor(68, 232, 255);
			}
			aggroed = false;
			base.StopShootingWithPathing ();
		}
	}
	
	/// <summary>
	/// A DeaggroRadius left at 0 defaults to twice AggroRadius, e.g. 5 gives 10.
	/// </summary>
	protected void Start () {
		if (DeaggroRadius == 0) {
			DeaggroRadius = AggroRadius * 2;
		}
	}
	
	// Update is called once per frame
	private void Update () {	
		Vector2 selfPos = transform.position;
		GameObject newTarget = Utils.ClosestObjectInRadiusWithTag (selfPos, (float)AggroRadius, GameTags.Tags.SquadMember);

		// want to make sure that we're actually grabbing a new target (is that the right thing to do?)
		if(newTarget != null) {
			if(GameTags.GameObjectHasTags (newTarget, GameTags.Tags.SquadMember)) {

				Vector2 newTargetPos = newTarget.transform.position;
				Vector2 oldTargetPos = newTargetPos;
				if(currentTarget != null) {
					oldTargetPos = currentTarget.transform.position;
				}
				Avatar avatarScript = newTarget.GetComponent<Avatar> ();
				bool isAlive = avatarScript == null ? false : avatarScript.Health > 0;
							
				if(isAlive) {
					// Switches only to a target closer than the current one, or takes one when it has none.
					if(!aggroed || (currentTarget == null || (oldTargetPos - selfPos).sqrMagnitude > (newTargetPos - selfPos).sqrMagnitude)) {
						// clingy, don't de-aggro until new target is dead
						RaycastHit2D isTargetVisible = Physics2D.Linecast((Vector2)transform.position, 
						                                                  (Vector2)newTarget.transform.position, 
						                                                  1 << LayerMask.NameToLayer("Terrain"));

						if(!isTargetVisible) {
							Aggro(newTarget);
						}
					}	
				} 
			} 
		} else if (aggroed && currentTarget != null) {
			// Distance is measured to the last chase point, not to the target itself, and is zero
			// when no chase point is set.
			Vector2 targetVector = targetLocation;
			if((selfPos - targetVector).magnitude > DeaggroRadius ||
			   currentTarget.gameObject.GetComponent<Avatar>().Invisible) {
				Deaggro ();
			}
		}

		// Drops pursuit as soon as the current target turns invisible, even when another squad
		// member is in range.
		if (aggroed && currentTarget != null && currentTarget.gameObject.GetComponent<Avatar>().Invisible) 
			Deaggro ();

		base.Update ();	
	}

	private void OnDrawGizmos(){
		Gizmos.color = new Color (1, 1, 1, 0.5f);
		Gizmos.DrawWireSphere (transform.position, (float)AggroRadius);

		// Colour values above 1 are clamped, so this draws as red.
		Gizmos.color = new Color (100, 1, 1, 0.5f);
		Gizmos.DrawWireSphere (transform.position, (float)DeaggroRadius);
	}

}
