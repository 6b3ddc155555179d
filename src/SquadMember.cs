/*
 * Tracks a squad unit's health, shield, energy and timed status effects, plus the class ability it
 * spends energy on. Traps and effects start StartEffect coroutines that set a status flag, wait,
 * then clear it, and several of those flags also gate abilities and input. Energy regeneration
 * starts in Start as a looping coroutine; health regeneration loops the same way while toggled on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SquadMember : Avatar, ITrapInteractable {
	/// <summary>
	/// Reused to hold the squad list found each time an area ability fires.
	/// </summary>
	private List<GameObject> SquadMembers;
	public SquadClasses SquadMemberClass = SquadClasses.Medic;

	void Start(){
		ToggleEnergyRegen();
	}

	IEnumerator StartEffect(Effects currentEffect) {
		if(currentEffect == Effects.Stun){
			Stunned = true;
			yield return new WaitForSeconds(3);
			Stunned = false;
		}

		else if(currentEffect == Effects.Poison){
			Posioned = true;
			// Five ticks of 5 damage one second apart, 25 in all, through ApplyPoison so the
			// shield does not absorb them.
			for(int i = 0; i < 5; i++){
				ApplyPoison(5);
				yield return new WaitForSeconds(1);
			}
			Posioned = false;
		}

		else if(currentEffect == Effects.EMP){
			Disabled = true;
			// Clears any shield at once and keeps Disabled set for 5 seconds.
			Shield = 0;
			yield return new WaitForSeconds(5);
			Disabled = false;
		}

		else if(currentEffect == Effects.Heal){
			Healing = true;
			for(int i = 0; i < 3; i++){
				// Gains 10 below 90 and otherwise jumps to 100, so health 85 goes to 95 and then
				// to 100.
				if(Health < 90){
					Health += 10;
					Debug.Log(gameObject.name + " healed and has " + Health + " health"); 
				}
				else{
					Health = 100;
					Debug.Log(gameObject.name + " healed and has full health"); 
				}
				yield return new WaitForSeconds(1);
			}
			Healing = false;
		}

		else if(currentEffect == Effects.Regenerate){
			// The flag is checked only between 4-second waits, so switching it off ends the loop
			// within 4 seconds.
			while(Regenerating){
				if(Health < 95){
					Health += 5;
					Debug.Log(gameObject.name + " regenerated and has " + Health + " health"); 
				}
				else{
					Health = 100;
					Debug.Log(gameObject.name + " regenerated and has full health"); 
				}
				yield return new WaitForSeconds(4);
			}
		}

		else if(currentEffect == Effects.Shield){
			Shielded = true;
			Shield = 50;

			yield return new WaitForSeconds(10);
			
			Shield = 0;
			Shielded = false;
		}

		else if(currentEffect == Effects.Invisibility){
			Invisible = true;

			yield return new WaitForSeconds(10);
			
			Invisible = false;
		}

		else {
			yield return new WaitForSeconds(0);
		}
	}

	IEnumerator StartEnergyRegen() {
		while(RegeneratingEnergy){
			// Adds 5 per second, capped at 100; energy 93 becomes 98 and then 100.
			if(Energy < 95){
				Energy += 5;
				Debug.Log (gameObject.name + " regenerated energy and has " + Energy + " Energy"); 
			}
			else{
				Energy = 100; 
			}
			yield return new WaitForSeconds(1);
		}
	}
	
	public override void ApplyDamage(int damage, GameObject source){
		if(!Dead){
			// The shield absorbs damage first. A shield of 30 hit for 50 drops to -20, so 20
			// reaches health and the shield is set to 0.
			if(Shield > 0){
				Shield -= damage;
				if(Shield < 0){
					damage = -Shield;
					Shield = 0;
				}
				else{
					damage = 0;
				}
				 
			}

			Health -= damage;
			
			if(Health <= 0){
				Die();
			}
		}
	}
	
	public void ApplyPoison(int damage){
		// Unlike ApplyDamage, this ignores both the shield and the Dead flag.
		Health-=damage;
		
		Debug.Log(gameObject.name + " took " + (damage) + " damage" + " and has " + Health + " health");
		
		if(Health <= 0){
			Die();
		}
	}
	
	public override void TrapInteract(Trap.Traps trapType, GameObject trap){

		//Traps that do damage
		if(trapType == Trap.Traps.Spike){
			ApplyDamage(10, trap);
		}

		if(trapType == Trap.Traps.ElectricField){
			ApplyDamage(5, trap);
		}

		if(trapType == Trap.Traps.AtomizeField){
			Die();
		}

		//Traps that apply effects
		if(trapType == Trap.Traps.Stun){
			ApplyEffect(Effects.Stun);
		}

		if(trapType == Trap.Traps.Poison){
			ApplyEffect(Effects.Poison);
		}

		if(trapType == Trap.Traps.EMP){
			ApplyEffect(Effects.EMP);
		}

		// EMPField has no timer, so Disabled stays set and the shield stays zeroed until other
		// code changes them.
		if(trapType == Trap.Traps.EMPField){
			Disabled = true;
			Shield = 0;
			
			Debug.Log("EMP, Ability Disabled");
		}

		if(trapType == Trap.Traps.PoisonField)
		{
			// A poison field deals a single 5-damage tick per call, not the five-tick Poison
			// effect.
			ApplyPoison(5);
		}
	}

	public override void ApplyEffect(Effects effectType)
	{
		//Effects that apply over time
		if(effectType == Effects.Stun){
			Debug.Log("Stunned");
			Stun();
		}

		if(effectType == Effects.Poison){
			Debug.Log("Poisoned");
			Poison();
		}

		if(effectType == Effects.EMP){
			Debug.Log("EMP, Ability Disabled");
			EMP();
		}
	}

	public void ActivateAbility(GameObject target){
		// The targeted overload only serves Snipers and fires the EMP shot through GunController
		// for 40 energy.
		if(SquadMemberClass == SquadClasses.Sniper && Energy >= 40){
			Debug.Log("Activated EMP Shot");
			Energy -= 40;
			gameObject.GetComponent<GunController>().FireEMPShot(target);
		}
	}
	
	public void ActivateAbility(){
		// Every ability costs 40 energy. The default class shields each tagged squad member within
		// 5 units, and the Medic heals them; Sniper and Hacker here only spend the energy and log.
		if(SquadMemberClass == default(SquadClasses)) {
			// !Shielded stops a recast while this unit's own shield is up.
			if(Energy >= 40 && !Shielded) {
				if(gameObject.GetComponent<AudioEffect>()) {
					gameObject.GetComponent<AudioEffect>(). PlayOneShotEffect (AudioEffect.OneShotSoundEffects.PowerUp);
				}
				
				StartCoroutine(PlayAbilityAnimation(2.5f));

				Debug.Log("Activated Energy Shield");
				Energy -= 40;

				SquadMembers = GameTags.GetGameObjectsWithTags(GameTags.Tags.SquadMember);
				foreach(GameObject Member in SquadMembers){
					float distance = Vector3.Distance(transform.position, Member.transform.position);
					if(distance <= 5f){
						Member.GetComponent<SquadMember>().EnergyShield();
					}
				}
			}
		}

		else if(SquadMemberClass == SquadClasses.Sniper) {
			if(Energy >= 40)
			{
				Debug.Log("Activated EMP Shot");
				Energy -= 40;
			}
		}

		else if(SquadMemberClass == SquadClasses.Scout) {
			if(Energy >= 40)
			{
				if(gameObject.GetComponent<AudioEffect>())
				{
					gameObject.GetComponent<AudioEffect>(). PlayOneShotEffect (AudioEffect.OneShotSoundEffects.PowerUp);
				}
				
				Debug.Log("Activated Invisibility");
				Invisibility();
				Energy -= 40;
			}
		}

		else if(SquadMemberClass == SquadClasses.Medic) {
			if(Energy >= 40 && !Healing) {
				if(gameObject.GetComponent<AudioEffect>()) {
					gameObject.GetComponent<AudioEffect>(). PlayOneShotEffect (AudioEffect.OneShotSoundEffects.PowerUp);
				}
				
				StartCoroutine(PlayAbilityAnimation(1.5f));

				Debug.Log("Activated Heal");
				Energy -= 40;

				SquadMembers = GameTags.GetGameObjectsWithTags(GameTags.Tags.SquadMember);
				foreach(GameObject Member in SquadMembers){
					float distance = Vector3.Distance(transform.position, Member.transform.position);
					if(distance <= 5f){
						Member.GetComponent<SquadMember>().Heal();
					}
				}
			}
		}

		else if(SquadMemberClass == SquadClasses.Hacker)
		{
			if(Energy >= 40)
			{
				if(gameObject.GetComponent<AudioEffect>())
				{
					gameObject.GetComponent<AudioEffect>(). PlayOneShotEffect (AudioEffect.OneShotSoundEffects.PowerUp);
				}
				
				Debug.Log("Activated Remote Hacking");
				Energy -= 40;
			}
		}
	}

	/// <summary>
	/// Holds the Animator's Ability bool true for waitTime seconds; without an Animator in the
	/// children it ends at once.
	/// </summary>
	IEnumerator PlayAbilityAnimation(float waitTime) {
		Animator anim;
		anim = GetComponentInChildren<Animator>();
		
		if(anim != null) {
			anim.SetBool("Ability", true);
			yield return new WaitForSeconds(waitTime);
			anim.SetBool("Ability", false);
		}
		
		yield return null;
	}
	
	public void ToggleHPRegen() {
		// Only the change from off to on starts a coroutine; turning off just clears the flag that
		// the loop checks.
		if(!Regenerating) {
			Regenerating = true;
			StartCoroutine(StartEffect(Effects.Regenerate));
		} else {
			Regenerating = false;
		}
	}
	
	public void ToggleEnergyRegen() {
		if(!RegeneratingEnergy) {
			RegeneratingEnergy = true;
			StartCoroutine(StartEnergyRegen());
		} else {
			RegeneratingEnergy = false;
		}
	}
	
	public void Stun() {
		StartCoroutine(StartEffect(Effects.Stun));
	}
	
	public void EMP() {
		StartCoroutine(StartEffect(Effects.EMP));
	}
	
	public void Poison() {
		StartCoroutine(StartEffect(Effects.Poison));
	}
	
	public void Heal() {
		StartCoroutine(StartEffect(Effects.Heal));
	}
	
	public void EnergyShield() {
		StartCoroutine(StartEffect(Effects.Shield));
	}
	
	public void Invisibility() {
		StartCoroutine(StartEffect(Effects.Invisibility));
	}

	void Update(){
		base.Update ();

		// Each ability key fires only for its own class, and only while that effect is not already
		// active on this unit.
		if(Input.GetAxis("EnergyShield") == 1 && SquadMemberClass == default(SquadClasses) && !Shielded) {
			ActivateAbility();
		}

		else if(Input.GetAxis("Heal") == 1 && SquadMemberClass == SquadClasses.Medic && !Healing) {
			ActivateAbility();
		}

		else if(Input.GetAxis("Invisibility") == 1 && SquadMemberClass == SquadClasses.Scout && !Invisible) {
			ActivateAbility();
		}
	}
}
