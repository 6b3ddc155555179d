using UnityEngine;
using UnityEngine.UI;

public class EdgePan : MonoBehaviour
{

    //Set the maximum coordinates allowed inside the camera bounds
    public float TopCameraBound;
    public float BottomCameraBound;
    public float RightCameraBound;
    public float LeftCameraBound;

    public bool PanningEnabled;

    /// <summary>
    /// Read once when the component is created, so a later resolution change is not picked up here.
    /// </summary>
    private readonly int screenHeight = Screen.height; //Resolution
    private readonly int screenWidth = Screen.width; //Resolution

	public float MaxSpeed = 4f; //Maximum panning speed when the mouse is on the bounding box
	public float MinSpeed = 1f;	//Minimum panning speed when the mouse is inside the bounding box
    public float SpeedIncrements = 8f;
	public float PanXBoundary = 40f; //Set the x-offset length of the panning bounding box starting from the edge of the screen
    public float PanYBoundary = 40f; //Set the y-offset length of the panning bounding box starting from the edge of the screen
    public bool CameraClippingEnabled = true;

    // Update is called once per frame
    public void Update()
    {
        if (Input.GetKeyDown("space"))
		{
			PanningEnabled = !PanningEnabled;
		}

        if (Input.GetKeyDown("c"))
        {
            CameraClippingEnabled = !CameraClippingEnabled;
        }
    }

    public void FixedUpdate()
    {
        if (PanningEnabled)
        {
            // Speeds are already scaled by deltaTime and zoom in the getters.
            transform.position += new Vector3(GetXSpeed(), GetYSpeed());

            if (CameraClippingEnabled)
            {
                Zoom zoomScript = GetComponent<Zoom>();

                //Adjusts boundary clamping depending on the zoom factor
                float leftMapBound = LeftCameraBound + Camera.main.orthographicSize * Camera.main.aspect * Mathf.Lerp(0, (1 / 2f), (Camera.main.orthographicSize - zoomScript.OrthographicSizeMin) / (zoomScript.OrthographicSizeMax - zoomScript.OrthographicSizeMin));
                float rightMapBound = RightCameraBound - Camera.main.orthographicSize * Camera.main.aspect * Mathf.Lerp(0, (1 / 2f), (Camera.main.orthographicSize - zoomScript.OrthographicSizeMin) / (zoomScript.OrthographicSizeMax - zoomScript.OrthographicSizeMin));
                float bottomMapBound = BottomCameraBound + Camera.main.orthographicSize * Mathf.Lerp(0, (1 / 2f), (Camera.main.orthographicSize - zoomScript.OrthographicSizeMin) / (zoomScript.OrthographicSizeMax - zoomScript.OrthographicSizeMin));
                float topMapBound = TopCameraBound - Camera.main.orthographicSize * Mathf.Lerp(0, (1 / 2f), (Camera.main.orthographicSize - zoomScript.OrthographicSizeMin) / (zoomScript.OrthographicSizeMax - zoomScript.OrthographicSizeMin));

                // Clamping follows the move so the camera never rests outside the bounds for a
                // physics step.
                transform.position = new Vector3(
                Mathf.Clamp(transform.position.x, leftMapBound, rightMapBound),
                Mathf.Clamp(transform.position.y, bottomMapBound, topMapBound),
                transform.position.z);
            }
        }
    }

    /// <summary>
    /// Determine the speed at which the camera pans along the x-axis
    /// </summary>
    /// <returns></returns>
    float GetXSpeed()
    {
		
        // The edge band is split into SpeedIncrements steps, so speed rises the deeper the mouse
        // sits inside the band.
        float boundIncrements = PanXBoundary / SpeedIncrements; 

        float xSpeed = 0f;

        if (Input.mousePosition.x > (screenWidth - PanXBoundary)) //Increase the panning speed if the mouse is on the right bounding box
        {            
            // With the defaults (band 40, 8 steps, speed range 1 to 4), a mouse 20 pixels into the
            // band gives 20 / 5 * 0.375 = 1.5.
            xSpeed = (Input.mousePosition.x - (screenWidth - PanXBoundary)) / boundIncrements * ((MaxSpeed-MinSpeed) / SpeedIncrements);
        }
		else if (Input.mousePosition.x < PanXBoundary) //Increase the panning speed if the mouse is on the left bounding box
		{
			xSpeed = -(PanXBoundary - Input.mousePosition.x ) / boundIncrements * ((MaxSpeed-MinSpeed) / SpeedIncrements);
		}

        if (xSpeed != 0)
        {
            // A nonzero speed is pushed into MinSpeed..MaxSpeed, keeping its sign, so even the
            // outer edge of the band pans at least MinSpeed.
            xSpeed = (xSpeed > 0) ? Mathf.Clamp(xSpeed, MinSpeed, MaxSpeed) : Mathf.Clamp(xSpeed, -MaxSpeed, -MinSpeed);
        }

        // Panning scales with the orthographic size, so it covers the same share of the screen at
        // any zoom.
        return xSpeed * Time.deltaTime * Camera.main.orthographicSize * (1 / 2f);
    }

    /// <summary>
    /// Determine the speed at which the camera pans along the y-axis
    /// </summary>
    /// <returns></returns>
    float GetYSpeed()
    {
        float boundIncrements = PanYBoundary / SpeedIncrements; 

        float ySpeed = 0;

        // Same banding as the x-axis, using screen height and PanYBoundary.
        if (Input.mousePosition.y > screenHeight - PanYBoundary)
        {
            ySpeed = (Input.mousePosition.y - (screenHeight - PanYBoundary)) / boundIncrements * ((MaxSpeed-MinSpeed) / SpeedIncrements);
        }
        else if (Input.mousePosition.y < PanYBoundary)
        {
            ySpeed = -(PanYBoundary - Input.mousePosition.y) / boundIncrements * ((MaxSpeed-MinSpeed) / SpeedIncrements);
        }

        if (ySpeed != 0)
        {
            ySpeed = (ySpeed > 0) ? Mathf.Clamp(ySpeed, MinSpeed, MaxSpeed) : Mathf.Clamp(ySpeed, -MaxSpeed, -MinSpeed);
        }
        
        return ySpeed * Time.deltaTime * Camera.main.orthographicSize * (1 / 2f);
    }
}
