/*
 * Registers two level 2 scenes by hand and plays through them. Entering triggers spawns waves and
 * ambushers, a sniper joins the squad, and the exit changes the level only after both squad
 * members stand in it. The test then checks that the level 2 state carries into section 1. There
 * the hiders leave only the survival objects and Squad1 shown, and the camera moves to Squad1.
 */
using UnityEngine;
using Xunit;

public class LevelFlowTests
{
	/// <summary>
	/// Builds an enemy template from the named asset, tagged with the game tag and the Enemy tag so
	/// that Count can find its clones.
	/// </summary>
	static GameObject Enemy (string name) {
		GameObject enemy = Host.Asset(name);
		enemy.tag = GameTags.GameTag;
		enemy.AddComponent<GameTags>().AssignedTags.Add(GameTags.Tags.Enemy);
		enemy.AddComponent<Enemy>();
		return enemy;
	}

	static int Count (string name) {
		// Counts only objects with the game tag whose name matches exactly, such as Wave(Clone).
		return System.Array.FindAll(GameObject.FindGameObjectsWithTag(GameTags.GameTag), g => g.name == name).Length;
	}

	static GameObject Trigger (string name, float x) {
		// A 2 by 2 trigger box centred at x, so on the ground line it spans x - 1 to x + 1.
		GameObject go = DemoScenes.Box<BoxCollider2D>(new GameObject(name), new Vector2(2f, 2f), true).gameObject;
		go.transform.position = new Vector3(x, 0f, 0f);
		return go;
	}

	[Fact]
	public void J17_LevelFlow () {
		SquadMember medic = null, soldier = null, sniper = null;
		UI_Hud_CharPanel sniperHud = null;
		GameObject sniperGear = null;
		GameObject[] visits = null, squads = null;
		Camera cam = null;
		Host.Reset();
		Host.AddScene("Level2Section3", () => {
			// A squad size of 2 matches the medic and soldier added below.
			new GameObject("Constants").AddComponent<Constants>().SquadSize = 2;
			new GameObject("Level2State").AddComponent<Level2State>().StartingSection = 1;
			MusicPlayer music = new GameObject("Music").AddComponent<MusicPlayer>();
			music.gameObject.AddComponent<AudioSource>();
			ObjectiveManager objectives = new GameObject("ObjectiveManager").AddComponent<ObjectiveManager>();
			objectives.ObjectiveMenuText = new GameObject("Menu").AddComponent<tk2dTextMesh>();
			objectives.ObjectivePanelText = new GameObject("Panel").AddComponent<tk2dTextMesh>();
			GameObject exit = Trigger("Exit", 30f);
			exit.AddComponent<LevelChange>().NextLevel = LevelChange.Levels.Level2Section1;
			exit.AddComponent<Section3To1Callback>();

			Level2Spawner spawner = new GameObject("Spawner").AddComponent<Level2Spawner>();
			spawner.EnemyTypes = new[] { Enemy("Wave") };
			spawner.probabilities = new[] { 1f };
			Level2SpawnManager waves = Trigger("WaveTrigger", 10f).AddComponent<Level2SpawnManager>();
			waves.Spawners = new[] { spawner };
			// An activation time of 5 seconds is why a second wave appears during the six-second
			// run below.
			waves.ActivationTime = 5f;
			Spawner ambush = new GameObject("Ambush").AddComponent<Spawner>();
			ambush.EnemyType = Enemy("Ambusher");
			Trigger("AmbushTrigger", 10f).AddComponent<SpawnTrigger>().LinkedSpawner = ambush.gameObject;

			sniper = SceneKit.Unit("Sniper", new Vector3(12f, 0f, 0f)).AddComponent<SquadMember>();
			sniperHud = new GameObject("SniperHud").AddComponent<UI_Hud_CharPanel>();
			sniperGear = new GameObject("SniperGear");
			sniperGear.SetActive(false);
			Level2Section3SniperTrigger join = Trigger("SniperTrigger", 20f).AddComponent<Level2Section3SniperTrigger>();
			join.Sniper = sniper.gameObject;
			join.SniperHud = sniperHud;
			join.GameObjectsToEnable = new[] { sniperGear };

			medic = Squad.Member("Medic", new Vector3(0f, 0f, 0f), Avatar.SquadClasses.Medic);
			soldier = Squad.Member("Soldier", new Vector3(-1f, 0f, 0f), Avatar.SquadClasses.Soldier);
		});
		Host.AddScene("Level2Section1", () => {
			new GameObject("Level2State").AddComponent<Level2State>().StartingSection = 2;
			visits = new[] { new GameObject("FirstVisit"), new GameObject("BossVisit"), new GameObject("SurvivalVisit") };
			Level2ObjectHider hider = new GameObject("ObjectHider").AddComponent<Level2ObjectHider>();
			hider.FirstVisit = new[] { visits[0] };
			hider.BossVisit = new[] { visits[1] };
			hider.SurvivalVisit = new[] { visits[2] };
			squads = new[] { new GameObject("Squad1"), new GameObject("Squad2") };
			squads[0].transform.position = new Vector3(5f, 3f, 0f);
			squads[1].transform.position = new Vector3(50f, 3f, 0f);
			cam = new GameObject("Main Camera").AddComponent<Camera>();
			cam.transform.position = new Vector3(0f, 0f, -10f);
			Level2SquadHider squadHider = new GameObject("SquadHider").AddComponent<Level2SquadHider>();
			squadHider.Squad1 = squads[0];
			squadHider.Squad2 = squads[1];
			squadHider.MainCamera = cam;
		});
		Application.LoadLevel("Level2Section3");
		Host.Run(1f);

		// Moving the medic to x = 10 puts it inside both the wave trigger and the ambush trigger.
		medic.transform.position = new Vector3(10f, 0f, 0f);
		Host.Run(0.1f);
		// At once there is one wave enemy and one ambusher. After six more seconds there are two
		// wave enemies and three ambushers.
		Assert.Equal(1, Count("Wave(Clone)"));
		Assert.Equal(1, Count("Ambusher(Clone)"));
		Host.Run(6f);
		Assert.Equal(2, Count("Wave(Clone)"));
		Assert.Equal(3, Count("Ambusher(Clone)"));

		Assert.False(sniperGear.activeSelf);
		// At x = 20 the sniper trigger enables the sniper's gear and gives the sniper the squad,
		// selectable and interactable tags. It also links the sniper to its HUD panel.
		medic.transform.position = new Vector3(20f, 0f, 0f);
		Host.Run(0.1f);
		Assert.True(sniperGear.activeSelf);
		Assert.True(GameTags.GameObjectHasTags(sniper.gameObject, GameTags.Tags.SquadMember, GameTags.Tags.Selectable, GameTags.Tags.Interactable));
		Assert.Same(sniper, sniperHud.LinkedAvatar);

		medic.transform.position = new Vector3(30f, 0f, 0f);
		// The medic alone in the exit at x = 30 does not change the level. Once the soldier also
		// stands at 30.5, the game moves to Level2Section1.
		Host.Run(0.5f);
		Assert.Equal("Level2Section3", Host.LoadedLevel);
		soldier.transform.position = new Vector3(30.5f, 0f, 0f);
		Host.Run(0.1f);
		Assert.Equal("Level2Section1", Host.LoadedLevel);
		// The state is Survival. The starting section still reads 1 from Level2Section3, although
		// the new scene's own Level2State was given 2.
		Assert.Equal(Level2State.States.Survival, Level2State.instance.State);
		Assert.Equal(1, Level2State.instance.StartingSection);
		Assert.True(GameObject.Find("MusicPlayer").GetComponent<MusicPlayer>().PlayingMusic);

		// After one step only the survival object is active, Squad1 at (5, 3) is shown and Squad2
		// is hidden. The camera has moved to Squad1's x and y and kept z = -10.
		Host.Step();
		Assert.False(visits[0].activeSelf || visits[1].activeSelf);
		Assert.True(visits[2].activeSelf);
		Assert.True(squads[0].activeSelf);
		Assert.False(squads[1].activeSelf);
		Assert.Equal(new Vector3(5f, 3f, -10f), cam.transform.position);
	}
}
