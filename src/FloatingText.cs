/*
 * Shows a message above a world point, holds it for half the given time, fades it out over the
 * rest, then destroys itself.
 */
using UnityEngine;
using System.Collections;

public class FloatingText : MonoBehaviour
{
	public tk2dTextMesh text;
	
	public void Initialize(Vector3 location, string message, float time) {
		//Set the location to the correct place
		gameObject.layer = LayerMask.NameToLayer("Background");
		gameObject.transform.position = new Vector3(location.x, location.y + 1f, -2);
		Debug.Log(message);
		text.text = message;
		text.Commit();
		StartCoroutine(DisplayMessage(time));
	}
	
	IEnumerator DisplayMessage(float time) {
		// half starts as the full duration. With time 2, the first loop waits about 1 second, then
		// half takes the remaining 1, so alpha falls from 1 to 0.
		float half = time;
		
		//Wait half of the time to start fading
		while(time > half/2f) {
			time -= Time.deltaTime;
			yield return 0;
		}
		
		half = time;
		
		//Fade out
		while(time >= 0) {
			time -= Time.deltaTime;
			text.color = new Color(text.color.r, text.color.g, text.color.b, Mathf.Lerp(0, 1, time/half));
			yield return 0;
		}
		
		End();
	}
	
	public void End() {
		text.text = string.Empty;
		Debug.Log("done");
		text.Commit();
		Destroy(gameObject);
	}
}
