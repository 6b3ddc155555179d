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
			guard = SceneKit.Unit("Guard", Vector3.zero, GameTags.Tags.Enemy).AddComponent<Enemy>();
			medic = Squad.Member("Medic", new Vector3(-5f, 0f, 0f), Avatar.SquadClasses.Medic);
			soldier = Squad.Member("Soldier", new Vector3(10f, 0f, 0f), Avatar.SquadClasses.Soldier);
		});
		Host.Run(0.5f);
		Assert.Equal(100, guard.Health);
		Assert.Equal(100, medic.Health);

		medic.transform.position = new Vector3(0.5f, 0f, 0f);
		Host.Run(0.5f);
		Assert.Equal(90, medic.Health);
		Assert.Equal(100, guard.Health);

		spikes.ToggleHacked();
		Host.Run(2f);
		Assert.True(guard.Dead);
		Assert.Equal(90, medic.Health);

		// Three seconds in the field: a 5 health pulse at the start of each second.
		Assert.Equal(100 - 3 * 5, soldier.Health);
	}
}
