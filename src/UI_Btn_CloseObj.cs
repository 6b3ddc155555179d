/*
 * On a mouse press over this object, closes the assigned UI_Menu.
 */
using UnityEngine;

public class UI_Btn_CloseObj : MonoBehaviour {
	
	public UI_Menu objMenu;
	
	void OnMouseDown()
	{
		objMenu.Close();	
	}
}
