/*
 * Enemy-side Avatar whose status effects run as coroutines through StartEffect. Each effect raises
 * a shared flag (Stunned, Posioned, Disabled, Healing, Regenerating) for its duration, then clears
 * it. Damage drains Shield before Health. ShieldGuard classes refill their shield every second,
 * and an EMP pauses that refill for 5 seconds. The public Stun, EMP, Poison, Heal and EnergyShield
 * methods, along with ApplyEffect and TrapInteract, are the entry points that start those
 * coroutines or change health directly.
 */
using UnityEngine;
using System.Collections;

public class Enemy : Avatar, ITrapInteractable {
	public Avatar.EnemyClasses EnemyClass;
	/// <summary>
	/// Generation counter for regeneration loops. Each new loop takes the next number, and older
	/// loops end once they see a newer one.
	/// </summary>
	int regenerationLoops = 0;

	// Use this for initialization
	void Start () {
		// Only shield guard classes start with a regenerating shield.
		if (EnemyClass == Avatar.EnemyClasses.ShieldGuard || EnemyClass == Avatar.EnemyClasses.SuperShieldGuard) {
			ShieldRegenerating = true;
			StartCoroutine(ShieldRegeneration());
		}
	}

	IEnumerator StartEffect(Effects currentEffect) {
		if (currentEffect == Effects.Stun) {
			Stunned = true;
			// Each stun clears the flag 3 seconds after it started.
			yield return new WaitForSeconds(3);
			Stunned = false;
		} else if (currentEffect == Effects.Poison) {
			Posioned = true;
			// Five ticks of 5 damage, the first at once and then one per second, so 25 damage over
			// about 4 seconds. The damage bypasses the shield.
			for (int i = 0; i < 5; i++) {
				ApplyPoison(5);
				yield return new WaitForSeconds(1);
			}
			Posioned = false;
		} else if (currentEffect == Effects.EMP) {
			// Only a Robot has its behavior controller switched off while EMPed.
			AbstractBehaviorController turretCont = this.gameObject.GetComponent<AbstractBehaviorController> ();
			if(turretCont != null && EnemyClass == Avatar.EnemyClasses.Robot){
				turretCont.BehaviorEnabled = false;
			}

			Disabled = true;
			// Clearing the flag makes a running ShieldRegeneration loop exit at its next check, so
			// the emptied shield stays empty for the 5 seconds.
			ShieldRegenerating = false;
			Shield = 0;
			yield return new WaitForSeconds(5);
			// A loop another EMP already restarted is left to run alone.
			if ((EnemyClass == Avatar.EnemyClasses.ShieldGuard || EnemyClass == Avatar.EnemyClasses.SuperShieldGuard) && !ShieldRegenerating) {
				ShieldRegenerating = true;
				StartCoroutine(ShieldRegeneration());
			}
			Disabled = false;

			if(turretCont != null && EnemyClass == Avatar.EnemyClasses.Robot){
				turretCont.BehaviorEnabled = true;
			}
		} else if (currentEffect == Effects.Heal) {
			Healing = true;
			for (int i = 0; i < 3; i++) {
				// Three ticks of +10, one second apart, capped at 100. Starting at 85 gives 95,
				// then 100, then 100 again, because 95 is not under 90.
				if (Health < 90) {
					Health += 10;
					Debug.Log (this.gameObject.name + " healed and has " + Health + " health");
				} else {
					Health = 100;
					Debug.Log(this.gameObject.name + " healed and has full health");
				}
				yield return new WaitForSeconds(1);
			}
			Healing = false;
		} else if (currentEffect == Effects.Regenerate) {
			// Keeps ticking every 4 seconds until ToggleHPRegen clears Regenerating or starts a
			// newer loop.
			int loop = ++regenerationLoops;
			// For example, health 93 becomes 98 on the first tick and 100 on the next.
			while (Regenerating && loop == regenerationLoops) {
				if (Health < 95) {
					Health += 5;
					Debug.Log (this.gameObject.name + " regenerated and has " + Health + " health");
				} else {
					Health = 100;
					Debug.Log(this.gameObject.name + " regenerated and has full health");
				}
				yield return new WaitForSeconds(4);
			}
		} else if (currentEffect == Effects.Shield) {
			// The shield is overwritten to 50 rather than added to, and set to 0 after 10 seconds
			// whatever it holds then.
			Shield = 50;
			yield return new WaitForSeconds(10);
			Shield = 0;
		}
		else {
			// Unhandled effects still yield once, so the method stays a valid coroutine.
			yield return new WaitForSeconds(0);
		}
	}

	/// <summary>
	/// Adds 5 shield per second up to 100 while ShieldRegenerating is set. For example, 92 goes to
	/// 97, then to 100.
	/// </summary>
	IEnumerator ShieldRegeneration(){
		while (ShieldRegenerating) {
			if (Shield < 95) {
				Shield += 5;
			} else {
				Shield = 100;
			}
			yield return new WaitForSeconds(1);
		}
	}

	/// <summary>
	/// The shield absorbs first and any overflow reaches health. With Shield 3 and damage 10,
	/// Shield drops to -7, so damage becomes 7, Shield resets to 0, and Health falls by 7. A dead
	/// enemy takes nothing.
	/// </summary>
	public override void ApplyDamage(int damage, GameObject source){
		if (!Dead) {
			if (Shield > 0) {
				Shield -= damage;
				if (Shield < 0) {
					damage = -Shield;
					Shield = 0;
				} else {
					damage = 0;
				}
			}
			Health -= damage;
			if (Health <= 0) {
				Die ();
			}
		}
	}

	/// <summary>
	/// Bypasses both the shield and the Dead check, so Die can be called again on a dead enemy.
	/// </summary>
	public void ApplyPoison(int damage){
		Health -= damage;
		Debug.Log(this.gameObject.name + " took " + damage + " damage and has " + Health + " health");
		if (Health <= 0) {
			Die ();
		}
	}

	/// <summary>
	/// A spike's 10000 damage still passes through the shield first. An AtomizeField calls Die
	/// directly. An EMPField sets Disabled and zeroes the shield at once, with no timed reset and
	/// without stopping shield regeneration.
	/// </summary>
	public override void TrapInteract(Trap.Traps trapType, GameObject trap){
		if (trapType == Trap.Traps.Spike) {
			ApplyDamage(10000, trap);
		} else if (trapType == Trap.Traps.ElectricField) {
			ApplyDamage (5, trap);
		} else if (trapType == Trap.Traps.AtomizeField) {
			Die ();
		} else if (trapType == Trap.Traps.Alarm) {
			return;
		} else if (trapType == Trap.Traps.Stun) {
			ApplyEffect(Effects.Stun);
		} else if (trapType == Trap.Traps.Poison) {
			ApplyEffect(Effects.Poison);
		} else if (trapType == Trap.Traps.EMP) {
			ApplyEffect(Effects.EMP);
		} else if (trapType == Trap.Traps.EMPField) {
			Disabled = true;
			Shield = 0;
			Debug.Log("EMP, Ability Disabled");
		} else if (trapType == Trap.Traps.PoisonField) {
			ApplyPoison (5);
		}
	}

	/// <summary>
	/// Only Stun, Poison and EMP are handled here; any other effect is ignored.
	/// </summary>
	public override void ApplyEffect(Effects effectType){
		if (effectType == Effects.Stun) {
			Debug.Log("Stunned");
			Stun ();
		} else if (effectType == Effects.Poison) {
			Debug.Log("Poisoned");
			Poison ();
		} else if (effectType == Effects.EMP) {
			Debug.Log("EMP, Ability Disabled");
			EMP ();
		}
	}

	/// <summary>
	/// Turning the regeneration on starts a fresh loop with a new generation number. Turning it off
	/// lets the running loop end at its next 4-second tick.
	/// </summary>
	public void ToggleHPRegen(){
		if (!Regenerating) {
			Regenerating = true;
			StartCoroutine (StartEffect (Effects.Regenerate));
		} else {
			Regenerating = false;
		}
	}

	public void Stun(){
		StartCoroutine (StartEffect (Effects.Stun));
	}

	public void EMP(){
		StartCoroutine (StartEffect (Effects.EMP));
	}

	public void Poison(){
		StartCoroutine (StartEffect (Effects.Poison));
	}

	public void Heal(){
		StartCoroutine (StartEffect (Effects.Heal));
	}

	public void EnergyShield(){
		StartCoroutine (StartEffect (Effects.Shield));
	}

	// Update is called once per frame
	void Update ()
	{
		// Runs the base Avatar per-frame logic.
		base.Update ();
	}
}
