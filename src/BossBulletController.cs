using UnityEngine;
using System.Collections.Generic;

public class BossBulletController : MonoBehaviour
{
    public enum BossBulletTypes { Gun, Bomb, Plasma };
    public GameObject PlasmaField;  // Prefab
    public BossBulletTypes BossBulletType;

    // The list of targets within which the bomb's effects are applied
    private List<GameObject> SquadMembers;
	private int bombDamage = 10;
    private float bombAOE = 5f;
    

	// Use this for initialization
	void Start () {

        // This allows the bullet to move under parallax gameobjects before 
        // disappearing after 5 seconds.  It makes firing more visually versatile.
        gameObject.layer = LayerMask.NameToLayer("Foreground");
        // Squad members are collected once at spawn, so members added later are not in the blast
        // list.
        SquadMembers = GameTags.GetGameObjectsWithTags(GameTags.Tags.SquadMember);
        // Every projectile expires after 5 seconds even if it hits nothing.
        Destroy(gameObject, 5);
	}

    void OnTriggerEnter2D(Collider2D col)
    {
		if (col.gameObject.GetComponent<GameTags>() != null)
		{
	        // If the squad members get hit by the bullet
			if (GameTags.GameObjectHasTags(col.gameObject, GameTags.Tags.SquadMember))
			{
				// Guns hurt only the member they hit, bombs hurt every listed member within
				// bombAOE units, and plasma drops a lingering field.
				if (BossBulletType == BossBulletTypes.Gun)
				{
					col.gameObject.GetComponent<Avatar>().ApplyDamage(5, this.gameObject);
					Destroy(gameObject);
				}
				else if (BossBulletType == BossBulletTypes.Bomb)
				{
					// Damages all squad members within the area of effect
					foreach (GameObject SquadMember in SquadMembers)
					{
						float distance = Vector3.Distance(gameObject.transform.position, SquadMember.transform.position);
						if (distance <= bombAOE) 
		                {
							SquadMember.GetComponent<Avatar>().ApplyDamage(bombDamage, this.gameObject);
						}                                
					}
					Destroy(gameObject);
				}
				else if (BossBulletType == BossBulletTypes.Plasma)
				{
					Instantiate(PlasmaField, transform.position, Quaternion.Euler(new Vector3(0, 0, 0)));
					Destroy(gameObject);
				}
			}
	        else if (GameTags.GameObjectHasTags(col.gameObject, GameTags.Tags.Door))
	        {
	            // An open door lets the projectile pass; a closed one acts like a hit.
	            if (col.gameObject.GetComponent<Door>().isOpen == false)
	            {
	                if (BossBulletType == BossBulletTypes.Gun)
				    {
					    Destroy(gameObject);
				    }
					else if (BossBulletType == BossBulletTypes.Bomb)
					{
						// Damages all squad members within the area of effect
						foreach (GameObject SquadMember in SquadMembers)
						{
							float distance = Vector3.Distance(gameObject.transform.position, SquadMember.transform.position);
							if (distance <= bombAOE) 
			                {
								SquadMember.GetComponent<Avatar>().ApplyDamage(bombDamage, this.gameObject);
							}                                
						}
						Destroy(gameObject);
					}
					else if (BossBulletType == BossBulletTypes.Plasma)
					{
						// Here the field is set one unit toward the camera on z.
						Vector3 PlasmaFieldPosition = new Vector3(0, 0, -1);
						Instantiate(PlasmaField, transform.position + PlasmaFieldPosition, Quaternion.Euler(new Vector3(0, 0, 0)));
						Destroy(gameObject);
					}
	            }
	        }
		}
        else if(col.gameObject.layer == LayerMask.NameToLayer("Terrain"))
        {
            if (BossBulletType == BossBulletTypes.Gun)
            {
                Destroy(gameObject);
            }
			else if (BossBulletType == BossBulletTypes.Bomb)
			{
				// Damages all squad members within the area of effect
				foreach (GameObject SquadMember in SquadMembers)
				{
					float distance = Vector3.Distance(gameObject.transform.position, SquadMember.transform.position);
					if (distance <= bombAOE) 
	                {
						SquadMember.GetComponent<Avatar>().ApplyDamage(bombDamage, this.gameObject);
					}                                
				}
				Destroy(gameObject);
			}
			else if (BossBulletType == BossBulletTypes.Plasma)
			{
				Instantiate(PlasmaField, transform.position, Quaternion.Euler(new Vector3(0, 0, 0)));
				Destroy(gameObject);
			}
        }
    }

    void Update()
    {
	
	}
}
