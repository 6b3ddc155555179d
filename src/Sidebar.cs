/*
 * Slides a panel along x by its own width, between its starting local position and an offset from
 * it, with TogglePop switching between the two.
 */
using UnityEngine;
using System.Collections;

public class Sidebar : MonoBehaviour {
	public GameObject targetObject;

	Vector3 position = Vector3.zero;
	public GameObject ObjectAnchor;
	public float TransitionRate;
	public bool PopOutToTheLeft;
	float distanceToTravel;
	bool poppedIn = false;

	public void Start(){
		position = targetObject.transform.localPosition;
		distanceToTravel = targetObject.renderer.bounds.size.x;
	}

	public IEnumerator TogglePop () {
		if (poppedIn) {
			poppedIn = false;
			StartCoroutine("PopOut");
		} else {
			poppedIn = true;
			StartCoroutine("PopIn");
		}
		yield return 0;
	}

	public IEnumerator PopIn () {
		// Slides in only from rest, so a pop-in requested mid-slide is ignored. With width 2 and
		// rest x 5, the target is x 7 when PopOutToTheLeft is set and x 3 otherwise.
		if(position == targetObject.transform.localPosition) {
			if(PopOutToTheLeft) {
				StartCoroutine(transitionMenu(new Vector3(position.x + distanceToTravel,position.y,position.z)));
			} else {
				StartCoroutine(transitionMenu(new Vector3(position.x - distanceToTravel,position.y,position.z)));
			}
		}
		yield return 0;
	}

	public IEnumerator PopOut () {
		// A pop-in slide still running is stopped, so only one slide pulls the panel.
		StopAllCoroutines();
		StartCoroutine(transitionMenu(position));
		yield return 0;
	}

	IEnumerator transitionMenu(Vector3 destination) {
		Debug.Log(destination + " " + targetObject.transform.localPosition);
		// Each frame covers TransitionRate*deltaTime of the remaining gap, for example a tenth at
		// rate 5 and 0.02 s. Once within 0.3 units, the panel snaps to the destination.
		while((targetObject.transform.localPosition-destination).magnitude > 0.3) {
			targetObject.transform.localPosition = Vector3.Lerp(targetObject.transform.localPosition,destination,TransitionRate*Time.deltaTime);
			yield return 0;
		}
		targetObject.transform.localPosition = destination;
		yield return 0;
	}
}
