using UnityEngine;

public class CameraController : MonoBehaviour {

    public GameObject[] CameraFocusedGameObjects; //Input array of gameobjects that are to be focused
    private GameObject currentFocusedGameObject;
    const int focusHeight = 5; //y-axis offset of focused camera to prevent "microfolding"

    private EdgePan edgePanScript;
    private Zoom zoomScript;

	// Use this for initialization
	public void Start () 
    	{
		edgePanScript = gameObject.GetComponent<EdgePan>();
		zoomScript = gameObject.GetComponent<Zoom>();
	}

	// Update is called once per frame
	public void Update () 
    	{
        // Only F1 to F4 are read, and never past the end of the array, so shorter arrays are fine.
        for (int i = 0; i < 4 && i < CameraFocusedGameObjects.Length; i++) //Focus on a specified object from an input array when F(number) is pressed
        { //Loop prevents exception errors if the specified GameObject or F(number) key input has not been initialized
            if (Input.GetKeyDown(KeyCode.F1 + i))
            {
                // Pressing the key of the unit already followed releases focus and hands control
                // back to edge panning.
                if (currentFocusedGameObject != CameraFocusedGameObjects[i])
                {
                    edgePanScript.PanningEnabled = false;
                    currentFocusedGameObject = CameraFocusedGameObjects[i];
                }
                else
                {
                    edgePanScript.PanningEnabled = true;
                    currentFocusedGameObject = null;
                }
            }
        }

        // Focus is reapplied every frame so the camera tracks the unit while it moves.
        if (currentFocusedGameObject != null)
        {
            FocusOn(currentFocusedGameObject);
        }
	}

    public void FocusOn(GameObject gameObject)
    {
        // The upward offset scales with zoom: at orthographic size 6 with min 1 and max 6, it is 5
        // * 6 / 5 = 6 units above the target.
        transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + focusHeight * Camera.main.orthographicSize / (zoomScript.OrthographicSizeMax-zoomScript.OrthographicSizeMin), transform.position.z);
    }
}
