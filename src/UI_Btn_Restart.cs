/*
 * On click, reloads the scene stored as Constants.instance.LastPlayedLevel.
 */
using UnityEngine;

public class UI_Btn_Restart : MonoBehaviour {
	
	void OnMouseDown()
	{
		Application.LoadLevel ( Constants.instance.LastPlayedLevel);	
	}
}
