/*
 * Radial menu toggle button that holds one Interaction, forwards it to the main camera's
 * MouseController when pressed, and shows its text on hover.
 */
using UnityEngine;
using System.Collections;

public class RadialButton : tk2dUIToggleButton
{
	private Interaction content;
	private tk2dTextMesh text;
	
	public Interaction Content { get { return content; } set { content = value; } }
	public tk2dTextMesh Text { get { return text; } set { text = value; } }
	
	public IEnumerator ButtonInteraction() {
		if(content != null) {
			Debug.Log(content.Text + " " + content.IsDirectInteraction);
			Camera.main.GetComponent<MouseController>().SetInteractions(content.Text, content.IsDirectInteraction);
		}
		yield return 0;
	}
	
	public IEnumerator HoverText() {
		if(content != null) {
			text.text = content.Text;
			text.Commit();
		} else {
			// A button without content clears the label shared by all buttons.
			text.text = string.Empty;
			text.Commit();
		}
		yield return 0;
	}
}
