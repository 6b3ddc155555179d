using UnityEngine;

public class Zoom : MonoBehaviour {

    public Camera[] LinkedCameras;
    public int OrthographicSizeMin = 1;                     //Min zoom factor
    public int OrthographicSizeMax = 6;                     //Max zoom factor
    public int OrthographicIncrement = 1;                   //Zoom increments
    public bool ZoomingEnabled = true;

    void Awake ()
    {
        //For testing/debugging purposes - all cameras are linked and repositionsed to the current GameObject's position
        for (int i = 0; i < LinkedCameras.Length; i++)
        {
            // Each linked camera is moved onto this object so all of them share one view.
            LinkedCameras[i].transform.localPosition = new Vector3(0f, 0f, 0f);
        }
    }

    // Adjusts the camera zoom factor depending on if the mouse scroll wheel was turned up or down
    // Zoom is clamped within the min and max camera's orthographic size
    public void Update()
    {
        // The toggle only works in debug builds.
        if (Debug.isDebugBuild && Input.GetKeyDown(KeyCode.Z))
        {
            ZoomingEnabled = !ZoomingEnabled;
        }

        if (ZoomingEnabled)
        {         
            // Scrolling down enlarges the orthographic size, which zooms out.
            if (Input.GetAxis("ScrollWheel") < 0)
            {
                Camera.main.orthographicSize += OrthographicIncrement;
            }
            if (Input.GetAxis("ScrollWheel") > 0)
            {
                Camera.main.orthographicSize -= OrthographicIncrement;
            }
            // Clamped after both checks so one step can never leave the range that EdgePan and
            // CameraController divide by.
            Camera.main.orthographicSize = Mathf.Clamp(Camera.main.orthographicSize, OrthographicSizeMin, OrthographicSizeMax);
        }
    }

    /// <summary>
    /// Changes the active camera based on the input array.
    /// </summary>
    /// <param name="cameras"> Boolean array with length+1, where all cameras in the scene will be activate/deactivated. </param>
    public void Status(params bool[] cameras)
    {
        if (cameras != null)
        {
            // A single flag is not applied to EdgePan; a one-element array changes nothing.
            if (cameras.Length > 1)
            {
                if (cameras[0])
                {
                    Camera.main.gameObject.GetComponent<EdgePan>().enabled = true;
                }
                else
                {
                    Camera.main.gameObject.GetComponent<EdgePan>().enabled = false;
                }
            }
              
            for (int i = 1; (i < cameras.Length && i - 1 < LinkedCameras.Length); i++)
            {
                if (cameras[i])
                {
                    LinkedCameras[i-1].gameObject.SetActive(true);
                }
                else
                {
                    LinkedCameras[i-1].gameObject.SetActive(false);
                }
            }
        }
    }
}
