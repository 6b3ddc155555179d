/*
 * Trigger zone that loads another scene once the whole squad stands inside it and the
 * ObjectiveManager reports all objectives complete. Start maps the NextLevel enum to a scene name.
 * The trigger callbacks keep a set of the colliders currently inside, and each stay callback
 * counts squad members in that set against Constants.instance.SquadSize. When both conditions
 * hold, an optional AbstractLevelChangeCallback on the same object runs just before the scene
 * load.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelChange : MonoBehaviour {

    public enum Levels { Level1Section1, Level1Section2, Level1Section3, Level1Section4, Level2Section1, Level2Section2, Level2Section3, LevelEnd, DevLevelTraps };
    public Levels NextLevel;

    private string destinationLevel;
    private ObjectiveManager objectives;
    private MusicPlayer music;

    /// <summary>
    /// Colliders currently overlapping the trigger. Being a set, it ignores the repeat adds from
    /// per-frame stay events.
    /// </summary>
    protected HashSet<Collider2D> collSet = new HashSet<Collider2D>();

    // Use this for initialization
    void Start()
    {
        objectives = GameObject.Find("ObjectiveManager").GetComponent<ObjectiveManager>();
        // Each enum value maps to a scene with the same name. A value without a branch here leaves
        // destinationLevel null.
        if (NextLevel == Levels.Level1Section1)
        {
            destinationLevel = "Level1Section1";
        }
        else if (NextLevel == Levels.Level1Section2)
        {
            destinationLevel = "Level1Section2";
        }
        else if (NextLevel == Levels.Level1Section3)
        {
            destinationLevel = "Level1Section3";
        }
        else if (NextLevel == Levels.Level1Section4)
        {
            destinationLevel = "Level1Section4";
        }
        else if (NextLevel == Levels.Level2Section1)
        {
            destinationLevel = "Level2Section1";
        }
        else if (NextLevel == Levels.Level2Section2)
        {
            destinationLevel = "Level2Section2";
        }
        else if (NextLevel == Levels.Level2Section3)
        {
            destinationLevel = "Level2Section3";
        }
        else if (NextLevel == Levels.DevLevelTraps)
        {
            destinationLevel = "DevLevelTraps";
        }
        else if (NextLevel == Levels.LevelEnd)
        {
            destinationLevel = "LevelEnd";
        }
    }

    void OnTriggerStay2D(Collider2D coll){
        collSet.Add(coll);
        if (correctAmountOfSquadAvailable() && objectives.ObjectivesComplete())
        {
            AbstractLevelChangeCallback cb = GetComponent<AbstractLevelChangeCallback>();
            if (cb != null) {
                cb.Do();
            }
            LoadNewLevel();
        }
	}
	
	void OnTriggerExit2D(Collider2D coll){
        collSet.Remove(coll);
	}
	
	/// <summary>
	/// Returns true as soon as the count of tagged squad members reaches SquadSize, e.g. on the
	/// fourth collider when SquadSize is 4. Destroyed colliders compare equal to null and are
	/// skipped.
	/// </summary>
	private bool correctAmountOfSquadAvailable(){
		int squadCount = 0;
		foreach(Collider2D coll in collSet){	
		
			if(coll != null && GameTags.GameObjectHasTags(coll.gameObject, GameTags.Tags.SquadMember))
			{
				squadCount = squadCount + 1;
				
				if(squadCount == Constants.instance.SquadSize)
				{
					return true;
				}
			}
		}
		return false;
	}

	public void LoadNewLevel()
	{
        music = GameObject.Find("MusicPlayer").GetComponent<MusicPlayer>();
        Application.LoadLevel(destinationLevel);
    }

}
