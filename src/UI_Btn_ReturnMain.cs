/*
 * On click, loads scene index 0 and records level 0 as current.
 */
using UnityEngine;

public class UI_Btn_ReturnMain : MonoBehaviour {

	void OnMouseDown()
	{
		Application.LoadLevel(0);
		Constants.instance.CurrentLevel = 0;
	}
}
