/*
 * Drives an ObjectiveManager through scenes of objectives and checks its panel text and overall
 * completion. Objective<T> sets up each objective with its name, description and primary flag.
 * J16_Objectives covers chained, grouped, optional and timed objectives, sampling the panel text
 * on every step. J16_ObjectiveKinds covers location, squad-location, trigger and minigame
 * objectives by moving units and firing interactions. Both tests end by asserting
 * ObjectivesComplete.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ObjectivesTests
{
	/// <summary>
	/// listed is false only for the follow-up objective. The scene reaches it only through
	/// NextObjectives and never through the Objective tag.
	/// </summary>
	static T Objective<T> (string name, bool primary, bool listed) where T : AbstractObjective {
		GameObject go = listed ? DemoScenes.Tagged(name, Vector3.zero, GameTags.Tags.Objective) : new GameObject(name);
		T objective = go.AddComponent<T>();
		objective.Name = name;
		objective.ShortDescription = name;
		objective.Primary = primary;
		return objective;
	}

	[Fact]
	public void J16_Objectives () {
		ObjectiveManager manager = null;
		Enemy guard = null;
		TimeObjective timer = null;
		SceneKit.Load("Objectives", () => {
			guard = SceneKit.Unit("Guard", Vector3.zero, GameTags.Tags.Enemy).AddComponent<Enemy>();
			Enemy sleeper = SceneKit.Unit("Sleeper", Vector3.zero, GameTags.Tags.Enemy).AddComponent<Enemy>();
			manager = new GameObject("ObjectiveManager").AddComponent<ObjectiveManager>();
			manager.ObjectiveMenuText = new GameObject("Menu").AddComponent<tk2dTextMesh>();
			manager.ObjectivePanelText = new GameObject("Panel").AddComponent<tk2dTextMesh>();
			Objective<KillObjective>("Kill the guard", true, true).TrackedTargets = new List<Avatar> { guard };
			timer = Objective<TimeObjective>("Hold out", false, true);
			timer.Time = 1;
			KillObjective first = Objective<KillObjective>("Open the way", true, true);
			// The first objective tracks no targets. The asserts expect it to be missing from
			// every sampled panel, while its untagged follow-up, which tracks the guard, is shown.
			first.NextObjectives = new AbstractObjective[] { Objective<KillObjective>("Follow up", true, false) };
			first.NextObjectives[0].GetComponent<KillObjective>().TrackedTargets = new List<Avatar> { guard };
			// Both grouped objectives use group 1. The panel should show the sleeper's one with
			// the [Optional] prefix. ObjectivesComplete later holds even though the sleeper is
			// never damaged.
			KillObjective grouped = Objective<KillObjective>("Either this", false, true);
			grouped.Objective_Group = 1;
			grouped.TrackedTargets = new List<Avatar> { guard };
			KillObjective dropped = Objective<KillObjective>("Or that", false, true);
			dropped.Objective_Group = 1;
			dropped.TrackedTargets = new List<Avatar> { sleeper };
		});

		HashSet<string> panels = new HashSet<string>();
		// The panel text can change from step to step, so sixty steps are collected into a set.
		// The Contains assert needs only one step where all four entries appear together.
		for (int i = 0; i < 60; i++) {
			Host.Step();
			panels.Add(manager.ObjectivePanelText.text);
		}
		Assert.Contains(panels, p => p.Contains("- Kill the guard") && p.Contains("- Follow up") && p.Contains("[Optional]Or that") && p.Contains("Hold out"));
		Assert.DoesNotContain(panels, p => p.Contains("Open the way"));
		Assert.False(manager.ObjectivesComplete());

		// The 150 damage kills the guard at once, which the next assert checks. That satisfies
		// every objective that tracks the guard. The following three seconds cover the one-second
		// timer, and the panel is then expected to be empty.
		guard.ApplyDamage(150, null);
		Assert.True(guard.Dead);
		Host.Run(3f);
		Assert.True(timer.Complete);
		Assert.True(manager.ObjectivesComplete());
		Assert.Equal("", manager.ObjectivePanelText.text);
	}

	[Fact]
	public void J16_ObjectiveKinds () {
		ObjectiveManager manager = null;
		SquadMember medic = null, soldier = null;
		LocationObjective reach = null;
		SquadLocationObjective gather = null;
		TriggerObjective hack = null;
		MinigameObjective crack = null;
		InteractableTrigger console = null;
		SceneKit.Load("ObjectiveKinds", () => {
			SceneKit.Rig(new Vector3(0f, 0f, -10f));
			medic = Squad.Member("Medic", Vector3.zero, Avatar.SquadClasses.Medic);
			soldier = Squad.Member("Soldier", new Vector3(-1f, 0f, 0f), Avatar.SquadClasses.Soldier);
			manager = new GameObject("ObjectiveManager").AddComponent<ObjectiveManager>();
			manager.ObjectiveMenuText = new GameObject("Menu").AddComponent<tk2dTextMesh>();
			manager.ObjectivePanelText = new GameObject("Panel").AddComponent<tk2dTextMesh>();
			reach = Objective<LocationObjective>("Reach the lift", true, true);
			reach.transform.position = new Vector3(10f, 0f, 0f);
			reach.RequiredDistance = 4f;
			reach.TrackedTargets = new List<Avatar> { medic };
			gather = Objective<SquadLocationObjective>("Gather", true, true);
			gather.transform.position = new Vector3(20f, 0f, 0f);
			gather.RequiredDistance = 4f;
			// With a one-second delay, gather must still be incomplete 0.6 s after both members
			// arrive, and complete after one more second.
			gather.Completion_Delay = 1f;
			gather.TrackedTargets = new List<Avatar> { medic, soldier };
			console = DemoScenes.Tagged("Console", new Vector3(-10f, 0f, 0f), GameTags.Tags.Interactable).AddComponent<InteractableTrigger>();
			console.AttachedInteractable = console.GetComponent<GameTags>();
			hack = Objective<TriggerObjective>("Hack the console", false, true);
			hack.TrackedTargets = new List<InteractableTrigger> { console };
			LineRunnerController game = new GameObject("Minigame").AddComponent<LineRunnerController>();
			game.EndGame = new GameObject("EndGame").AddComponent<tk2dTextMesh>();
			game.GameOver = new GameObject("GameOver");
			// The minigame starts inactive. The first assert expects the MinigameObjective to have
			// activated it within a second.
			game.gameObject.SetActive(false);
			crack = Objective<MinigameObjective>("Crack the code", false, true);
			crack.game = game;
		});
		Host.Run(1f);
		Assert.False(reach.Complete || gather.Complete || hack.Complete || crack.Complete);
		Assert.True(crack.game.gameObject.activeSelf);

		// (9, 1) is about 1.41 from the objective at (10, 0), which is inside the RequiredDistance
		// of 4.
		medic.transform.position = new Vector3(9f, 1f, 0f);
		Host.Run(0.5f);
		Assert.True(reach.Complete);
		// The medic at (20, 1) alone does not complete gather. It completes only once the soldier,
		// at distance 1, is also inside 4.
		medic.transform.position = new Vector3(20f, 1f, 0f);
		Host.Run(0.5f);
		Assert.False(gather.Complete);
		soldier.transform.position = new Vector3(21f, 0f, 0f);
		Host.Run(0.6f);
		Assert.False(gather.Complete);
		Host.Run(1f);
		Assert.True(gather.Complete);

		// A direct interaction on the tracked console completes the trigger objective. Stopping
		// the minigame with true completes the minigame objective.
		console.DirectInteraction("", null);
		Host.Run(0.5f);
		Assert.True(hack.Complete);
		crack.game.StopMinigame(true);
		Host.Run(0.5f);
		Assert.True(crack.Complete);
		Assert.True(manager.ObjectivesComplete());
	}
}
