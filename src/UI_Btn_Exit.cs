/*
 * Quits the application when this object is clicked with the mouse.
 */
using UnityEngine;

public class UI_Btn_Exit : MonoBehaviour {

	void OnMouseDown()
	{
		Application.Quit();
	}
}
