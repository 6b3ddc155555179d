using UnityEngine;
using Xunit;

public class DoorsTests
{
	[Fact]
	public void J07_Doors () {
		SquadMember medic = null;
		Door automatic = null, neutral = null;
		WaypointController neutralPoint = null;
		SceneKit.Load("Doors", () => {
			GameObject[] floor = Squad.Floor(-6f, -2f, 2f, 6f, 10f);
			automatic = Squad.Door("AutoDoor", floor[2]);
			automatic.Automatic = true;
			neutral = Squad.Door("Door", floor[4]);
			neutral.isOpen = true;
			neutralPoint = floor[4].GetComponent<WaypointController>();
			GameObject wait = DemoScenes.Tagged("WaitPoint", new Vector3(-4f, 0f, 0f), GameTags.Tags.ActionPoint);
			DemoScenes.Box<BoxCollider2D>(wait, Vector2.one, true);
			wait.AddComponent<SpriteRenderer>();
			wait.AddComponent<WaitActionPointController>().WaitTime = 1f;
			new GameObject("ActionManager").AddComponent<ActionManager>();
			medic = Squad.Member("Medic", new Vector3(-6f, 0f, 0f), Avatar.SquadClasses.Medic);
		});
		Host.Step();
		Assert.False(automatic.isOpen);

		medic.GetComponent<PlayerBehaviorController>().PathTo(new Vector3(5.5f, 0f, 0f));
		Host.Run(0.5f);
		float paused = medic.transform.position.x;
		Assert.InRange(paused, -5.2f, -3.2f);
		Host.Run(0.5f);
		Assert.Equal(paused, medic.transform.position.x);

		bool opened = false;
		for (int i = 0; i < 180 && medic.GetComponent<PathfindingController>().CurrentlyPathing; i++) {
			Host.Step();
			opened |= automatic.isOpen;
		}
		Assert.True(opened);
		Assert.Equal(5.5f, medic.transform.position.x, 1);
		Host.Step();
		Assert.False(automatic.isOpen);

		neutral.ToggleLocked();
		Assert.False(neutralPoint.EnabledForSquad || neutralPoint.EnabledForEnemy);
		Assert.True(neutral.isLocked);
		neutral.ToggleLocked();
		Assert.True(neutralPoint.EnabledForSquad && neutralPoint.EnabledForEnemy);
	}
}
