/*
 * Damageable cable linked to a trap and a boss. Once its health drops to zero or below, it takes
 * 2000 from the boss Avatar's shield, deactivates the linked trap's object and dies. Its
 * trap-interaction and effect overrides do nothing.
 */
using UnityEngine;

public class PowerCable : Avatar
{

    public GameObject LinkedTrap;
    public GameObject Boss;

	// Use this for initialization
	void Start () {
	
	}

	public override void ApplyDamage(int damage, GameObject source) {
		Health -= damage;
        Debug.Log(gameObject.name + " took " + damage + " damage and has " + Health +" health");

        if(Health <=0)
        {
            DamageShield();
            DisableTrap();
            Die();
        }
	}

    public void DamageShield()
    {
        Debug.Log("Shield Taken Down");
        Boss.GetComponent<Avatar>().Shield -= 2000;
    }

    public void DisableTrap()
    {
        LinkedTrap.gameObject.SetActive(false);
    }

    public override void TrapInteract(Trap.Traps trapType, GameObject trap)
    {
        
    }

    public override void ApplyEffect(Avatar.Effects effectType)
    {
       
    }
}
