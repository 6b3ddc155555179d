/*
 * Tracks which vision rooms hold squad members and enemies, and drives each room's fog. Reload
 * gathers rooms tagged Vision and squad members tagged Selectable, places registered enemies, then
 * starts Run, which every quarter second finds each member's room and commits every room. Finding
 * a room through Contains with the squad flag raises that room's count, and Commit reads and
 * clears it, so both must happen in the same pass. The other methods apply explore, fog and lock
 * changes to every room at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VisionManager : MonoBehaviour {

	List<VisionTrigger> fogObjects;
	public List<GameObject> SquadMembers;
	public List<VisionPointer> RegisteredObjects;
	
	List<VisionTrigger> locations;
	
	bool interrupted = false;
	
	void Start () 
	{
		Reload();
	}
	
	public void Register(VisionPointer trigger)
	{
		RegisteredObjects.Add(trigger);
	}
	
	public void Reload()
	{
		interrupted = true;
		// A Run loop waiting out its quarter second would miss the flag, so it is stopped here.
		StopAllCoroutines();
		
		GameObject [] objects = GameTags.GetGameObjectsWithTagsToArray(GameTags.Tags.Vision);
		
		fogObjects = new List<VisionTrigger>();
		for(int i = 0; i < objects.Length; ++i)
		{
			if(objects[i].GetComponent<VisionTrigger>())
				fogObjects.Add(objects[i].GetComponent<VisionTrigger>());
		}
		
		SquadMembers = new List<GameObject>();
		// locations runs parallel to SquadMembers and holds each member's last known room, or
		// null.
		locations = new List<VisionTrigger>();
		objects = GameTags.GetGameObjectsWithTagsToArray(GameTags.Tags.Selectable);
		
		foreach(GameObject o in objects)
		{
			SquadMembers.Add(o);
			locations.Add(null);
		}
		
		UpdateEnemyPositions();
		UpdateSquadPositions();
		
		interrupted = false;
		
		StartCoroutine(Run());
	}
	
	public bool UpdateEnemyPosition(VisionPointer target)
	{
		foreach(VisionTrigger j in fogObjects)
		{
			// Only the first room that contains the position is used.
			if(j.Contains(target.transform.position,false))
			{
				target.CurrentArea = j;
				j.AddEnemy(target);
				
				return true;
			}
		}
		
		return false;
	}
	
	public void UpdateEnemyPositions()
	{
		if(RegisteredObjects != null)
		foreach(VisionPointer p in RegisteredObjects)
		{
			if(fogObjects != null)
			foreach(VisionTrigger j in fogObjects)
			{
				// Unlike UpdateEnemyPosition, this adds the enemy to every room that contains it,
				// and CurrentArea ends as the last such room.
				if(j.Contains(p.transform.position,false))
				{
					j.AddEnemy(p);
					p.CurrentArea = j;
				}
			}
		}
	}
	public void UpdateSquadPositions()
	{
		for(int i = 0; i < SquadMembers.Count; ++i)
		{ 
			// When the cached room still holds the member, this Contains call counts it and no
			// search runs, so each member counts toward at most one room per pass.
			if(locations[i] != null && !locations[i].Contains(SquadMembers[i].transform.position,true))
			{
				locations[i] = null;
			}
			if(locations[i] == null)
			{
				foreach(VisionTrigger j in fogObjects)
				{
					if(j.Contains(SquadMembers[i].transform.position,true))
					{
						locations[i] = j;
						break;
					}
				}
			}
		}
		
		CommitAll();
	}
	
	public void CommitAll()
	{
		foreach(VisionTrigger j in fogObjects)
		{
			j.Commit();
		}
	}
	
	public IEnumerator Run()
	{
		while(!interrupted)
		{
			yield return new WaitForSeconds(0.25f);
			
			UpdateSquadPositions();
		}
	}
	
	public void ResetVision()
	{
		foreach(VisionTrigger j in fogObjects)
		{
			j.ExploredRoom = false;
			j.Commit();
		}
	}
	
	public void ExploreAllRooms()
	{
		foreach(VisionTrigger j in fogObjects)
		{
			j.ExploredRoom = true;
			j.Commit();
		}
	}
	public void UnexploreAllRooms()
	{
		foreach(VisionTrigger j in fogObjects)
		{
			j.ExploredRoom = false;
			j.Commit();
		}
	}
	
	public void EnableAllFog()
	{
		foreach(VisionTrigger j in fogObjects)
		{
			j.EnableFog();
		}
	}
	public void DisableAllFog()
	{
		foreach(VisionTrigger j in fogObjects)
		{
			j.DisableFog();
		}
	}
	
	public void Release()
	{
		foreach(VisionTrigger j in fogObjects)
		{
			j.Release();
		}
	}
}
