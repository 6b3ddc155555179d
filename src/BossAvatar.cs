using UnityEngine;

public class BossAvatar : Enemy {

	//Because it's a boss with constant collider, make sure the small hitboxes count as damage, but ignore damage for everything else
	public override void ApplyDamage(int damage, GameObject source){
		// Only the part's own Dead flag is checked here; the shared Avatar is checked by health
		// alone.
		if (!Dead) {
			// Damage is routed to the Avatar on the movement controller's object, so every part
			// shares one health pool.
			BossPartController mpc = GetComponent<BossPartController>();
			BossMovementController mc = mpc.mc;
			Avatar a = mc.GetComponent<Avatar> ();
			a.Health -= damage;
			if(damage > 0){
				Debug.Log(mc.gameObject.name+" took "+damage+" damage and has "+a.Health+" health");
			}
			if (a.Health <= 0) {
				a.Die ();
				mc.GetComponent<Boss> ().OpenDoors ();
			}
		}
	}

}
