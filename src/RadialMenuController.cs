/*
 * Fills the radial menu's buttons with interaction options, gives every button the one shared
 * label, and clears that label when the menu is hidden.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RadialMenuController : MonoBehaviour
{
	public RadialButton[] Buttons;
	public RadialButton Left;
	public RadialButton Right;
	public List<Interaction> allButtonContent = new List<Interaction>();
	public tk2dTextMesh text;
	
	void Start() {
		foreach(RadialButton rb in Buttons) {
			rb.Text = text;
		}
	}
	
	public void UpdateRadialButtonContent(Interaction[] content) {
		allButtonContent.Clear();
		allButtonContent.AddRange(content);
		
		updateCurrentButtonContent(0, Buttons.Length);
	}
	
	private void updateCurrentButtonContent(int start, int end) {
		int index = 0;
		bool empty = false;
		// Null options are skipped without using a button; past the last option each remaining
		// button gets null, so 2 options on 5 buttons leave buttons 2 to 4 empty.
		for(; start < end; start++) {
			if(start >= allButtonContent.Count) {
				empty = true;
			}

			if(!empty) {
				if(allButtonContent[start] != null) {
					Debug.Log(allButtonContent[start].Text + " " + start);
					Buttons[index++].Content = allButtonContent[start];
				}
			} else {
				Buttons[index++].Content = null;
			}
		}
	}
	
	public void Enable() {
		gameObject.SetActive(true);
	}
	
	public void Disable() {
		text.text = string.Empty;
		text.Commit();	
		gameObject.SetActive(false);
	}

	IEnumerator UpdateText() {
		yield return 0;
	}
}
