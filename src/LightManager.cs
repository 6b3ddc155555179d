using UnityEngine;

/// <summary>
/// Applies a global light override chosen through LightOption and restores each room's own state
/// when the option returns to Normal.
/// </summary>
public class LightManager : MonoBehaviour {

	public GameObject[] RoomsWithLight;
    public enum LightOptions{ Normal, AllLightsOn, AllLightsOff};
    public LightOptions LightOption;
    private bool[] savedState;


	// Update is called once per frame
	void Update () {
        // Throws if RoomsWithLight is empty.
        Debug.Log(RoomsWithLight[0].name);

        if (LightOption == LightOptions.AllLightsOff)
        {
            // The snapshot is taken on the first override frame only, so it records the state from
            // before the override.
            saveNormalState();
            ToggleAllLightsOff();
            LightOption = LightOptions.AllLightsOff;
        }
        else if (LightOption == LightOptions.AllLightsOn)
        {
            saveNormalState();
            ToggleAllLightsOn();
            LightOption = LightOptions.AllLightsOn;
        }
        else if(savedState != null)
        {
            revertToNormalState();
            LightOption = LightOptions.Normal;
        }
	}

    /// <summary>
    /// Toggles back each room whose light differs from the snapshot, then drops the snapshot.
    /// </summary>
    private void revertToNormalState()
    {
        for (int i = 0; i < RoomsWithLight.Length; i++)
        {
                if (savedState[i] != RoomsWithLight[i].GetComponent<RoomLight>().LightEnabled)
                {
                    RoomsWithLight[i].GetComponent<RoomLight>().Toggle();
                }
            }
            savedState = null;

    }
    private void saveNormalState()
    {
        if (savedState != null)
        {
            return;
        }
        Debug.Log(RoomsWithLight.Length);
        savedState = new bool[RoomsWithLight.Length];
        for (int i = 0; i < RoomsWithLight.Length; i++)
        {
            savedState[i] = RoomsWithLight[i].GetComponent<RoomLight>().LightEnabled;
        }
    }

    /// <summary>
    /// Toggles only the first entry that matches room; objects not in RoomsWithLight are ignored.
    /// </summary>
    public void ToggleLight(GameObject room)
    {

        foreach (var light in RoomsWithLight)
        {
            if (light == room)
            {

                light.GetComponent<RoomLight>().Toggle();
                break;
            }
        }
    }

    /// <summary>
    /// place must lie within RoomsWithLight.
    /// </summary>
    public void ToggleLight(int place)
    {
       
         RoomsWithLight[place].GetComponent<RoomLight>().Toggle();
        
    }
    public void ToggleAllLights()
    {
        foreach (var light in RoomsWithLight)
        {
             light.GetComponent<RoomLight>().Toggle();
        }
    }

    public void ToggleAllLightsOff()
    {
        foreach (var light in RoomsWithLight)
        {
            if (light.GetComponent<RoomLight>().LightEnabled)
            {
                light.GetComponent<RoomLight>().Toggle();
            }
        }
    }

    public void ToggleAllLightsOn()
    {
        foreach (var light in RoomsWithLight)
        {
            if (!light.GetComponent<RoomLight>().LightEnabled)
            {
                light.GetComponent<RoomLight>().Toggle();
            }
        }
    }
}
