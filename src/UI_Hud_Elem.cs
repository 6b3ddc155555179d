/*
 * Starts the element 1.7 units above its placed height and, after delay seconds, eases it back
 * down to that height.
 */
using UnityEngine;

public class UI_Hud_Elem : MonoBehaviour {

	float yDefault;
	float yHide;
	public float delay;
	public float yRate = 0.03f;
	void Start () {
		yDefault = transform.localPosition.y;
		yHide = transform.localPosition.y + 1.7f;
		
		transform.localPosition = new Vector3(transform.localPosition.x,yHide,transform.localPosition.z);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(delay <= 0f)
		{
			float target = yDefault;
			float y = transform.localPosition.y;
			// Scaling by deltaTime times 70 makes each step's blend equal yRate at 70 frames per
			// second.
			y = Mathf.Lerp(y,target,yRate * (Time.deltaTime * 70));
			
			transform.localPosition = new Vector3(transform.localPosition.x,y,transform.localPosition.z);
		}
		else
		{
			delay -= Time.deltaTime;		
		}
	}
}
