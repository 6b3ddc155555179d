using UnityEngine;

public class BossPartController : MonoBehaviour {
	//The boss to which this body part belongs
	public BossMovementController mc;
	public GameObject Bullet;
	private float shotTimer = 0;

	// Use this for initialization
	void Start () {
		mc = transform.parent.GetComponent<BossMovementController> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Parts at rest neither rotate nor fire.
		if (gameObject.transform.rigidbody2D.velocity != Vector2.zero) {
						Vector2 velocity = gameObject.transform.rigidbody2D.velocity;
						float angle = 0;
						if (velocity.x != 0) {
								// Turns the part to face its direction of travel; straight up or
								// down when x velocity is zero.
								angle = Mathf.Atan2 (velocity.y, velocity.x);
						} else {
								angle = (Mathf.PI / 2) * Mathf.Sign (velocity.y);
						}
						gameObject.transform.eulerAngles = new Vector3 (0.0f, 0.0f, angle * Mathf.Rad2Deg);

			//If in air (because of an admittedly poor quick fix)
			if(mc != null && mc.Jumping && mc.AirTime > 1 && mc.AirTime < 3){
				//Check if can shoot & either shoot or reduce timer
				if(shotTimer == 0){
					FireBullet();
				}
				else{
					shotTimer -= Time.deltaTime;
					if(shotTimer < 0){
						shotTimer = 0;
					}
				}
			}
		}
	}

	/// <summary>
	/// Fires two bullets at speed 10, perpendicular to the part's motion, one each way, then waits
	/// 0.5 seconds.
	/// </summary>
	private void FireBullet(){
		if (Bullet != null) {
			shotTimer = 0.5f;
			Vector2 velocity = new Vector2 (-rigidbody2D.velocity.y, rigidbody2D.velocity.x);
			float angle = Mathf.Atan2 (velocity.y, velocity.x);
			//Make the bullet fly toward the plane, from either direction
			GameObject bullet = Instantiate (Bullet, gameObject.transform.position, Quaternion.Euler (new Vector3 (0, 0, angle * Mathf.Rad2Deg))) as GameObject;
			bullet.GetComponent<Rigidbody2D>().velocity = velocity.normalized*10;
			GameObject bullet2 = Instantiate (Bullet, gameObject.transform.position, Quaternion.Euler (new Vector3 (0, 0, (angle * Mathf.Rad2Deg) + 180))) as GameObject;
			bullet2.GetComponent<Rigidbody2D>().velocity = (-velocity).normalized*10;
		}
	}
}
