/*
 * Runs the flying boss's attack. StartShooting launches four staggered fire loops, a 4-second
 * random repositioning loop and the orb spawner. Each fire loop calls Shoot and waits its reload
 * time, and as soon as it sees the target dead it calls StopShooting. StopShooting clears
 * Shooting, resets the BossTargeting attack flag, halts every coroutine on this component and
 * stops the orb spawner. Shoot works out an aim angle from the muzzle to a point and spawns and
 * configures a FlyingBossBulletController projectile. Update glides the boss toward moveVector the
 * whole time.
 */
using UnityEngine;
using System.Collections;

public class FlyingBossGunController : MonoBehaviour {
	public GameObject BossBullet;
	public GameObject BossBomb;
	public GameObject BossLaser;
	public GameObject BossIonCannon;
	/// <summary>
	/// Its BossTargeting gets attacking cleared whenever shooting stops.
	/// </summary>
	public GameObject BossTargetingTrigger;
	private GameObject Target;
	private enum FlyingBossWeapons{
		Spread,
		Bomb,
		Laser,
		IonCannon
	};

	/// <summary>
	/// Gates the fire loops. Setting it false lets each loop exit after its current wait.
	/// </summary>
	public bool Shooting;
	public bool TargetDead = true;
	/// <summary>
	/// These are seconds between shots for each weapon, used as the reload waits.
	/// </summary>
	private float spreadShotFireRate = 3;
	private float bombFireRate = 5;
	private float laserFireRate = 5;
	private float ionCannonFireRate = 10;
	private float spreadShotBulletSpeed = 10;
	private float bombBulletSpeed = 5;
	/// <summary>
	/// Muzzle offset from the boss origin. Its x is mirrored when the boss faces left.
	/// </summary>
	public Vector3 BulletStartPosition = new Vector3(0.0f, 0.0f, 0.0f);
	/// <summary>
	/// Starting destination for Update until BossMovement picks its first point.
	/// </summary>
	private Vector3 moveVector = new Vector3(20f, 50f, 0f);
	private float moveSpeed = 5f;
	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// Staggers the first shots: spread at 0 s, bomb at 2 s, laser at 4 s and ion cannon at 6 s.
	/// After that each weapon keeps its own reload cycle.
	/// </summary>
	IEnumerator InitiateShooting(GameObject target){
		StartCoroutine (FireSpreadShot (spreadShotFireRate, target));

		yield return new WaitForSeconds (2);

		StartCoroutine (FireBomb (bombFireRate, target));

		yield return new WaitForSeconds (2);

		StartCoroutine (FireLaser (laserFireRate, target));

		yield return new WaitForSeconds (2);
		StartCoroutine (FireIonCannon (ionCannonFireRate, target));
		yield return new WaitForSeconds (2);
	}
	
	IEnumerator FireSpreadShot(float reloadTime, GameObject target){
		// A target that is already dead stops everything before the first shot.
		if (target.gameObject.GetComponent<Avatar> ().Dead == true) {
			StopShooting();
		}
		while (Shooting) {
			Shoot(target,FlyingBossWeapons.Spread);
			yield return new WaitForSeconds (reloadTime);
			// The check runs after each wait, so a target that dies mid-reload stops the boss
			// within one reload period.
			if(target.gameObject.GetComponent<Avatar>().Dead == true){
				StopShooting();
			}
		}
	}
	
	IEnumerator FireBomb(float reloadTime, GameObject target){
		if (target.gameObject.GetComponent<Avatar> ().Dead == true) {
			StopShooting();
		}
		while (Shooting) {
			Shoot (target, FlyingBossWeapons.Bomb);
			yield return new WaitForSeconds (reloadTime);
			if(target.gameObject.GetComponent<Avatar>().Dead == true){
				StopShooting();
			}
		}
	}
	
	IEnumerator FireLaser(float reloadTime, GameObject target){
		if (target.gameObject.GetComponent<Avatar> ().Dead == true) {
			StopShooting();
		}
		while (Shooting) {
			Shoot (target, FlyingBossWeapons.Laser);
			yield return new WaitForSeconds (reloadTime);
			if(target.gameObject.GetComponent<Avatar>().Dead == true){
				StopShooting();
			}
		}
	}
	
	IEnumerator FireIonCannon(float reloadTime, GameObject target){
		if (target.gameObject.GetComponent<Avatar> ().Dead == true) {
			StopShooting();
		}
		while (Shooting) {
			Shoot (target, FlyingBossWeapons.IonCannon);
			yield return new WaitForSeconds (reloadTime);
			if(target.gameObject.GetComponent<Avatar>().Dead == true){
				StopShooting();
			}
		}
	}

	IEnumerator BossMovement() {
		while (true) {
			// Picks x in -10..60 and y in 40..50 every 4 seconds. Update moves the boss there.
			float posX = Random.value*70.0f - 10.0f;
			float posY = Random.value*10.0f + 40.0f;
			moveVector = new Vector3(posX, posY, 0.0f);
			yield return new WaitForSeconds (4);
		}
	}
	
	private void Shoot(GameObject target, FlyingBossWeapons weaponType){
		Avatar targetAvatar = target.GetComponent<Avatar>();
		Vector3 targetPos;
		// The laser does not aim at the target. It aims at a random x on the line y = 37 and then
		// sweeps.
		if (weaponType == FlyingBossWeapons.Laser) {
			float posX = Random.value*70.0f - 10.0f;
			float posY = 37f;
			targetPos = new Vector3(posX, posY, 0.0f);
		} else {
			targetPos = target.transform.position;
		}
		if(targetAvatar != null){
				// The aim point drops one unit when the target carries an Avatar.
				targetPos.y--;
		}
		Vector3 BulletStartPos = this.BulletStartPosition;
		// When localScale.x is negative the muzzle's x offset is negated, so shots leave from the
		// facing side.
		BulletStartPos.x *= Mathf.Sign (this.gameObject.transform.localScale.x);
		float length = Vector3.Distance (this.gameObject.transform.position+BulletStartPos, targetPos);
		float adjacent = targetPos.x - (this.gameObject.transform.position.x+BulletStartPos.x);
		// Acos only gives 0–180°, and the sign is set below from height. For an offset of (-3,
		// -4): length 5, acos(-0.6) ≈ 126.9°, and since the muzzle is above the target the result
		// is -126.9°.
		double angle = System.Math.Acos (adjacent / length);
		angle *= Mathf.Rad2Deg;
		
		float opposite = targetPos.y - (this.gameObject.transform.position.y+BulletStartPos.y);
		
		if (this.gameObject.transform.position.y+BulletStartPos.y > targetPos.y) {
			angle=-angle;
		}

		if (weaponType == FlyingBossWeapons.Spread) {
			// Five bullets go out at offsets -30, -15, 0, 15 and 30 degrees. Each velocity is the
			// aim direction rotated by the same offset, normalized and scaled to 10.
			float bulletOffset = -30f;
			if(this.gameObject.GetComponent<AudioEffect>()){
				this.gameObject.GetComponent<AudioEffect>().PlayOneShotEffect(AudioEffect.OneShotSoundEffects.LaserShot);
			}
			for(int i = 0; i < 5; i++){
				GameObject projectile = Instantiate (BossBullet, this.transform.position + BulletStartPos, Quaternion.Euler(new Vector3(0.0f, 0.0f, (float)angle+bulletOffset))) as GameObject;
				projectile.GetComponent<FlyingBossBulletController>().FlyingBossBulletType = FlyingBossBulletController.FlyingBossBulletTypes.SpreadShot;
				Quaternion q = Quaternion.AngleAxis(bulletOffset, this.gameObject.transform.forward);
				Vector3 direction = new Vector3(adjacent, opposite, 0.0f);
				direction = q * direction;
			
				direction.Normalize();
				projectile.GetComponent<Rigidbody2D>().velocity = direction * this.spreadShotBulletSpeed;
				bulletOffset += 15f;
			}
		} else if (weaponType == FlyingBossWeapons.Bomb) {
			if(this.gameObject.GetComponent<AudioEffect>()){
				this.gameObject.GetComponent<AudioEffect>().PlayOneShotEffect(AudioEffect.OneShotSoundEffects.BombShot);
			}
			GameObject projectile = Instantiate (BossBomb, this.transform.position + BulletStartPos, Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f))) as GameObject;
			projectile.GetComponent<FlyingBossBulletController>().FlyingBossBulletType = FlyingBossBulletController.FlyingBossBulletTypes.Bomb;
			// Bombs ignore the aim and fall straight down at 5 units per second.
			projectile.GetComponent<Rigidbody2D>().velocity = Vector3.down * bombBulletSpeed;
		} else if(weaponType == FlyingBossWeapons.Laser){
			if(this.gameObject.GetComponent<AudioEffect>()){
				this.gameObject.GetComponent<AudioEffect>().PlayOneShotEffect(AudioEffect.OneShotSoundEffects.BeamChargeShot);
			}
			// The laser spawns turned to angle + 180, and rot is seeded with the same value so the
			// sweep starts there. Parenting it to the boss makes it travel with the boss.
			GameObject projectile = Instantiate (BossLaser, this.transform.position + BulletStartPos, Quaternion.Euler(new Vector3(0.0f, 0.0f, (float)angle+180))) as GameObject;
			projectile.GetComponentInChildren<FlyingBossBulletController>().FlyingBossBulletType = FlyingBossBulletController.FlyingBossBulletTypes.Laser;
			projectile.GetComponentInChildren<FlyingBossBulletController>().rot = (float)angle+180;
			projectile.transform.parent = this.gameObject.transform;
		} else if(weaponType == FlyingBossWeapons.IonCannon){
			if(this.gameObject.GetComponent<AudioEffect>()){
				this.gameObject.GetComponent<AudioEffect>().PlayOneShotEffect(AudioEffect.OneShotSoundEffects.BeamChargeShot);
			}
			// The ion cannon appears 8.5 units below the muzzle and is parented, so it follows the
			// boss for its 3-second life.
			Vector3 offsetIonCannon = new Vector3(0f, 8.5f, 0f);
			GameObject projectile = Instantiate (BossIonCannon, this.transform.position + BulletStartPos-offsetIonCannon, Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f))) as GameObject;
			projectile.GetComponent<FlyingBossBulletController>().FlyingBossBulletType = FlyingBossBulletController.FlyingBossBulletTypes.IonCannon;
			projectile.transform.parent = this.gameObject.transform;

		}
	}

	public void StartShooting(GameObject target){
		// It will not restart while already shooting, or when either the target or the boss itself
		// is dead.
		if(!Shooting  && !target.GetComponent<Avatar>().Dead && !this.gameObject.GetComponent<Avatar>().Dead){
			Shooting = true;
			StartCoroutine(InitiateShooting(target));
			StartCoroutine(BossMovement());
			this.gameObject.GetComponent<FlyingOrbSpawner>().StartSpawner();
		}

	}

	public void StopShooting(){
		Shooting = false;
		BossTargetingTrigger.gameObject.GetComponent<BossTargeting> ().attacking = false;
		// This halts the fire loops, InitiateShooting and BossMovement. moveVector keeps its last
		// point, so Update still finishes that move.
		StopAllCoroutines ();
		this.gameObject.GetComponent<FlyingOrbSpawner> ().StopSpawner ();
	}

	// Update is called once per frame
	void Update () {
		// MoveTowards covers at most 5 units per second and never overshoots the destination.
		float step = moveSpeed * Time.deltaTime;
		this.transform.position = Vector3.MoveTowards (this.transform.position, moveVector, step);
	}
}
