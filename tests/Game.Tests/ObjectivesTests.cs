using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ObjectivesTests
{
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
			first.NextObjectives = new AbstractObjective[] { Objective<KillObjective>("Follow up", true, false) };
			first.NextObjectives[0].GetComponent<KillObjective>().TrackedTargets = new List<Avatar> { guard };
			KillObjective grouped = Objective<KillObjective>("Either this", false, true);
			grouped.Objective_Group = 1;
			grouped.TrackedTargets = new List<Avatar> { guard };
			KillObjective dropped = Objective<KillObjective>("Or that", false, true);
			dropped.Objective_Group = 1;
			dropped.TrackedTargets = new List<Avatar> { sleeper };
		});

		HashSet<string> panels = new HashSet<string>();
		for (int i = 0; i < 60; i++) {
			Host.Step();
			panels.Add(manager.ObjectivePanelText.text);
		}
		Assert.Contains(panels, p => p.Contains("- Kill the guard") && p.Contains("- Follow up") && p.Contains("[Optional]Or that") && p.Contains("Hold out"));
		Assert.DoesNotContain(panels, p => p.Contains("Open the way"));
		Assert.False(manager.ObjectivesComplete());

		guard.ApplyDamage(150, null);
		Assert.True(guard.Dead);
		Host.Run(3f);
		Assert.True(timer.Complete);
		Assert.True(manager.ObjectivesComplete());
		Assert.Equal("", manager.ObjectivePanelText.text);
	}
}
