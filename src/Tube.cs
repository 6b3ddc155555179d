/*
 * Elevator tube that carries the squad out of the level. The trigger keeps a set of colliders
 * currently inside it. The sequence starts once, when an entry brings the SquadMember count in
 * that set to Constants.instance.SquadSize. It plays the elevator sound if one is present and
 * waits a second. It then stops pathfinding on the squad members inside, launches them and the
 * platform upward at PlatformSpeed, and loads Level1Section2 one second later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Tube : MonoBehaviour 
{
    public GameObject Platform;
    
    /// <summary>
    /// Kept current by the enter and exit callbacks; TubeSequence reads a copy of it.
    /// </summary>
    protected HashSet<Collider2D> collSet = new HashSet<Collider2D>();
    bool tubeStarted = false;

	// Use this for initialization
	void Start () 
    {
        
	}

    IEnumerator TubeSequence()
    {
        yield return new WaitForSeconds(1f);

        // The copy is taken after the one-second wait, so the squad members inside at that moment
        // are the ones launched.
        HashSet<Collider2D> TubeSet = new HashSet<Collider2D>();

        foreach(Collider2D coll in collSet)
        {
            TubeSet.Add(coll);
        }

        foreach (Collider2D coll in TubeSet)
        {
            if (GameTags.GameObjectHasTags(coll.gameObject, GameTags.Tags.SquadMember))
            {
                // theoretically, we can stop all pathfinding
                PathfindingController cont = coll.gameObject.GetComponent<PathfindingController>();

                // Members without a PathfindingController are still launched; only the stopping
                // step is skipped.
                if (cont != null)
                {
                    cont.StopPathing();
                    cont.PathfindingEnabled = false;
                }
                
                // Motion is along y only; e.g. PlatformSpeed 15 gives a velocity of (0, 15).
                coll.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, PlatformSpeed);
            }   
        }

        Platform.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, PlatformSpeed);

        yield return new WaitForSeconds(1f);
        Application.LoadLevel("Level1Section2");
    }

    /// <summary>
    /// Shared upward speed for the platform and squad members; as a serialized public field, an
    /// inspector value replaces 15.
    /// </summary>
    public float PlatformSpeed = 15;

    void OnTriggerEnter2D(Collider2D coll)
    {
        collSet.Add(coll);

        // The sequence starts once, on the first entry that completes the squad.
        if (!tubeStarted && correctAmountOfSquadAvailable())
        {
            tubeStarted = true;
            ActivateTube();    
        }
    }
    
    void OnTriggerExit2D(Collider2D coll)
    {
        collSet.Remove(coll);
    }

    private bool correctAmountOfSquadAvailable()
    {
        int count = 0;

        // Each SquadMember-tagged collider counts once, so a member with two colliders inside
        // counts twice. The check returns true as soon as the count equals SquadSize.
        foreach (Collider2D coll in collSet)
        {
            if (GameTags.GameObjectHasTags(coll.gameObject, GameTags.Tags.SquadMember))
            {
                count++;
                Debug.Log(count);

                if (count == Constants.instance.SquadSize)
                {
                    return true;
                }
            }            
        }

        return false;
    }

    public void ActivateTube()
    {
        // The sound is optional; the sequence starts whether or not an AudioEffect is present.
        if (gameObject.GetComponent<AudioEffect>())
        {
            gameObject.GetComponent<AudioEffect>().PlayOneShotEffect(AudioEffect.OneShotSoundEffects.TubeElevator);
        }

        StartCoroutine(TubeSequence());
    }	
}
