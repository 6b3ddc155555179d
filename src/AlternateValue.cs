/*
 * Flips a tk2d text mesh between 0 and 1 every half second, forever, from a coroutine started in
 * Start.
 */
using UnityEngine;
using System.Collections;

public class AlternateValue : MonoBehaviour {
	public tk2dTextMesh text;
	private int value = 0;
	
	// Use this for initialization
	void Start () {
		StartCoroutine(Alternate(0.5f));
	}

	IEnumerator Alternate(float time){
		while (true) {
			yield return new WaitForSeconds (time);
			value = (value==0)?1:0;
			text.text = "" + value;
			text.Commit();
		}
	}
}
