using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

public class BossMovementController : MonoBehaviour {
	//Bounds of this boss plane
	public int LeftBound;
	public int RightBound;
	public int UpperBound;
	public int Floor;
	private GameObject head;
	private GameObject[] parts;
	private bool initialized = false;
	private bool jumping = false;
	public float JumpWaitTime = 0.5f;
	public bool MovementEnabled = true;
	//Leniency range for landing on the ground
	private float distanceLeniency = 1.0f;
	private float jumpTimer = 0;
	public bool Jumping{
		get { return jumping; }
	}
	public float AirTime;
	//Variables for calculating the beginning and end of the path
	private float startX;
	private float targetX;
	private float theta;
	private float targetHeight;
	//Track game time when moving
	private DateTime startTime;

	// Use this for initialization
	void Start () {
		head = GameObject.Find("BossHead");
		List<GameObject> transforms = new List<GameObject> ();
		foreach (Transform t in transform.Cast<Transform>().OrderBy(t=>t.name)) {
			transforms.Add(t.gameObject);
		}
		parts = transforms.ToArray ();
	}
	
	// Update is called once per frame
	void Update () {
		if (MovementEnabled) {
			if (jumping) {
				AirTime += Time.deltaTime;
			}
			//Jump command, we are really just throwing the body parts in the direction of the desired location
			if (!jumping && jumpTimer == 0) {
				//If we haven't established the boss's size, make it
				if (!initialized) {
					initializeBoss ();
				} else {
					placeBodyParts (true);
				}
				startX = head.transform.position.x;
				//Determine a leap location. Make it at least 1/5 the width of the whole stage
				float length;
				// Rerolls until the leap covers at least a fifth of the arena width. Integer
				// division: a width of 24 gives 4.
				do {
					targetX = UnityEngine.Random.Range (LeftBound, RightBound);
					length = Math.Abs (targetX - startX);
				} while ((length) < ((RightBound - LeftBound) / (5)));
				//Constant for the departure angle
				theta = UnityEngine.Random.Range (50, 70);
				//Half-height is easier to calculate, so here's '1/2 of the h equation' calculated
				targetHeight = ((length * Mathf.Tan (Mathf.Deg2Rad * theta))/(4));

				//TESTING: DRAW LINES CALLED THROUGH TO SHOW ARC
				Debug.DrawLine (new Vector3 (startX, Floor), new Vector3 (startX + (targetX - startX) / 2, Floor + targetHeight), Color.red, 10.0f);
				Debug.DrawLine (new Vector3 (targetX, Floor), new Vector3 (startX + (targetX - startX) / 2, Floor + targetHeight), Color.red, 10.0f);
				     
				Vector3 velocity = BallisticVelocity(new Vector3(targetX, Floor, 0), theta);
				StartCoroutine(Launch(velocity));
				//Set boss jump flag to true for animation purposeS
				jumping = true;
			} 
			//Else we're still jumping, so don't interrupt
			else if(!jumping) {
				// Cooldown is clamped at zero so the equality test above can pass.
				jumpTimer -= Time.deltaTime;
				if(jumpTimer < 0){
					jumpTimer = 0;
				}
			}
			//Check if the head's target commands matched, and make sure it's touching the ground
			else if (Math.Abs (head.transform.position.x - (targetX)) < distanceLeniency) {
				if(Math.Abs (head.transform.position.y - (Floor)) < distanceLeniency){
					//Reset flag
					jumping = false;
					// After landing, movement pauses for 2 seconds before the next leap.
					jumpTimer = 2;
					AirTime = 0;
				}
			}
		}
	}

	/// <summary>
	/// All parts are frozen first, then released one at a time with the same velocity, JumpWaitTime
	/// apart, so the body trails the head along the arc.
	/// </summary>
	IEnumerator Launch(Vector3 velocity){
		for (int i = 0; i<parts.Length; i++) {
			parts[i].rigidbody2D.gravityScale = 0;
			parts[i].rigidbody2D.velocity = Vector2.zero;
		}
		for (int i=0; i<parts.Length; i++) {
			//Don't need to do anything else than to set the velocities
			parts[i].rigidbody2D.velocity = velocity;
			parts[i].rigidbody2D.gravityScale = 1;
			yield return new WaitForSeconds(JumpWaitTime);
		}
	}

	//Calculate velocity vector for a projectile to hit the target given an INITIAL angle
	Vector2 BallisticVelocity(Vector3 target, float angleInDegrees) {
		Vector2 directionVector;
		//General direction of the velocity path
		directionVector = target - head.transform.position;
		//Save the y value, since we're ignoring it for this calculation
		float displacementY = directionVector.y;
		//Set the head of the direction vector to be 0
		directionVector.y = 0;
		//No need to know the height above or down over
		float displacementX = directionVector.magnitude;
		//Convert the angle to radians
		float angleInRadians = angleInDegrees * Mathf.Deg2Rad;
		//Variable to adjust the height of this arc (subtract vs add y)
		//Another variable to adjust the distance of the arc (added to displacement X affects this)
		directionVector.y = displacementX * Mathf.Tan(angleInRadians);
		// Adjusts the range for the height difference between head and target.
		displacementX += displacementY / Mathf.Tan(angleInRadians);
		//Calculate the initial velocity to hit the target
		float inicialVelocity = Mathf.Sqrt((displacementX * Physics.gravity.magnitude) /
		                              + Mathf.Sin(2 * angleInRadians)); 
		
		//Return the velocity 
		return inicialVelocity * directionVector.normalized;               
	}

	void OnTriggerEnter2D(Collider2D collider){
		if (collider.gameObject != null && GameTags.GameObjectHasTags (collider.gameObject, GameTags.Tags.Boss)) {
			// Boss parts inside this trigger are hidden and shown again when they leave.
			SpriteRenderer m;
			if((m=collider.GetComponent<SpriteRenderer>())!=null)
				m.enabled = false;
		}
	}
	
	void OnTriggerExit2D(Collider2D collider){
		if (collider.gameObject != null && GameTags.GameObjectHasTags (collider.gameObject, GameTags.Tags.Boss)) {
			SpriteRenderer m;
			if((m=collider.GetComponent<SpriteRenderer>())!=null)
				m.enabled = true;
		}
	}

	//Function to set the body values of the boss
	private void initializeBoss(){
		//Put the head in the middle of the screen away from static squad
		placeBodyParts (false);
		BoxCollider2D boss = GetComponent<BoxCollider2D> ();
		//Set hitbox resizing based on BossInfo, add some padding with large numbers
		boss.center = new Vector2((LeftBound + ((RightBound - LeftBound)/2)), Floor - 57);
		boss.size = new Vector2(((RightBound - LeftBound)*(1.2f)), 108f);
	}

	/// <summary>
	/// Every part is moved to one point, the centre or a random x; the joints pull them back into
	/// shape.
	/// </summary>
	private void placeBodyParts(bool useRand){
		Vector3 pos;
		if (!useRand) {
			pos = new Vector3 (((LeftBound + ((RightBound - LeftBound)/2))), Floor, head.transform.position.z);
		} else {
			pos = new Vector3 (UnityEngine.Random.Range (LeftBound, RightBound), Floor, head.transform.position.z);
		}
		//Move all the body parts to that position (they should be connected through the hinge joints)
		foreach (GameObject part in parts) {
			part.transform.position = pos;
		}
	}
}
