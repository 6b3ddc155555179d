using UnityEngine;

public class Player : MonoBehaviour
{
	public Vector3 hValue = new Vector3(0,0,0);
	
	// Update is called once per frame
	void Update()
	{
		
		float moveHorizontal = Input.GetAxis("Horizontal");
		
		// Input axis is scaled by 0.3 units per frame, so speed depends on frame rate.
		hValue.x = (float)(moveHorizontal * 0.3);
		
		transform.Translate(hValue);
	}
}
