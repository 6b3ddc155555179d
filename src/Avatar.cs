/*
 This class is an abstract base class for any object that can be controlled either by the player or the enviornment (stochastic) and can kill other objects 
 while also can occupy a space. Note that "dead" objects still occupy their space even if dead.
 Any object that falls underneath this category must inherite this Avatar base class.
 */

using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Base for anything that can be hit and killed. Subclasses supply damage, trap and effect
/// handling.
/// </summary>
public abstract class Avatar : MonoBehaviour {
	
	//Avatar attributes
	public int MaxHealth = 100, 
			   Health = 100,
				Shield = 0,
			   Energy = 100, 
			   Range = 10;
	
	public bool Dead = false;
	public bool Detectable = true;
	public bool Indestructible = false;
    private bool disabled = false;

    //Check for active effects
    public bool Posioned,
                Stunned,
                Regenerating,
                RegeneratingEnergy,
                Healing,
                Shielded,
                Invisible,
                ShieldRegenerating;

    //Avatar behaviour functions
    public abstract void ApplyDamage( int damage, GameObject source );	//Reduces Avatar's health by the inputed integer
	public abstract void TrapInteract(Trap.Traps trapType, GameObject trap); //Performs an action based on the type of trap the avatar is currently intersecting with
	public abstract void ApplyEffect(Avatar.Effects effectType); //Activates an inputted effect
	
	/// <summary>
	/// Setting it true stops a robot enemy's shooting and pathing; setting it false only clears the
	/// flag.
	/// </summary>
	public bool Disabled
	{
		get { return disabled; }
		set
		{
			disabled = value;
			
			if(disabled)
			{
				AbstractBehaviorController movement = gameObject.GetComponent<AbstractBehaviorController>();
				
				if (movement != null)
				{
					bool isRobot = false;
					
					Enemy enemy = gameObject.GetComponent<Enemy>();
					if(enemy != null && enemy.EnemyClass == EnemyClasses.Robot)
						isRobot = true;
					
					// Only the Robot enemy class is stopped here; other disabled avatars keep
					// their behaviour.
					if (isRobot)
						movement.StopShootingWithPathing();
				}
			}
		}
	}
	
	public enum EnemyClasses
	{
		Guard,
		ShieldGuard,
		SuperGuard,
		SuperShieldGuard,
		Robot,
		SentryTurret,
		Boss,
		FlyingBoss,
		FlyingOrb,
		UndergroundBoss,
	}

	public enum SquadClasses
	{
		Soldier,
		Sniper,
		Scout,
		Medic,
		Hacker,
		SentryTurret
	}

    public enum Effects
    {
        Stun,
        Poison,
        EMP,
        Heal,
        Regenerate,
        Shield,
        Invisibility
    }

    /// <summary>
    /// Handles the destruction of a gameobject after a inputted delay time.
    /// </summary>
    /// <param name="deathDelay"> Floating-point time in units of seconds. </param>
    /// <returns></returns>
    IEnumerator DeathRoutine(float deathDelay)
    {
        yield return new WaitForSeconds(deathDelay);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Destroy this avatar.
    /// </summary>
    public void Die()
    {
        // Indestructible avatars ignore Die entirely, so Dead stays false.
        if (Indestructible == false)
        {
            Debug.Log(this.gameObject.name + " has died.");

            Dead = true;
            // The sound is played before the components are disabled.
            PlayDeathSound();

            // Every script on the object, this one included, is stopped and disabled, and the
            // collider is switched off so the body can no longer be hit.
            MonoBehaviour[] components = gameObject.GetComponents<MonoBehaviour>();
            gameObject.collider2D.enabled = false;

            foreach (MonoBehaviour component in components)
            {
                component.StopAllCoroutines();
                component.enabled = false;
            }

            Animator animator = gameObject.GetComponentInChildren<Animator>();

            //Play the default death animation if the inputted transform has an animator component
            if (animator != null)
            {
                animator.SetBool("Death", true);
                // The coroutine starts after this component was disabled; it still runs because it
                // was started on an active object, and it hides the body after the 3 second
                // animation.
                StartCoroutine(DeathRoutine(3f));
            }
            //Make the avatar disappear instantly in the absence of an animation
            else
            {
                gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Set an avatar to face a position in world space.
    /// </summary>
    /// <param name="position"> The displacement of this avatar's destination offset from its transform position.  </param>
    public void Face(Vector3 position)
    {
        // Facing is done by the sign of x scale; its size is kept.
        if (position.x < transform.position.x)
            this.gameObject.transform.localScale = new Vector3(-Mathf.Abs(this.gameObject.transform.localScale.x), this.gameObject.transform.localScale.y, this.gameObject.transform.localScale.z);

        else if (position.x >= transform.position.x)
            this.gameObject.transform.localScale = new Vector3(Mathf.Abs(this.gameObject.transform.localScale.x), this.gameObject.transform.localScale.y, this.gameObject.transform.localScale.z);

    }

    /// <summary>
    /// Plays a death sound if the inputted avatar has an AudioEffect component
    /// </summary>
    public void PlayDeathSound()
    {

        // The sounds of the boss and robots exploding are different from the rest
        // of the enemies, which play a mock death sound instead
        if (gameObject.GetComponent<AudioEffect>())
        {
            // Squad turrets explode like machines, while other squad members play the dying sound.
            if (gameObject.GetComponent<SquadMember>())
            {
                if (gameObject.GetComponent<SquadMember>().SquadMemberClass == SquadClasses.SentryTurret)
                {
                    gameObject.GetComponent<AudioEffect>().PlayOneShotEffect(AudioEffect.OneShotSoundEffects.Explosion);
                }
                else
                {
                    gameObject.GetComponent<AudioEffect>().PlayOneShotEffect(AudioEffect.OneShotSoundEffects.Dying);
                }
            }
            else if (gameObject.GetComponent<Enemy>())
            {
                // Bosses of every kind and robots explode; other enemies play the dying sound.
                if (gameObject.GetComponent<Enemy>().EnemyClass == EnemyClasses.Boss || gameObject.GetComponent<Enemy>().EnemyClass == EnemyClasses.FlyingBoss
                    || gameObject.GetComponent<Enemy>().EnemyClass == EnemyClasses.UndergroundBoss || gameObject.GetComponent<Enemy>().EnemyClass == EnemyClasses.Robot)
                {
                    gameObject.GetComponent<AudioEffect>().PlayOneShotEffect(AudioEffect.OneShotSoundEffects.Explosion);
                }
                else
                {
                    gameObject.GetComponent<AudioEffect>().PlayOneShotEffect(AudioEffect.OneShotSoundEffects.Dying);
                }
            }
            else
            {
                gameObject.GetComponent<AudioEffect>().PlayOneShotEffect(AudioEffect.OneShotSoundEffects.Dying);
            }

        }

    }

    /// <summary>
    /// Each frame the child named "Shield" is shown while Shield is above zero and hidden at zero
    /// or below; a missing child or renderer is skipped.
    /// </summary>
    public void Update()
    {
        //Show the shield
        Transform shieldTransform = UnityExtensions.Search(gameObject.transform, "Shield");
        if (Shield > 0)
        {
            if (shieldTransform != null)
            {
                SpriteRenderer shieldRenderer = shieldTransform.GetComponent<SpriteRenderer>();

                if (shieldRenderer != null)
                {
                    shieldRenderer.enabled = true;
                }
            }
        }
        else
        {
            if (shieldTransform != null)
            {
                SpriteRenderer shieldRenderer = shieldTransform.GetComponent<SpriteRenderer>();

                if (shieldRenderer != null)
                {
                    shieldRenderer.enabled = false;
                }
            }
        }
    }
}
