/*
 * Exercises the squad abilities in a scene built by SceneKit.Load, with five members, a guard
 * marked Hackable and a robot enemy. Each ability is fired once through InteractableSquad, and
 * later by key presses, while Host.Run and Host.Step advance simulated time. The asserts read
 * energy, shield, stealth, hack, EMP and heal results at fixed moments, so they depend on how long
 * each Run lasts.
 */
using UnityEngine;
using Xunit;

public class AbilitiesTests
{
	static SquadMember Member (string name, float x, Avatar.SquadClasses squadClass) {
		SquadMember member = Squad.Member(name, new Vector3(x, 0f, 0f), squadClass);
		member.gameObject.AddComponent<Interactable>().type = Interactable.interactableTypes.SquadMember;
		return member;
	}

	[Fact]
	public void J11_Abilities () {
		SquadMember medic = null, soldier = null, scout = null, sniper = null, hacker = null;
		Enemy target = null, robot = null;
		SceneKit.Load("Abilities", () => {
			SceneKit.Rig(new Vector3(0f, 0f, -10f));
			medic = Member("Medic", 0f, Avatar.SquadClasses.Medic);
			soldier = Member("Soldier", 2f, Avatar.SquadClasses.Soldier);
			scout = Member("Scout", 3f, Avatar.SquadClasses.Scout);
			hacker = Member("Hacker", 4f, Avatar.SquadClasses.Hacker);
			// The sniper stands 20 units from the medic, so the heal later raises the soldier at x
			// 2 to 80 but leaves the sniper at 50.
			sniper = Member("Sniper", 20f, Avatar.SquadClasses.Sniper);
			sniper.GetComponent<GunController>().Weapon = GunController.Weapons.SniperRifle;
			target = Squad.Guard("Target", new Vector3(10f, 0f, 0f));
			target.GetComponent<GameTags>().AssignedTags.Add(GameTags.Tags.Hackable);
			robot = SceneKit.Unit("Robot", new Vector3(12f, 0f, 0f), GameTags.Tags.Enemy).AddComponent<Enemy>();
		});
		Host.Run(0.5f);
		soldier.Health = 50;
		sniper.Health = 50;

		medic.GetComponent<InteractableSquad>().DirectInteraction("Heal", null);
		soldier.GetComponent<InteractableSquad>().DirectInteraction("SHIELD", null);
		scout.GetComponent<InteractableSquad>().DirectInteraction("Stealth", null);
		sniper.GetComponent<InteractableSquad>().IndirectInteraction("EMP", robot.gameObject);
		hacker.GetComponent<InteractableSquad>().IndirectInteraction("Remote Hack", target.gameObject);
		foreach (SquadMember m in new[] { medic, soldier, scout, sniper }) Assert.Equal(60, m.Energy);
		// The soldier's shield reaches the medic two units away, giving it 50, but not the sniper
		// at x 20, which keeps 0.
		Assert.Equal(50, medic.Shield);
		Assert.Equal(0, sniper.Shield);
		Assert.True(scout.Invisible);
		// The remote hack turns the guard into a selectable squad member: it gains both tags, its
		// enemy brain is switched off and a player brain is switched on.
		Assert.True(GameTags.GameObjectHasTags(target.gameObject, GameTags.Tags.SquadMember, GameTags.Tags.Selectable));
		Assert.False(target.GetComponent<EnemyBehaviorController>().enabled);
		Assert.True(target.GetComponent<PlayerBehaviorController>().enabled);

		Host.Run(1.2f);
		Assert.True(robot.Disabled);
		Assert.Equal(80, robot.Health);
		// After 1.2 more seconds the EMP has disabled the robot and taken it to 80 health, and the
		// medic's energy has risen from 60 to 65.
		Assert.Equal(65, medic.Energy);
		Host.Run(2.5f);
		Assert.Equal(80, soldier.Health);
		Assert.Equal(50, sniper.Health);

		Host.Run(8f);
		// Eight seconds later the shield and stealth have both worn off, so they can be started
		// again by key.
		Assert.False(soldier.Shielded || scout.Invisible);
		// The keys are held for one step and released on the next, which starts shield, heal and
		// stealth again and leaves each of the three users at 60 energy.
		foreach (KeyCode key in new[] { KeyCode.E, KeyCode.H, KeyCode.I }) Host.Press(key);
		Host.Step();
		foreach (KeyCode key in new[] { KeyCode.E, KeyCode.H, KeyCode.I }) Host.Release(key);
		Host.Step();
		Assert.True(soldier.Shielded && medic.Healing && scout.Invisible);
		Assert.Equal(60, soldier.Energy);
		Assert.Equal(60, medic.Energy);
		Assert.Equal(60, scout.Energy);

		// A hostile EMP shot disables the squad member it hits and deals a sniper round's damage.
		BulletController emp = DemoScenes.Projectile<BulletController>("HostileEMP");
		emp.IsFriendly = false;
		emp.BulletType = BulletController.BulletTypes.EMP;
		Object.Instantiate(emp.gameObject, sniper.transform.position, Quaternion.identity);
		Host.Step();
		Assert.True(sniper.Disabled);
		Assert.Equal(30, sniper.Health);
	}
}
