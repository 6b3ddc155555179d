/*
 * Applies horizontal input as a physics force each FixedUpdate, adding no push once local x speed
 * reaches 10 in the pressed direction.
 */
using UnityEngine;

public class CharacterController : MonoBehaviour {
	public void FixedUpdate () {
		var localVelocity = transform.InverseTransformDirection(rigidbody2D.velocity);

		if (Input.GetAxis ("Horizontal") == 1){
			if(localVelocity.x < 10){
				if(rigidbody2D.velocity.x < 0){
					// Moving opposite to the pressed direction gets triple force, 30 instead of
					// 10, so reversing is quicker than accelerating.
					rigidbody2D.AddForce(Vector2.right*30);
				}
				else{
					rigidbody2D.AddForce(Vector2.right*10);
				}
			}
		}
		
		
		
		if (Input.GetAxis ("Horizontal") == -1){
			if(localVelocity.x > - 10){
				if(rigidbody2D.velocity.x > 0){
					rigidbody2D.AddForce(-Vector2.right*30);
				}
				else{
					rigidbody2D.AddForce(-Vector2.right*10);
				}
			}
		}
	}
}
