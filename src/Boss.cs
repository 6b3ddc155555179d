using UnityEngine;

public class Boss : MonoBehaviour {

    public GameObject DoorTop;    //Must be Unity-assigned
    public GameObject DoorBottom; //Must be Unity-assigned

	// Use this for initialization
	void Start () {
	}

    /// <summary>
    /// Both door fields must be set in the editor or this call fails.
    /// </summary>
    public void OpenDoors()
    {
        DoorTop.GetComponent<Door>().Open(null);
        DoorBottom.GetComponent<Door>().Open(null);
    }
}
