/*
 * Each frame, puts this object at the attached object's x, y, z -10.
 */
using UnityEngine;

public class CameraAttach : MonoBehaviour {
	public GameObject attachedObject;

	void Update () {
		transform.position = new Vector3(attachedObject.transform.position.x,attachedObject.transform.position.y, -10);
	}
}
