/*
 * One component serves all four flying-boss projectile kinds, and how long each lives depends on
 * its kind. Every collider is handled at most once per projectile. SpreadShot and Bomb projectiles
 * are consumed on impact. Laser and IonCannon projectiles pass through and hit each squad member
 * once until their lifetime ends. A bomb damages every squad member within bombAOE of itself when
 * it strikes a squad member, a closed door or terrain. In Update the laser sweeps its parent pivot
 * around from the starting angle the gun writes into rot.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlyingBossBulletController : MonoBehaviour
{
	public enum FlyingBossBulletTypes
	{
		SpreadShot,
		Bomb,
		Laser,
		IonCannon
	}

	public FlyingBossBulletTypes FlyingBossBulletType = FlyingBossBulletTypes.Laser;
	/// <summary>
	/// Snapshot taken in Start; squad members that appear later are not covered by bomb splash.
	/// </summary>
	List<GameObject> SquadMembers;
	/// <summary>
	/// Remembers colliders already handled, so a beam that stays on a target damages it once
	/// instead of on every entry.
	/// </summary>
	List<Collider2D> collList = new List<Collider2D> ();
	/// <summary>
	/// Current sweep angle in degrees. The gun seeds it with the firing angle, and Update advances
	/// it.
	/// </summary>
	public float rot;
	float speed = 10.0f;
	public GameObject target;
	/// <summary>
	/// Drawn once in Start. Above 0.5 the laser sweeps one way for its whole life, otherwise the
	/// other way.
	/// </summary>
	private float rand;
	private int bulletDamage = 10;
	private int bombDamage = 10;
	private int laserDamage = 10;
	private int ionCannonDamage = 20;
	/// <summary>
	/// Splash radius in world units, compared against Vector3.Distance.
	/// </summary>
	private float bombAOE = 5.0f;

	// Use this for initialization
	void Start ()
	{
		gameObject.layer = LayerMask.NameToLayer("Foreground");
		if (FlyingBossBulletType == FlyingBossBulletTypes.SpreadShot) {
			Destroy (this.gameObject, 8.0f);
		}
		else if(FlyingBossBulletType == FlyingBossBulletTypes.Bomb){
			Destroy (this.gameObject, 10.0f);
		}
		else if (FlyingBossBulletType == FlyingBossBulletTypes.Laser) {
			// The laser sits on a pivot; the pivot goes with it.
			Destroy (this.gameObject.transform.parent.gameObject, 2.0f);
		}
		else if (FlyingBossBulletType == FlyingBossBulletTypes.IonCannon) {
			Destroy (this.gameObject, 3.0f);
		}
		else {
			Destroy (this.gameObject, 5.0f);
		}
		rand = Random.value;
		// Filled once per projectile at spawn.
		SquadMembers = GameTags.GetGameObjectsWithTags (GameTags.Tags.SquadMember);
	}

	void OnTriggerEnter2D (Collider2D coll)
	{
		// A collider that lacks GameTags, or was already handled, falls through to the Terrain
		// test below.
		if(coll.gameObject.GetComponent<GameTags>() != null && !collList.Contains(coll)) {
			collList.Add (coll);
			if (GameTags.GameObjectHasTags(coll.gameObject, GameTags.Tags.SquadMember)) {
				if (FlyingBossBulletType == FlyingBossBulletTypes.SpreadShot) {
					coll.gameObject.GetComponent<Avatar>().ApplyDamage(bulletDamage, this.gameObject);
					Destroy (this.gameObject);
				} else if (FlyingBossBulletType == FlyingBossBulletTypes.Bomb) {
					foreach( GameObject SquadMember in SquadMembers){
						float dist = Vector3.Distance(this.gameObject.transform.position, SquadMember.transform.position);
						// With the radius of 5, a member 4 units from the bomb takes bombDamage
						// and one 6 units away takes none.
						if(dist <= bombAOE){
							SquadMember.GetComponent<Avatar>().ApplyDamage(bombDamage, this.gameObject);
						}
					}
					Destroy (this.gameObject);
				} else if (FlyingBossBulletType == FlyingBossBulletTypes.Laser) {
					// Lasers and ion cannons are not destroyed on a hit and keep going to other
					// targets.
					coll.gameObject.GetComponent<Avatar>().ApplyDamage(laserDamage, this.gameObject);
				} else if (FlyingBossBulletType == FlyingBossBulletTypes.IonCannon) {
					coll.gameObject.GetComponent<Avatar>().ApplyDamage(ionCannonDamage, this.gameObject);
				}
			} else if(GameTags.GameObjectHasTags(coll.gameObject, GameTags.Tags.Door) && !(coll.gameObject.GetComponent<Door>().isOpen)){
				if (FlyingBossBulletType == FlyingBossBulletTypes.SpreadShot) {
					Destroy(this.gameObject);
				} else if (FlyingBossBulletType == FlyingBossBulletTypes.Bomb) {
					foreach( GameObject SquadMember in SquadMembers){
						float dist = Vector3.Distance(this.gameObject.transform.position, SquadMember.transform.position);
						if(dist <= bombAOE){
							SquadMember.GetComponent<Avatar>().ApplyDamage(bombDamage, this.gameObject);
						}
					}
					Destroy (this.gameObject);
				}
			}

		} else if (coll.gameObject.layer == LayerMask.NameToLayer("Terrain")) {
			if (FlyingBossBulletType == FlyingBossBulletTypes.SpreadShot) {
				Destroy(this.gameObject);
			} else if(FlyingBossBulletType == FlyingBossBulletTypes.Bomb){
				foreach( GameObject SquadMember in SquadMembers){
					float dist = Vector3.Distance(this.gameObject.transform.position, SquadMember.transform.position);
					if(dist <= bombAOE){
						SquadMember.GetComponent<Avatar>().ApplyDamage(bombDamage, this.gameObject);
					}
				}
				Destroy (this.gameObject);
			}
		}
	}

	void OnTriggerExit2D (Collider2D coll)
	{
	}

	// Update is called once per frame
	void Update ()
	{
		// The sweep moves at speed × deltaTime degrees, so 10° per second, and after 2 seconds rot
		// has changed by 20°.
		if (FlyingBossBulletType == FlyingBossBulletTypes.Laser) {
			if(rand > 0.5f){
				rot -= Time.deltaTime*speed;
			} else {
				rot += Time.deltaTime*speed;
			}
			// The pivot's rotation is set absolutely from rot each frame, so the sweep starts
			// exactly at the seeded angle.
			this.gameObject.transform.parent.transform.rotation = Quaternion.AngleAxis(rot, this.gameObject.transform.forward);
		}
	}
}
