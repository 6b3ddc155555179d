/*
 * Checks the transport objects in one scene: a linked elevator pair, a vent pair, a train and a
 * tube. Lift builds a trigger box with an elevator Interactable and an Elevator. The test first
 * uses the lower lift and expects the two members and the camera, with its EdgePan bounds, to
 * arrive at the upper lift. It then drops units on the vent, starts the train, and moves the squad
 * into the tube. After each step it checks positions, a kill or the loaded level.
 */
using UnityEngine;
using Xunit;

public class TransportTests
{
	static Elevator Lift (string name, Vector3 position) {
		GameObject go = DemoScenes.Box<BoxCollider2D>(new GameObject(name), new Vector2(2f, 2f), true).gameObject;
		go.transform.position = position;
		go.AddComponent<Interactable>().type = Interactable.interactableTypes.Elevator;
		return go.AddComponent<Elevator>();
	}

	[Fact]
	public void J09_Transport () {
		Elevator lower = null;
		SquadMember medic = null, soldier = null, scout = null;
		GameObject cam = null, tube = null;
		Enemy onTrack = null;
		Train train = null;
		SceneKit.Load("Transport", () => {
			// SquadSize is 2, and only the medic and soldier are placed at the lower lift. The
			// scout stands apart at x 17.
			new GameObject("Constants").AddComponent<Constants>().SquadSize = 2;
			cam = SceneKit.Rig(new Vector3(0f, 0f, -10f));
			cam.AddComponent<EdgePan>();
			lower = Lift("LowerLift", Vector3.zero);
			Elevator upper = Lift("UpperLift", new Vector3(0f, 10f, 0f));
			lower.destinationElevator = upper.gameObject;
			upper.destinationElevator = lower.gameObject;
			// Only the lower lift gets the camera and bounds. The asserts expect the camera to end
			// at (0, 10, -9) and EdgePan to take the bounds 14 and -3.
			lower.camera = cam;
			lower.TopCameraBound = 14f;
			lower.LeftCameraBound = -3f;
			medic = Squad.Member("Medic", Vector3.zero, Avatar.SquadClasses.Medic);
			soldier = Squad.Member("Soldier", new Vector3(0.3f, 0f, 0f), Avatar.SquadClasses.Soldier);
			scout = Squad.Member("Scout", new Vector3(17f, 0f, 0f), Avatar.SquadClasses.Scout);

			GameObject vent = DemoScenes.Box<BoxCollider2D>(new GameObject("Vent"), Vector2.one, true).gameObject;
			vent.transform.position = new Vector3(20f, 0f, 0f);
			GameObject exit = DemoScenes.Box<BoxCollider2D>(new GameObject("VentExit"), Vector2.one, true).gameObject;
			exit.transform.position = new Vector3(30f, 5f, 0f);
			vent.AddComponent<Vent>().destinationVent = exit;
			exit.AddComponent<Vent>().destinationVent = vent;

			train = DemoScenes.Box<BoxCollider2D>(new GameObject("Train"), new Vector2(4f, 2f), true).gameObject.AddComponent<Train>();
			train.transform.position = new Vector3(60f, 0f, 0f);
			train.gameObject.AddComponent<Rigidbody2D>().gravityScale = 0f;
			train.gameObject.AddComponent<AudioSource>();
			train.gameObject.AddComponent<InteractableTrain>().playerInteractable = true;
			onTrack = SceneKit.Unit("Guard", new Vector3(50f, 0f, 0f), GameTags.Tags.Enemy).AddComponent<Enemy>();

			tube = DemoScenes.Box<BoxCollider2D>(new GameObject("Tube"), new Vector2(2f, 2f), true).gameObject;
			tube.transform.position = new Vector3(80f, 0f, 0f);
			Tube lift = tube.AddComponent<Tube>();
			lift.Platform = new GameObject("Platform");
			lift.Platform.AddComponent<Rigidbody2D>().gravityScale = 0f;
		});
		Host.Run(0.5f);
		// The test expects an InteractableElevator on the lift, although it adds none itself.
		lower.GetComponent<InteractableElevator>().DirectInteraction("Interact", null);
		Host.Run(4.5f);
		Assert.Equal(new Vector2(0f, 10f), (Vector2)medic.transform.position);
		Assert.Equal(new Vector2(0f, 10f), (Vector2)soldier.transform.position);
		Assert.Equal(new Vector3(0f, 10f, -9f), cam.transform.position);
		Assert.Equal(14f, cam.GetComponent<EdgePan>().TopCameraBound);
		Assert.Equal(-3f, cam.GetComponent<EdgePan>().LeftCameraBound);
		Assert.True(medic.GetComponent<PathfindingController>().PathfindingEnabled);

		// Both units are dropped on the vent, yet only the scout should arrive at the exit at (30,
		// 5). The soldier should stay at (20, 0).
		soldier.transform.position = new Vector3(20f, 0f, 0f);
		scout.transform.position = new Vector3(20f, 0f, 0f);
		Host.Run(0.5f);
		Assert.Equal(new Vector2(30f, 5f), (Vector2)scout.transform.position);
		Assert.Equal(new Vector2(20f, 0f), (Vector2)soldier.transform.position);

		train.GetComponent<InteractableTrain>().DirectInteraction("Interact", null);
		// The audio is checked right after the interaction, before any frame runs.
		Assert.True(train.audio.isPlaying);
		Host.Run(1f);
		Assert.True(onTrack.Dead);

		// Once the squad is in the tube, the medic should be rising after 1.5 s, and a second
		// later Level1Section2 should be loaded.
		medic.transform.position = tube.transform.position;
		soldier.transform.position = tube.transform.position;
		Host.Run(1.5f);
		Assert.True(medic.rigidbody2D.velocity.y > 0f);
		Host.Run(1f);
		Assert.Equal("Level1Section2", Host.LoadedLevel);
	}
}
