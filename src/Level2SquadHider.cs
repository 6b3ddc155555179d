/*
 * Sets up the level-2 scene from Level2State on Start. It activates the squad for the starting
 * section and centres the main camera on it, keeping the camera's z. When a first-visit camera
 * location is set and the state is First, that location overrides the squad position.
 */
using UnityEngine;

public class Level2SquadHider : MonoBehaviour {

    public GameObject Squad1;
    public GameObject Squad2;
    public Camera MainCamera;
   
    public Vector3 FirstVisitDefaultCameraLocation = Vector3.zero;

    void Start () {

        // hide squad members
        int starting = Level2State.instance.StartingSection;
        // A starting section other than 1 or 2 leaves both squads and the camera as placed.
        if (starting == 1)
        {
            Squad1.SetActive(true);
            Squad2.SetActive(false);

            MainCamera.transform.position = new Vector3(Squad1.transform.position.x, Squad1.transform.position.y, MainCamera.transform.position.z);
        }
        if (starting == 2)
        {
            Squad1.SetActive(false);
            Squad2.SetActive(true);

            MainCamera.transform.position = new Vector3(Squad2.transform.position.x, Squad2.transform.position.y, MainCamera.transform.position.z);            
        }

        // Vector3.zero means unset, so a camera location at the exact origin cannot be chosen.
        if (FirstVisitDefaultCameraLocation != Vector3.zero && Level2State.instance.State == Level2State.States.First) {
            MainCamera.transform.position = new Vector3(FirstVisitDefaultCameraLocation.x, FirstVisitDefaultCameraLocation.y, MainCamera.transform.position.z);
        }
	}
}
