using UnityEngine;

public class BossTrigger : MonoBehaviour {

	public GameObject Boss;
	//Std check
	public void OnTriggerEnter2D(Collider2D collider)
	{
		//Check if the squad reaches the X limit of the ice wall
		if(GameTags.GameObjectHasTags(collider.gameObject, GameTags.Tags.SquadMember))
		{
			Debug.Log("ACTIVATING BOSS");
			//Original intent for this version: Begin the boss script
			this.Boss.GetComponent<BossMovementController>().MovementEnabled = true;
		}
	}
}
