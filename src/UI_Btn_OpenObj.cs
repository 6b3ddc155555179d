/*
 * On a mouse press over this object, opens the assigned UI_Menu.
 */
using UnityEngine;

public class UI_Btn_OpenObj : MonoBehaviour {

	public UI_Menu objMenu;
	
	void OnMouseDown()
	{
		objMenu.Open();	
	}
}
