/*
 * Gathers every Objective-tagged AbstractObjective half a second after Start, initialises each
 * one, builds the menu and panel text, then polls the objectives every 0.3 seconds. A completed
 * objective is removed, its NextObjectives are initialised and appended, and its Objective_Group
 * is queued so that every other objective in that group is dropped too. The text is rebuilt after
 * each pass, and polling stops once the list is empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ObjectiveManager : MonoBehaviour
{
	public tk2dTextMesh ObjectiveMenuText;
	public tk2dTextMesh ObjectivePanelText;
	
	private string primaryMenu;
	private string secondaryMenu;
	private string primaryPanel;
	private string secondaryPanel;

	private List<GameObject> squad = new List<GameObject>();
	private List<AbstractObjective> objectives = new List<AbstractObjective>();
	private List<int> objectivesToRemove = new List<int>();
	
	void Start ()
	{
		this.StartCoroutine(DelayStart());
	}
	
	IEnumerator DelayStart()
	{
		// Until this delay ends the list is empty, so ObjectivesComplete returns true during the
		// first half second.
		yield return new WaitForSeconds(0.5f);
			squad = GameTags.GetGameObjectsWithTags(GameTags.Tags.SquadMember);

		// Find all objectives
		GameObject[] objectiveObjects = GameTags.GetGameObjectsWithTagsToArray(GameTags.Tags.Objective);
		
		for(int i = 0; i < objectiveObjects.Length; i++)
		{
			objectives.Add(objectiveObjects[i].GetComponent<AbstractObjective>());
			objectiveObjects[i].GetComponent<AbstractObjective>().Init();
		}
		
		RefreshText();
			
		StartCoroutine(UpdateProgress());
	}
	
	void RefreshText()
	{
		// Rebuilds all four strings from scratch; AddText later appends to the menu strings left
		// here.
		ObjectiveMenuText.text = string.Empty;
		ObjectivePanelText.text = string.Empty;
		
		primaryMenu = "Primary:\n";
		secondaryMenu = "\nSecondary:\n";
		
		primaryPanel = string.Empty;
		secondaryPanel = string.Empty;
		
		// Build text
		for(int i = 0; i < objectives.Count; i++)
		{			
			// Primary Objectives
			if (objectives[i].Primary)
			{
				if (objectives[i] is TimeObjective)
				{
					primaryMenu += "Objective: " + objectives[i].Name;
			
					// Shows the objective's remaining Time, which updates on each 0.3-second poll.
					primaryPanel += objectives[i].ShortDescription + " Time Remaining: " + (objectives[i] as TimeObjective).Time + "\n";
		
					primaryMenu += "\n" + objectives[i].Description + "\n";
					continue;
				}
		
				primaryMenu += "Objective: " + objectives[i].Name;
				primaryPanel += "- " + objectives[i].ShortDescription + "\n";
		
				primaryMenu += "\n" + objectives[i].Description + "\n";
				continue;
			}
		
			// Secondary Objectives
			if (!objectives[i].Primary)
			{
				if (objectives[i] is TimeObjective)
				{
					primaryMenu += "Objective: " + objectives[i].Name;
			
					primaryPanel += "[Optional] " + objectives[i].ShortDescription + " Time Remaining:" + (objectives[i] as TimeObjective).Time + "\n";
		
					primaryMenu += "\n" + objectives[i].Description + "\n";
					continue;
				}
		
				secondaryMenu += "Objective: " + objectives[i].Name;
				secondaryPanel += "[Optional]" + objectives[i].ShortDescription + "\n";
		
				secondaryMenu += "\n" + objectives[i].Description + "\n";
			}
		}
		
		ObjectivePanelText.text += primaryPanel + secondaryPanel;
		
		ObjectiveMenuText.text += primaryMenu + secondaryMenu;
		ObjectiveMenuText.Commit();
	}
	
	/// <summary>
	/// Appends menu entries for the given objectives after those from the last RefreshText and
	/// leaves the panel text unchanged.
	/// </summary>
	void AddText(AbstractObjective[] newObjectives)
	{
		ObjectiveMenuText.text = string.Empty;

		// Build text
		for(int i = 0; i < newObjectives.Length; i++)
		{
			// Primary Objectives
			if (newObjectives[i].Primary)
			{				
				primaryMenu += "Objective: " + newObjectives[i].Name;

				primaryMenu += "\n" + newObjectives[i].Description + "\n";
				continue;
			}
		
			// Secondary Objectives
			if (!newObjectives[i].Primary)
			{

				secondaryMenu += "Objective: " + newObjectives[i].Name;

				secondaryMenu += "\n" + newObjectives[i].Description + "\n";
			}
		}
		
		ObjectiveMenuText.text += primaryMenu + secondaryMenu;
		ObjectiveMenuText.Commit();
	}
	
	public bool ObjectivesComplete()
	{
		// True only when no objectives remain, including before DelayStart has filled the list.
		if(objectives.Count == 0)
		{
			return true;
		}
		
		return false;
	}
	
	IEnumerator UpdateProgress()
	{
		while(objectives.Count > 0)
		{
			// Check if Complete
			for(int i = objectives.Count-1; i >= 0; i--)
			{
				if (objectives[i].IsObjectiveComplete())
				{
					Debug.Log("Objective complete");
					
					// An Objective_Group of -1 marks an objective with no group.
					if(objectives[i].Objective_Group != -1)
					{
						objectivesToRemove.Add(objectives[i].Objective_Group);
					}
					
					if(objectives[i].NextObjectives != null)
					{
						for(int j = 0; j < objectives[i].NextObjectives.Length; j++)
						{
							objectives[i].NextObjectives[j].Init();
							objectives.Add(objectives[i].NextObjectives[j]);
						}
					}

					// Objective done
					objectives.RemoveAt(i);
				}
			}
			
			// Find Objectives to Delete
			if (objectivesToRemove.Count > 0)
			{
				// For each queued group, every remaining objective in that group is removed and
				// then the group is dequeued. For example, completing A in group 2 also drops B in
				// group 2 but keeps C, whose group is -1.
				for(int i = objectivesToRemove.Count -1; i >= 0; --i)
				{
					for( int j = objectives.Count-1; j >= 0; j--)
					{
						Debug.Log("R: " +i + " I: " + j + " Count: " + objectives.Count);
						Debug.Log("R: " +i + " I: "  + j + " Count: " + objectives.Count + " First Index: " + objectives[0].Name);
						if (objectives[j].Objective_Group == objectivesToRemove[i])
						{
							objectives.RemoveAt(j);
						}
					}
					
					objectivesToRemove.RemoveAt(i);
				}
			}
			
			RefreshText();
			yield return new WaitForSeconds(0.3f);
		}

		if (objectives.Count == 0)
		{
			Debug.Log("LEVEL DONE YOU EPIC GUY");
		}
	}
}
