using UnityEngine;
using System.Collections.Generic;

//	Handles the trigger attached to the boss.
//	When a squad member stays within range of the boss, the boss starts attacking it.
public class BossTargeting : MonoBehaviour 
{
	public bool attacking;
	public GameObject Boss;
    [HideInInspector]
    public List<Collider2D> collList = new List<Collider2D>();
	[HideInInspector]
    public List<GameObject> orbList = new List<GameObject>();

    /// <summary>
    /// Called when the script is loaded.
    /// </summary>
	void Start () 
	{
		orbList.Clear();
	}

    /// <summary>
    /// Called when another object enters the trigger attached to this gameobject.
    /// </summary>
    /// <param name="coll"></param>
    void OnTriggerEnter2D (Collider2D coll) 
	{
        if (!collList.Contains(coll))
        {
			if (GameTags.GameObjectHasTags(coll.gameObject, GameTags.Tags.SquadMember))
			{
            	collList.Add(coll);
			}
        }
    }
	
	/// <summary>
    /// Called once per frame for every collider that stays inside the trigger.
    /// </summary>
    /// <param name="coll"></param>
	void OnTriggerStay2D(Collider2D coll)
	{
		// Only one target is attacked at a time; attacking is cleared by StopShooting.
		if(!attacking)
		{
			if (collList.Contains(coll)) 
			{
				attacking = true;
				if(Boss.GetComponent<BossGunController>() != null)
				{
					Boss.GetComponent<BossGunController>().StartShooting(coll.gameObject);
				}
				else if(Boss.GetComponent<FlyingBossGunController>() != null)
				{
					Boss.GetComponent<FlyingBossGunController>().StartShooting(coll.gameObject);
					for(int i=0; i<orbList.Count;i++)
					{
						orbList[i].GetComponent<GunController>().StartShooting(coll.gameObject);
					}
				}
			}
		}
	}

    /// <summary>
    /// Called when another object exits the trigger attached to this gameobject.
    /// </summary>
    /// <param name="coll"></param>
    void OnTriggerExit2D(Collider2D coll)
    {
		// Any listed member leaving stops all fire, even if it was not the current target.
		if ((collList.Contains(coll) && GameTags.GameObjectHasTags(coll.gameObject, GameTags.Tags.SquadMember)))
        {
			if(Boss.GetComponent<BossGunController>() != null)
			{
				Boss.GetComponent<BossGunController>().StopShooting();
			}
			else if(Boss.GetComponent<FlyingBossGunController>() != null)
			{
				Boss.GetComponent<FlyingBossGunController>().StopShooting();
				for(int i=0; i<orbList.Count;i++)
				{
					orbList[i].GetComponent<GunController>().StopShooting();
				}
			}
            collList.Remove(coll);
        }
    }
}
