/*
 * Slides the panel between its starting height while open and a local height of 8 while closed; it
 * starts closed, so it moves away during the first frames.
 */
using UnityEngine;

public class UI_Menu : MonoBehaviour {

	float yDefault;
	float yHide = 8f;
	
	bool isOpen;
	
	void Start () 
	{
		yDefault = transform.localPosition.y;	
	}
	
	public void Open()
	{
		isOpen = true;	
	}
	
	public void Close()
	{
		isOpen = false;
	}
	
	
	// Update is called once per frame
	void Update () 
	{
		float target = yDefault;
		if(!isOpen)
		{
			target = yHide;	
		}
		
		float y = transform.localPosition.y;
		y = Mathf.Lerp(y,target,.1f * (Time.deltaTime * 70));
		
		transform.localPosition = new Vector3(transform.localPosition.x,y,transform.localPosition.z);
	}
}
