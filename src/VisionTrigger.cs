/*
 * One room of the vision system: a trigger collider tested on x and y, a fog cube drawn over it,
 * and the set of enemy pointers inside. Active means the room is seen, with its fog cleared and
 * its enemy pointers shown. Contains with the squad flag counts squad members. Commit then
 * activates and marks explored a room that has any, or deactivates a room that has none, and
 * resets the count. EnableFog and DisableFog force a state and lock it against those changes until
 * Release.
 */
using UnityEngine;
using System.Collections.Generic;

public class VisionTrigger : MonoBehaviour {
	
	public float Red = 0;
	public float Green = 0;
	public float Blue = 0;
	public float Alpha = 1f;
	
	public bool ExploredRoom = false;
	
	public bool Active = false;
	
	GameObject fog;
	
	bool lockedState = false;
	
	int squadMembers = 0;
	
	VisionManager manager;
	
	HashSet<VisionPointer> enemies = new HashSet<VisionPointer>();	
	
	void Start () 
	{
		
	}
	
	void Awake () 
	{
		manager = Camera.main.GetComponent<VisionManager>();
		
		fog = GameObject.CreatePrimitive(PrimitiveType.Cube);
		fog.layer = LayerMask.NameToLayer("Background");
			
		fog.transform.parent = transform;
		fog.transform.localRotation = Quaternion.identity;
		fog.transform.localPosition = Vector3.zero;
		fog.transform.localScale = Vector3.one;
		
		fog.renderer.material.shader = Shader.Find("Transparent/Diffuse");
		
		UpdateFog();
		
		// Unless Active was set true beforehand, Deactivate changes nothing here and the colour
		// from UpdateFog stays.
		Deactivate();
	}
	
	void fogExplored()
	{
		fog.renderer.material.color = new Color(Red,Green,Blue,Alpha / 2f);
	}
	void fogUnexplored()
	{	 
		fog.renderer.material.color = new Color(Red,Green,Blue,Alpha);
	}
	void fogHide()
	{
		fog.renderer.material.color = new Color(Red,Green,Blue,0f);
	}
	
	public void AddEnemy(VisionPointer target)
	{
		enemies.Add(target);
		updateVision(target);
	}
	public void RemoveEnemy(VisionPointer target)
	{
		enemies.Remove(target);
		
		updateVision(target);
	}
	/// <summary>
	/// A pointer is shown exactly while this room is Active; this runs on both add and removal.
	/// </summary>
	void updateVision(VisionPointer target)
	{	
		if(!Active)
		{
			target.SetActive(false);
		} else {
			target.SetActive(true);
		}
	}
	
	public bool Contains(Vector3 position, bool squadmember)
	{
		if(squadmember) 
		{
			// Only the x and y of the position are tested against the 2D collider.
			bool ret = collider2D.OverlapPoint(new Vector2(position.x,position.y));
			
			if(ret)
				squadMembers++;
			
			return ret;
		}
		
		return collider2D.OverlapPoint(new Vector2(position.x,position.y));
	}
	
	public void Commit()
	{
		//squadmember enters? A room whose fog is locked keeps its enemies as they are.
		if(squadMembers > 0)
		{
			if(!Active && !lockedState)
			{
				Activate();
				
				ExploredRoom = true;
			
				ShowInteractables();
			}
		} 
		else //nothing else is in here
		{
			if(Active && !lockedState)
			{
				Deactivate();
				
				HideInteractables();
			}
		}
		
		// The count is cleared on every Commit, so it holds only the members counted since the
		// previous one.
		squadMembers = 0;
	}
	
	public void HideInteractables()
	{
		foreach(VisionPointer p in enemies)
		{
			if(Contains(p.gameObject.transform.position,false))
			{
				p.SetActive(false);
			}
		}
	}
	public void ShowInteractables()
	{
		foreach(VisionPointer p in enemies)
		{
			if(Contains(p.gameObject.transform.position,false))
			{
				p.SetActive(true);
			}
		}
	}
	
	public void Release()
	{
		lockedState = false;
		// Release repaints from Active but does not rerun Commit's enemy updates; the next Commit
		// can change the state again.
		UpdateFog();
	}
	public void EnableFog()
	{
		if(ExploredRoom)
		{
			fogExplored();
		} else {
			fogUnexplored();
		}
		
		// Forcing fog on makes the room count as unseen, and the lock keeps Commit from undoing
		// it; enemy pointers keep their current visibility.
		Active = false;
		lockedState = true;
	}
	public void DisableFog()
	{
		fogHide();
		
		ShowInteractables();		
		
		Active = true;
		
		lockedState = true;
	}
	public void UpdateFog()
	{
		if(Active)
		{
			fogHide();
		} else if(!Active && ExploredRoom){
			fogExplored();
		} else if(!Active && !ExploredRoom){
			fogUnexplored();
		}
	}
	public void Activate()
	{
		if(!lockedState)
		{
			if(!Active)
			{
				fogHide();
				Active = true;
			}
		}
	}
	public void Deactivate()
	{
		if(!lockedState)
		{
			if(Active && ExploredRoom)
			{
				fogExplored();
				Active = false;
			} else if(Active && !ExploredRoom){
				fogUnexplored();
				Active = false;
			}
		}
	}
	public void Toggle()
	{
		if(!lockedState)
		{
			if(Active && ExploredRoom)
			{
				fogExplored();
				Active = false;
			} else if(Active && !ExploredRoom){
				fogUnexplored();
				Active = false;
			} else if(!Active){
				fogHide();
				Active = true;
			}
		}
	}
}
