/*
 * When a SquadMember enters the trigger, pauses the RotateCamera and records the unit. On the
 * first later frame that the unit's Avatar is Detectable, raises the alert once, either by radius
 * through BehaviorUtil.Alert or by aggroing each listed enemy. After the unit leaves, alertTimer
 * seconds pass before the alert clears and the camera resumes sweeping.
 */
using UnityEngine;

public class SecurityCamera : MonoBehaviour
{
	public bool AlertByRadius;

	public float AlertRadius = 5f;
	public float alertTimer = 5f;
	public RotateCamera Camera;
	public EnemyBehaviorController[] Enemies;

	private bool spotted = false;
	private bool alerted = false;
	private float countDown;
	private GameObject spottedUnit;

	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
		CameraBehaviours();
		AlertCounter();
	}

	private void CameraBehaviours()
	{
		// A unit that is not yet Detectable is rechecked every frame while it stays inside.
		if (spotted && spottedUnit != null && !alerted)
		{
			Avatar avatar = spottedUnit.GetComponent<Avatar>();

			if (avatar != null && avatar.Detectable)
			{
				if (AlertByRadius)
				{
					BehaviorUtil.Alert(spottedUnit.transform.position, AlertRadius, false, GameTags.Tags.SquadMember, GameTags.Tags.Enemy);
				}
				else
				{
					foreach (EnemyBehaviorController enemy in Enemies)
					{
						enemy.Aggro(spottedUnit);
					}
				}

				alerted = true;
			}
		}
	}

	private void AlertCounter()
	{
		if (!spotted)
		{
			if (countDown >= 0f)
			{
				countDown -= Time.deltaTime;
			}

			if (countDown <= 0f)
			{
				alerted = false;
				spotted = false;
				Camera.Go();
			}
		}
	}

	void OnTriggerEnter2D(Collider2D collider)
	{
		if (GameTags.GameObjectHasTags(collider.gameObject, GameTags.Tags.SquadMember))
		{
			spotted = true;
			spottedUnit = collider.gameObject;
			Camera.Pause();
			// Re-entry restarts the full countdown.
			countDown = alertTimer;
		}
	}

	void OnTriggerExit2D(Collider2D collider)
	{
		if (GameTags.GameObjectHasTags(collider.gameObject, GameTags.Tags.SquadMember))
		{
			spotted = false;
			spottedUnit = null;
		}
	}
	
	void OnDrawGizmos() 
	{
		Gizmos.color = new Color(1, 1, 1, 0.5f);
		Gizmos.DrawWireSphere(transform.position, AlertRadius);
	}
}
