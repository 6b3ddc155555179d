using UnityEngine;

public class VisionPointer : MonoBehaviour {

	public GameObject [] Pointer;
	
	VisionManager manager;
	public VisionTrigger CurrentArea;
	
	void Awake()
	{
		// Needs a VisionManager on the main camera when this object wakes.
		manager = Camera.main.GetComponent<VisionManager>();
		manager.Register(this);
	}
	
	
	public void SetActive(bool option)
	{
		for(int i = 0; i < Pointer.Length; ++i)
		{
			if(Pointer[i] != null)
				Pointer[i].SetActive(option);
		}
	}
	
	void Update()
	{
		if(CurrentArea == null)
		{
			// Keeps the pointers visible while no room has been found for this object; a room
			// that is found shows or hides them itself.
			if(!manager.UpdateEnemyPosition(this))
				SetActive(true);
		}
		else
		{
			if(!CurrentArea.Contains(transform.position,false))
			{
				CurrentArea.RemoveEnemy(this);
				
				// After leaving a room this object looks for a new one; it stays unassigned if no
				// room holds it.
				if(!manager.UpdateEnemyPosition(this))
				{
					CurrentArea = null;
				}
			}
		}
	}
	
}
