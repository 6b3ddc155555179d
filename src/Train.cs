/*
 * Moving hazard. StartTrain plays its audio, marks it Active, sends it left at 20 units per second
 * and destroys it after 10 seconds. While Active, any Enemy- or SquadMember-tagged object entering
 * its trigger is killed through its Avatar.
 */
using UnityEngine;

public class Train : MonoBehaviour 
{
    public bool Active;

	// Use this for initialization
	void Start () 
    {
	    
	}

    void OnTriggerEnter2D(Collider2D coll)
    {
        // Objects without GameTags are ignored, and so is anything that enters before StartTrain
        // sets Active.
        if (coll.gameObject.GetComponent<GameTags>() != null && Active == true)
        {
            // if enemy or player, then destroy
            if (coll.gameObject.GetComponent<GameTags>().Tag(GameTags.Tags.Enemy)
                || coll.gameObject.GetComponent<GameTags>().Tag(GameTags.Tags.SquadMember))
            {
                // A tagged object is expected to carry an Avatar, since Die is called on it
                // directly.
                Avatar obj = coll.gameObject.GetComponent<Avatar>();
                obj.Die();
            }
        }
    }

    public void StartTrain()
    {
        audio.Play();

        Debug.Log("Train Started");
        Active = true;
        Vector2 velocity = new Vector2(-20, 0);
        gameObject.GetComponent<Rigidbody2D>().velocity = velocity;
        Destroy(gameObject, 10);   
    }
}
