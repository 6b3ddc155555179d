using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BossGunController : MonoBehaviour {
	
	public GameObject BossBullet; 
	public GameObject BossBomb; 
	public GameObject BossPlasma;
	public GameObject BossTargetingTrigger; 
	GameObject Target;
	public GameObject BossTurretHead;
	public bool Shooting;
	public bool TargetDead = true;
	
	private float gunBurstFireRate = 2f;
	private float bombFireRate = 3f;
	private float plasmaFireRate = 5f;
	private			float gunBulletSpeed 		= 10;
	private			float bombBulletSpeed 		= 10;
	private			float plasmaBulletSpeed 	= 10;
	
	public enum BossWeapons { Gun, Bomb, Plasma };
	
	//Bullet starting offset position relative to the gameobject
	public Vector3 BulletStartPosition = new Vector3(0, 0, 0);

	// Use this for initialization
	void Start () {
	
	}

    //Fire a burst of (3) bullets
    private IEnumerator FireGunBurst(float bulletWait, float burstWait, GameObject target)
    {
		// Stop shooting if the target is dead
		if (target.gameObject.GetComponent<Avatar>().Dead) 
		{
			StopShooting();
		}
        while (Shooting)
        {
            Shoot(target,BossWeapons.Gun);
            yield return new WaitForSeconds(bulletWait);
            Shoot(target,BossWeapons.Gun);
            yield return new WaitForSeconds(bulletWait);
            Shoot(target,BossWeapons.Gun);
			yield return new WaitForSeconds(burstWait);
			// Stop shooting if the target is dead
			if (target.gameObject.GetComponent<Avatar>().Dead) 
			{
				StopShooting();
			}
        }
    }
	
	private IEnumerator FireBomb(float bulletWait, GameObject target)
	{
		// Stop shooting if the target is dead
		if (target.gameObject.GetComponent<Avatar>().Dead) 
		{
			StopShooting();
		}	
		// The wait comes before each shot, so the first bomb fires bulletWait seconds after the
		// start.
		while (Shooting)
        {
			yield return new WaitForSeconds(bulletWait);
            Shoot(target,BossWeapons.Bomb);
			// Stop shooting if the target is dead
			if (target.gameObject.GetComponent<Avatar>().Dead) 
			{
				StopShooting();
			}
        }
	}
	
	private IEnumerator FirePlasma(float bulletWait, GameObject target)
	{
		// Stop shooting if the target is dead
		if (target.gameObject.GetComponent<Avatar>().Dead) 
		{
			StopShooting();
		}	
		while (Shooting) 
        {
			yield return new WaitForSeconds(bulletWait);
            Shoot(target,BossWeapons.Plasma);
			// Stop shooting if the target is dead
			if (target.gameObject.GetComponent<Avatar>().Dead) 
			{
				StopShooting();
			}
        }
	}

	private void Shoot(GameObject target, BossWeapons weaponType)
	{	
        Vector3 shotStartPos = BulletStartPosition + gameObject.transform.position;
        // The flip mirrors the x offset of the start point by the facing sign. When a BoxCollider2D
        // is present it is overwritten below without the flip.
        shotStartPos.Set(gameObject.transform.position.x + BulletStartPosition.x * Mathf.Sign(gameObject.transform.localScale.x), shotStartPos.y, shotStartPos.z);

        //If the gameobject has a collider, use the collider's starting positions in case the collider was initialized with an offset
        BoxCollider2D startCollider = GetComponent<BoxCollider2D>();

        if (startCollider != null)
        {
            shotStartPos = startCollider.transform.TransformPoint(startCollider.center) + BulletStartPosition;
        }

        //Aim at the target's collider if it has one
        Vector3 targetPos = target.transform.position;
        BoxCollider2D endCollider = target.GetComponent<BoxCollider2D>();

        if (endCollider != null)
        {
            targetPos = endCollider.transform.TransformPoint(endCollider.center);
        }
                    
        // Using the current position to position the projectile to shoot out from
        // Also, the rotation is determined by the angle from the start position to aimed target
        // Here we targeted the center of the GameObject

        float yIntercept = targetPos.y - shotStartPos.y;
        float xIntercept = targetPos.x - shotStartPos.x;
		
        // Atan2 keeps the quadrant, so a target on the left turns the projectile to face left.
        double angle = System.Math.Atan2(yIntercept, xIntercept);
		angle *= (180 / System.Math.PI);

        Vector2 direction = new Vector2(xIntercept, yIntercept);
        direction.Normalize();

        Vector3 startPoint = new Vector3(direction.x, direction.y, 0);

        if (weaponType == BossWeapons.Gun)
        {
            if (gameObject.GetComponent<AudioEffect>())
            {
                gameObject.GetComponent<AudioEffect>().PlayOneShotEffect(AudioEffect.OneShotSoundEffects.PistolShot);
            }

            // Spawned two units along the aim line, away from the boss's own collider.
            GameObject bullet = (GameObject)Instantiate(BossBullet, shotStartPos + startPoint * 2, Quaternion.Euler(new Vector3(0, 0, (float)angle)));
            bullet.GetComponent<Rigidbody2D>().velocity = direction * gunBulletSpeed;
        }
        else if (weaponType == BossWeapons.Bomb)
        {
            if (gameObject.GetComponent<AudioEffect>())
            {
                gameObject.GetComponent<AudioEffect>().PlayOneShotEffect(AudioEffect.OneShotSoundEffects.BombShot);
            }

            GameObject bomb = (GameObject)Instantiate(BossBomb, shotStartPos + startPoint * 2, Quaternion.Euler(new Vector3(0, 0, (float)angle)));
            bomb.GetComponent<Rigidbody2D>().velocity = direction * bombBulletSpeed;
        }
        else if (weaponType == BossWeapons.Plasma)
        {
            if (gameObject.GetComponent<AudioEffect>())
            {
                gameObject.GetComponent<AudioEffect>().PlayOneShotEffect(AudioEffect.OneShotSoundEffects.LaserShot);
            }
            GameObject plasma = (GameObject)Instantiate(BossPlasma, shotStartPos + startPoint * 2, Quaternion.Euler(new Vector3(0, 0, (float)angle)));
            plasma.GetComponent<Rigidbody2D>().velocity = direction * plasmaBulletSpeed;
        }
	}

	public void StartShooting(GameObject target) 
	{
		// The guard stops a second set of coroutines starting while one is already running.
		if (!Shooting && !(target.GetComponent<Avatar>().Dead)) 
		{
			Shooting = true;
			BossTurretHead.gameObject.GetComponent<BossTurret>().SetTarget(target);
        	// Gun bursts, bombs and plasma each run on their own coroutine, every 2, 3 and 5
        	// seconds.
        	StartCoroutine(FireGunBurst(0.5f, gunBurstFireRate, target));
			StartCoroutine(FireBomb(bombFireRate, target));
			StartCoroutine(FirePlasma(plasmaFireRate, target));
		}
	}

	/// <summary>
	/// Clearing attacking lets BossTargeting pick the next squad member still in range on its next
	/// stay callback.
	/// </summary>
	public void StopShooting()
	{
		Shooting = false;
		BossTurretHead.gameObject.GetComponent<BossTurret>().SetTarget(null);
		BossTargetingTrigger.gameObject.GetComponent<BossTargeting>().attacking = false;
		// Any of the fire coroutines can call this, which also ends itself.
		StopAllCoroutines();
	}
}
