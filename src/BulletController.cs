/*
 * Resolves what a projectile does when it touches a trigger. A friendly bullet hurts Enemy-tagged
 * objects and a hostile one hurts SquadMember-tagged objects, through that object's Avatar, using
 * a damage value or effect chosen by BulletType. A hit on a door or on the Terrain layer removes
 * the bullet unless it is penetrating. Any bullet is removed after 10 seconds whether it hits or
 * not.
 */
using UnityEngine;

public class BulletController : MonoBehaviour
{
	/// <summary>
	/// Checked only for doors and Terrain; enemy and squad hits always remove the bullet.
	/// </summary>
	public bool PenetratingBullet;
	/// <summary>
	/// Selects which side this bullet can hurt: true targets Enemy tags, false targets SquadMember
	/// tags.
	/// </summary>
	public bool IsFriendly = true;

	public enum BulletTypes
	{
		BurstRifle,
		SMG,
		Pistol,
		SniperRifle,
		StunGun,
		EMP
	}

	/// <summary>
	/// The per-type damage fields below are read only at hit time, so editing them in the inspector
	/// changes every later hit; StunGun uses none of them.
	/// </summary>
	public BulletTypes BulletType = BulletTypes.Pistol;
	public int BurstRifleDamage = 4;
	public int SMGDamage = 3;
	public int PistolDamage = 5;
	public int SniperRifleDamage = 20;

	// Use this for initialization
	void Start ()
	{
		gameObject.layer = LayerMask.NameToLayer("Foreground");
		// Lifetime cap, so bullets that never touch a trigger still get cleaned up.
		Destroy (this.gameObject, 10.0f);
	}

	void OnTriggerEnter2D (Collider2D col)
	{
		// Objects without GameTags are tested only against the Terrain layer in the last branch.
		if (col.gameObject.GetComponent<GameTags> () != null) {
			if (col.gameObject.GetComponent<GameTags> ().Tag (GameTags.Tags.Enemy) && IsFriendly) {
				if (BulletType == BulletTypes.BurstRifle) {
					col.gameObject.GetComponent<Avatar>().ApplyDamage(BurstRifleDamage, this.gameObject);
					Destroy (this.gameObject);
				} else if (BulletType == BulletTypes.Pistol) {
					col.gameObject.GetComponent<Avatar>().ApplyDamage(PistolDamage, this.gameObject);
					Destroy (this.gameObject);
				} else if (BulletType == BulletTypes.SMG) {
					col.gameObject.GetComponent<Avatar>().ApplyDamage(SMGDamage, this.gameObject);
					Destroy (this.gameObject);
				} else if (BulletType == BulletTypes.SniperRifle) {
					col.gameObject.GetComponent<Avatar>().ApplyDamage(SniperRifleDamage, this.gameObject);
					Destroy (this.gameObject);
				} else if(BulletType == BulletTypes.StunGun){
					// A stun deals no damage; the bullet is still consumed.
					col.gameObject.GetComponent<Avatar>().ApplyEffect(Avatar.Effects.Stun);
					Destroy (this.gameObject);
				} else if(BulletType == BulletTypes.EMP){
					// EMP works on any Avatar, then also deals SniperRifleDamage.
					col.gameObject.GetComponent<Avatar>().ApplyEffect(Avatar.Effects.EMP);
					col.gameObject.GetComponent<Avatar>().ApplyDamage(SniperRifleDamage, this.gameObject);
					Destroy (this.gameObject);
				}
			} else if (col.gameObject.GetComponent<GameTags> ().Tag (GameTags.Tags.SquadMember) && !IsFriendly) {
				if (BulletType == BulletTypes.BurstRifle) {
					col.gameObject.GetComponent<Avatar>().ApplyDamage(BurstRifleDamage, this.gameObject);
					Destroy (this.gameObject);
				} else if (BulletType == BulletTypes.Pistol) {
					col.gameObject.GetComponent<Avatar>().ApplyDamage(PistolDamage, this.gameObject);
					Destroy (this.gameObject);
				} else if (BulletType == BulletTypes.SMG) {
					col.gameObject.GetComponent<Avatar>().ApplyDamage(SMGDamage, this.gameObject);
					Destroy (this.gameObject);
				} else if (BulletType == BulletTypes.SniperRifle) {
					col.gameObject.GetComponent<Avatar>().ApplyDamage(SniperRifleDamage, this.gameObject);
					Destroy (this.gameObject);
				} else if(BulletType == BulletTypes.StunGun){
					col.gameObject.GetComponent<Avatar>().ApplyEffect(Avatar.Effects.Stun);
					Destroy (this.gameObject);
				} else if(BulletType == BulletTypes.EMP){
					col.gameObject.GetComponent<Avatar>().ApplyEffect(Avatar.Effects.EMP);
					col.gameObject.GetComponent<Avatar>().ApplyDamage(SniperRifleDamage, this.gameObject);
					Destroy (this.gameObject);
				}
			} else if (col.gameObject.GetComponent<GameTags> ().Tag (GameTags.Tags.Door) && !PenetratingBullet) {
				Destroy (this.gameObject);
			}
		} else if (col.gameObject.layer == LayerMask.NameToLayer("Terrain")) {
			if(!PenetratingBullet) {
				Destroy (this.gameObject);
			}
		}
	}
}
