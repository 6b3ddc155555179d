using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GunController : MonoBehaviour {

	public enum Weapons { BurstRifle, SMG, Pistol, SniperRifle, StunGun };
	public Weapons Weapon = Weapons.Pistol;
	public GameObject Bullet;
	public float BulletSpeed = 10;
	private GameObject Target;
	public bool IsShooting = false;
	private bool fireEMP = false;
	private bool shotTimerWaiting;

	void Start () {

	}
	
	/// <summary>
	/// Blocks StartShooting for 1 second, then opens fire if shooting has stopped, so one call
	/// keeps re-arming.
	/// </summary>
	IEnumerator ShotCheck(GameObject target){
		//Start timer, repeat method when ends
		shotTimerWaiting = true;
		yield return new WaitForSeconds (1);
		shotTimerWaiting = false;
		//if the turret itself is not shooting, open fire
		if (!IsShooting) {
			StartShooting(target);
		}
	}

	IEnumerator FireBurst(float bulletWait, float burstWait, GameObject target){
		// A dead target stops shooting before the first shot; StopShooting also ends this
		// coroutine.
		if (target.gameObject.GetComponent<Avatar> ().Dead) {
			StopShooting();
		}
		// Three shots bulletWait apart, then burstWait; the target is checked only after each full
		// burst.
		while (IsShooting) {
			if(gameObject.GetComponent<AudioEffect> ()){
				gameObject.GetComponent<AudioEffect>().PlayOneShotEffect (AudioEffect.OneShotSoundEffects.BurstFireShot);
			}
			Shoot(target);
			yield return new WaitForSeconds(bulletWait);
			Shoot(target);
			yield return new WaitForSeconds(bulletWait);
			Shoot(target);
			yield return new WaitForSeconds(burstWait);
			if (target.gameObject.GetComponent<Avatar> ().Dead) {
				StopShooting();
			}
		}
	}

	IEnumerator FireSingle(float bulletWait,GameObject target){
		if (target.gameObject.GetComponent<Avatar> ().Dead) {
			StopShooting();
		}
		while (IsShooting) {
			if(gameObject.GetComponent<AudioEffect> ()){
				if(Weapon == Weapons.Pistol || Weapon == Weapons.SMG){
					// Compares by name; an instantiated copy carries a "(Clone)" suffix.
					if (Bullet.gameObject.name == "LaserBullet") {
						gameObject.GetComponent<AudioEffect> ().PlayOneShotEffect (AudioEffect.OneShotSoundEffects.LaserShot);
					}else{
						gameObject.GetComponent<AudioEffect> ().PlayOneShotEffect (AudioEffect.OneShotSoundEffects.PistolShot);
					}
				}else if(Weapon == Weapons.SniperRifle){
					gameObject.GetComponent<AudioEffect> ().PlayOneShotEffect (AudioEffect.OneShotSoundEffects.SniperRifleShot);
				}
			}
			Shoot (target);
			yield return new WaitForSeconds(bulletWait);
			if (target.gameObject.GetComponent<Avatar> ().Dead) {
				StopShooting();
			}
		}
	}

	//Paired to the firing methods because they're aiming too so feeding the targeting stuff through the fire stuff
	private void Shoot(GameObject target){
		//AIM FIRST SO THE DAMN BULLET FLIES TOWARD THE ENEMY
		Avatar self = gameObject.GetComponent<Avatar>();
		//Default start vector of the bullet
		Vector3 startVector = gameObject.transform.position;
		//Search through all the transforms and (ignoring case) see if that of the projectile start
		Transform bulletStart = gameObject.transform.Search("BulletStart");
		//This code right here has some BS duct tape work around for Tank Squad :((((
		if (bulletStart != null) {
			//Get the vector of the thing
			startVector = bulletStart.position;
			//This is dumb for the gunner but let's do it anyway. Grab the x distance of the GUNNER, add half of it. OR CHANGE this.transform.position to 0
			//We also need to multiply by the scale in the parent object! (Sign = -1 if less)
			startVector.Set(gameObject.transform.position.x + Math.Abs(gameObject.transform.position.x - bulletStart.position.x)*Mathf.Sign(gameObject.transform.localScale.x), startVector.y, startVector.z);
		}
		Vector3 targetVector = target.transform.position;
		//Set our targets to the collider's position instead so bullets kill players standing on consoles. Also if partially behind something
		//that's a fun thing that I don't want to change at all
		BoxCollider2D boxCollider = target.GetComponent<BoxCollider2D>();
		// The collider's centre, which may sit off the target's origin.
		if (boxCollider != null) {
			targetVector = boxCollider.transform.TransformPoint(boxCollider.center);
		}
		if (self != null) {
			SquadMember sqm = gameObject.GetComponent<SquadMember>();
			//If it's a sentry turret, don't Face!
			if(sqm != null && sqm.SquadMemberClass == Avatar.SquadClasses.SentryTurret){
			}else{
				self.Face (target.transform.position);
			}
		}
		//Take the target difference
		float differenceY = targetVector.y - startVector.y;
		float differenceX = targetVector.x - startVector.x;
		// Divides by zero when the target is straight above or below; Atan then returns plus or
		// minus 90 degrees.
		double angle = Math.Atan (differenceY / differenceX);
		//convert to degrees now
		angle = angle * Mathf.Rad2Deg;
		//Needed to make the bullet go UP after travelling on a downward angle and vice-versa
		if (startVector.y > targetVector.y) {
			angle = -angle;
		}

		//instantiate the bullet from the "center"?
		GameObject newBullet = Instantiate(Bullet, startVector,Quaternion.Euler(new Vector3(0,0,(float)angle*(startVector.y<targetVector.y?1:-1)))) as GameObject;
		//Flip across the x axis if the gun controller is facing left
		newBullet.transform.localScale = Vector3.Scale (newBullet.transform.localScale, new Vector3 (Mathf.Sign (gameObject.transform.localScale.x), 1, 1));
		//Give some velocity
		Vector2 direction = new Vector2(differenceX, differenceY);
		//Normalize x and y so bullet doesn't fly faster diagonally
		//Regular normalzation fucks with the vector's X and Y values, so just apply another weight x speed to it
		direction.Normalize ();
		// Direction is normalized so speed is BulletSpeed at any angle.
		newBullet.rigidbody2D.velocity = direction * BulletSpeed;
		//Set the type for fun stuff
		if (Weapon == Weapons.BurstRifle) {
			newBullet.GetComponent<BulletController> ().BulletType = BulletController.BulletTypes.BurstRifle;
		} else if (Weapon == Weapons.Pistol) {
			newBullet.GetComponent<BulletController> ().BulletType = BulletController.BulletTypes.Pistol;
		} else if (Weapon == Weapons.SMG) {
			newBullet.GetComponent<BulletController> ().BulletType = BulletController.BulletTypes.SMG;
		} else if (Weapon == Weapons.SniperRifle) {
			newBullet.GetComponent<BulletController> ().BulletType = BulletController.BulletTypes.SniperRifle;
			// Sets speed for later shots, not for the bullet just fired.
			BulletSpeed = 20f;
			if(fireEMP){
				newBullet.GetComponent<BulletController>().BulletType = BulletController.BulletTypes.EMP;
			}

		}
	}

	//Public method so a sentry targeting search can activate this method
	public void StartShooting(GameObject target){
		// While already shooting or in the 1 second wait, only a new check is queued.
		if((!IsShooting)&&(!shotTimerWaiting)){
			Animator animator = gameObject.GetComponentInChildren<Animator>();
			if(animator != null){
				animator.SetBool("Attack",true);
			}
			IsShooting = true;
			if (Weapon == Weapons.BurstRifle) {
				StartCoroutine(FireBurst(.1f, .5f, target));
				StartCoroutine(ShotCheck(target));
			} else if (Weapon == Weapons.Pistol) {
				StartCoroutine(FireSingle(1f, target));
				StartCoroutine(ShotCheck(target));
			}else if(Weapon == Weapons.SMG){
				StartCoroutine(FireSingle(.2f,target));
				StartCoroutine(ShotCheck(target));
			}else if(Weapon == Weapons.SniperRifle){
				StartCoroutine(FireSingle(3f,target));
				StartCoroutine(ShotCheck(target));
			}else if(Weapon == Weapons.StunGun){
				StartCoroutine(FireSingle(3f,target));
				StartCoroutine(ShotCheck(target));
			}
		} else {
			StartCoroutine(ShotCheck(target));
		}
	}

	public void StopShooting(){
		Animator animator = gameObject.GetComponentInChildren<Animator> ();
		if(animator != null){
			animator.SetBool("Attack",false);
		}
		IsShooting = false;
		// Ends the fire loops and any pending ShotCheck.
		StopAllCoroutines();
	}

	//Little bit of a hack to adjust the bullet
	public void FireEMPShot(GameObject target){
		if(gameObject.GetComponent<AudioEffect> ()){
			gameObject.GetComponent<AudioEffect> ().PlayOneShotEffect (AudioEffect.OneShotSoundEffects.PowerUp);
			gameObject.GetComponent<AudioEffect> ().PlayOneShotEffect (AudioEffect.OneShotSoundEffects.SniperRifleShot);
		}
		Bullet.GetComponent<BulletController> ().BulletType = BulletController.BulletTypes.EMP;
		// Shoot reads fireEMP to mark the new bullet as EMP.
		fireEMP = true;
		Shoot (target);
		fireEMP = false;
		Bullet.GetComponent<BulletController> ().BulletType = BulletController.BulletTypes.SniperRifle;
	}
	

}
