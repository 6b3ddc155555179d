/*
 * Checks what traps do to squad members and enemies. Trap<T> builds an Enemy-tagged trigger box
 * for any Trap type. J10_Traps covers spikes that hurt the squad until hacked and a poison field
 * that damages in pulses. J10_TrapKinds puts one soldier on each of seven traps and checks each
 * effect. It then covers a friendly trap switched by interaction, and a power cable whose death
 * takes the boss shield from 4000 to 2000 and deactivates its linked field.
 */
using UnityEngine;
using Xunit;

public class TrapsTests
{
	static T Trap<T> (string name, Vector3 position) where T : Trap {
		GameObject go = DemoScenes.Tagged(name, position, GameTags.Tags.Enemy);
		return DemoScenes.Box<BoxCollider2D>(go, new Vector2(2f, 1f), true).gameObject.AddComponent<T>();
	}

	[Fact]
	public void J10_Traps () {
		ActivateSpikeTrap spikes = null;
		Enemy guard = null;
		SquadMember medic = null, soldier = null;
		SceneKit.Load("Traps", () => {
			spikes = Trap<ActivateSpikeTrap>("Spikes", Vector3.zero);
			Trap<ActivatePoisonField>("PoisonField", new Vector3(10f, 0f, 0f));
			// The guard stands on the spikes from the start and is expected to stay unhurt until
			// they are hacked.
			guard = SceneKit.Unit("Guard", Vector3.zero, GameTags.Tags.Enemy).AddComponent<Enemy>();
			medic = Squad.Member("Medic", new Vector3(-5f, 0f, 0f), Avatar.SquadClasses.Medic);
			soldier = Squad.Member("Soldier", new Vector3(10f, 0f, 0f), Avatar.SquadClasses.Soldier);
		});
		Host.Run(0.5f);
		Assert.Equal(100, guard.Health);
		Assert.Equal(100, medic.Health);

		// Moving the medic onto the spikes should cost it 10 health within half a second.
		medic.transform.position = new Vector3(0.5f, 0f, 0f);
		Host.Run(0.5f);
		Assert.Equal(90, medic.Health);
		Assert.Equal(100, guard.Health);

		// After ToggleHacked the spikes should kill the guard and leave the medic at 90.
		spikes.ToggleHacked();
		Host.Run(2f);
		Assert.True(guard.Dead);
		Assert.Equal(90, medic.Health);

		// Three seconds in the field: a 5 health pulse at the start of each second.
		Assert.Equal(100 - 3 * 5, soldier.Health);
	}

	[Fact]
	public void J10_TrapKinds () {
		SquadMember[] victims = new SquadMember[7];
		Enemy intruder = null;
		PowerCable cable = null;
		Enemy boss = null;
		GameObject friendly = null, guarded = null;
		SceneKit.Load("TrapKinds", () => {
			SceneKit.Rig(new Vector3(0f, 0f, -10f));
			Trap<ActivateElectricField>("Electric", new Vector3(0f, 0f, 0f));
			Trap<ActivateAtomizeField>("Atomize", new Vector3(10f, 0f, 0f));
			Trap<ActivateStunTrap>("Stun", new Vector3(20f, 0f, 0f));
			Trap<ActivatePoisonTrap>("Poison", new Vector3(30f, 0f, 0f));
			Trap<ActivateEMPTrap>("EMP", new Vector3(40f, 0f, 0f));
			Trap<ActivateEMPField>("EMPField", new Vector3(50f, 0f, 0f));
			DemoScenes.Box<BoxCollider2D>(new GameObject("Plasma"), new Vector2(2f, 1f), true).gameObject.AddComponent<ActivatePlasmaField>().transform.position = new Vector3(60f, 0f, 0f);
			// Victim i stands at x 10 * i, so each of the seven traps, from x 0 to x 60, has one
			// soldier on it.
			for (int i = 0; i < victims.Length; i++) victims[i] = Squad.Member("Victim" + i, new Vector3(10f * i, 0f, 0f), Avatar.SquadClasses.Soldier);

			friendly = Trap<ActivateSpikeTrap>("FriendlySpikes", new Vector3(80f, 0f, 0f)).gameObject;
			// The friendly spikes are retagged from Enemy to SquadMember. They should stay
			// inactive until the "Activate/Deactivate" interaction, and an interaction with an
			// empty command turns them off again.
			GameTags.GameObjectReplaceTag(friendly, GameTags.Tags.Enemy, GameTags.Tags.SquadMember);
			friendly.AddComponent<InteractableComplexFriendlyTrap>();
			intruder = SceneKit.Unit("Intruder", new Vector3(80f, 0f, 0f), GameTags.Tags.Enemy).AddComponent<Enemy>();

			boss = SceneKit.Unit("Boss", new Vector3(100f, 0f, 0f), GameTags.Tags.Enemy).AddComponent<Enemy>();
			boss.Shield = 4000;
			guarded = Trap<ActivateElectricField>("BossField", new Vector3(100f, 5f, 0f)).gameObject;
			cable = SceneKit.Unit("PowerCable", new Vector3(90f, 0f, 0f)).AddComponent<PowerCable>();
			cable.Boss = boss.gameObject;
			cable.LinkedTrap = guarded;
		});
		Host.Run(0.5f);
		Assert.Equal(95, victims[0].Health);
		Assert.True(victims[1].Dead);
		Assert.True(victims[2].Stunned);
		Assert.True(victims[3].Posioned);
		Assert.True(victims[4].Disabled);
		Assert.True(victims[5].Disabled);
		// The plasma victim is checked only after a further 0.7 s, 1.2 s in total.
		Host.Run(0.7f);
		Assert.Equal(95, victims[6].Health);

		Assert.False(friendly.activeSelf);
		Assert.False(intruder.Dead);
		friendly.GetComponent<InteractableComplexFriendlyTrap>().DirectInteraction("Activate/Deactivate", null);
		Host.Run(0.2f);
		Assert.True(intruder.Dead);
		friendly.GetComponent<InteractableComplexFriendlyTrap>().DirectInteraction("", null);
		Assert.False(friendly.activeSelf);

		// The 100 damage kills the cable. After that the boss shield should drop from 4000 to 2000
		// and the linked field should be inactive.
		cable.ApplyDamage(100, null);
		Assert.True(cable.Dead);
		Assert.Equal(2000, boss.Shield);
		Assert.False(guarded.activeSelf);
	}
}
