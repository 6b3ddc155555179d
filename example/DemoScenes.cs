/*
 * Builds the example's two scenes and its prefab resources in code, placing objects and setting
 * component fields as the editor would. Register hands Host the builders in order, Title first and
 * Level1Section1 second, so on a fresh Host they are scenes 0 and 1. It also stores prefab
 * templates as resources by path. Host.Load calls a builder with its building flag set, so no
 * Awake runs until the builder returns; then every new behaviour wakes in creation order. Each
 * builder empties Avatars and Doors and refills them for Program's show command, using Tagged,
 * Box, Sprite and Camera for single objects and Member, Panel and Bullet to compose them.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The host's part: the build settings (scene 0, the title, and scene 1, the demo level), laid out the
/// way the editor would place and join the objects. No game logic lives here.
/// </summary>
public static class DemoScenes
{
	/// <summary>The avatars and doors of the level last built, for the example's show command.</summary>
	public static readonly List<Avatar> Avatars = new List<Avatar>();
	public static readonly List<Door> Doors = new List<Door>();

	/// <summary>
	/// Call once, before Application.LoadLevel(0). A second call appends the scenes again, while
	/// indices 0 and 1 still name the first pair.
	/// </summary>
	public static void Register () {
		Host.AddScene("Title", BuildTitle);
		Host.AddScene("Level1Section1", BuildLevel);
		AddPrefabs();
	}

	/// <summary>An object with GameTags, as the editor makes one.</summary>
	public static GameObject Tagged (string name, Vector3 position, params GameTags.Tags[] tags) {
		GameObject go = new GameObject(name);
		// The GameTag tag is set alongside the GameTags component. Program.Show finds radial
		// buttons through FindGameObjectsWithTag(GameTags.GameTag), and the button prefab and HUD
		// panels repeat this pairing by hand.
		go.tag = GameTags.GameTag;
		go.transform.position = position;
		// The params array is copied into a new list, so with no tags the list is empty, not null.
		go.AddComponent<GameTags>().AssignedTags = new List<GameTags.Tags>(tags);
		return go;
	}

	/// <summary>
	/// Returns GetComponent&lt;T&gt;() after adding the box, so with T = BoxCollider2D the caller
	/// gets a box collider on the object. Most calls ignore the result; BuildLevel's exit uses it
	/// to reach the GameObject.
	/// </summary>
	public static T Box<T> (GameObject go, Vector2 size, bool trigger) where T : Component {
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = size;
		box.isTrigger = trigger;
		return go.GetComponent<T>();
	}

	/// <summary>
	/// Despite the name, it adds any component T to a new child at a local offset, and is used for
	/// text meshes, markers and behaviours as well as sprites.
	/// </summary>
	static T Sprite<T> (string name, Transform parent, Vector3 localPosition) where T : Component {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = localPosition;
		return go.AddComponent<T>();
	}

	/// <summary>
	/// orthographicSize is half the visible height in world units: 5 on the title shows 10 units,
	/// and 6 in the level shows 12.
	/// </summary>
	static GameObject Camera (string name, Vector3 position, float size) {
		GameObject go = new GameObject(name);
		go.transform.position = position;
		go.AddComponent<Camera>().orthographicSize = size;
		return go;
	}

	/// <summary>
	/// Templates made by Host.Asset are registered under paths, and Resources.Load returns them by
	/// those exact strings. Host.Clone copies a template's serialized fields and repoints
	/// references inside it, so a copy's fields refer to its own components.
	/// </summary>
	static void AddPrefabs () {
		GameObject menu = Host.Asset("p_UI_RadMenu");
		UI_Rad_Mgr radMgr = menu.AddComponent<UI_Rad_Mgr>();
		radMgr.positionLerpRate = 0.15f;
		radMgr.scaleLerpRate = 0.15f;
		radMgr.alphaLerpRate = 0.1f;
		GameObject button = Host.Asset("p_UI_Rad_Button");
		button.tag = GameTags.GameTag;
		button.AddComponent<GameTags>().AssignedTags = new List<GameTags.Tags> { GameTags.Tags.Interface };
		button.AddComponent<tk2dSprite>();
		Box<BoxCollider2D>(button, new Vector2(1.2f, 1.2f), true);
		button.AddComponent<UI_Rad_ContextElem>();
		Host.AddResource("p_UI_RadMenu", menu);
		Host.AddResource("p_UI_Rad_Button", button);
		Host.AddResource("p_UI_Rad_Button_Overlay", Host.Asset("p_UI_Rad_Button_Overlay").AddComponent<tk2dSprite>().gameObject);
		Host.AddResource("p_UI_Rad_Button_Icon", Host.Asset("p_UI_Rad_Button_Icon").AddComponent<tk2dSprite>().gameObject);
		Host.AddResource("p_UI_Rad_Arc", Host.Asset("p_UI_Rad_Arc").AddComponent<tk2dSprite>().gameObject);
		GameObject radText = Host.Asset("p_UI_Rad_Mgr_Text");
		radText.AddComponent<tk2dTextMesh>();
		radText.AddComponent<UI_Rad_Mgr_Text>();
		Host.AddResource("p_UI_Rad_Mgr_Text", radText);
		GameObject floating = Host.Asset("p_UI_FloatingText");
		// UI_FloatingText.text points at a text mesh on the same object. Because Host.Clone maps
		// references within the copied hierarchy, each instance uses its own mesh rather than the
		// template's.
		floating.AddComponent<UI_FloatingText>().text = floating.AddComponent<tk2dTextMesh>();
		Host.AddResource("p_UI_FloatingText", floating);
		Host.AddResource("Obstruction", Host.Asset("Obstruction").AddComponent<Obstruction>().gameObject);
		Host.AddResource("Point", Host.Asset("Point").AddComponent<Point>().gameObject);
	}

	static void BuildTitle () {
		// Load has already destroyed the previous scene, so the lists are emptied to keep show
		// from reporting its objects.
		Avatars.Clear();
		Doors.Clear();
		Camera("Main Camera", new Vector3(0f, 0f, -10f), 5f).tag = "MainCamera";
		new GameObject("Constants").AddComponent<Constants>().LastPlayedLevel = 1;

		LineRunnerController minigame = new GameObject("Minigame").AddComponent<LineRunnerController>();
		minigame.MainMenu = new GameObject("MinigameMenu");
		minigame.MainMenu.transform.parent = minigame.transform;
		minigame.GameOver = new GameObject("MinigameOver");
		minigame.GameOver.transform.parent = minigame.transform;
		minigame.GameOver.SetActive(false);
		minigame.EndGame = Sprite<tk2dTextMesh>("EndGame", minigame.transform, new Vector3(0f, 2f, 0f));
		minigame.Character = Sprite<tk2dSprite>("Runner", minigame.transform, new Vector3(-6f, 0f, 0f));
		minigame.SpawnPoint = new GameObject[3];
		minigame.ScoreEndPoint = new GameObject[3];
		minigame.EndPoint = new GameObject[3];
		for (int lane = 0; lane < 3; lane++) {
			// Lanes sit 3 units apart: lane 0 at y 3, lane 1 at y 0 and lane 2 at y -3. Each lane
			// spawns at x 8, scores at x -6 where the runner stands, and ends at x -8.
			float y = 3f - 3f * lane;
			minigame.SpawnPoint[lane] = Sprite<Transform>("SpawnPoint" + lane, minigame.transform, new Vector3(8f, y, 0f)).gameObject;
			minigame.ScoreEndPoint[lane] = Sprite<Transform>("ScoreEndPoint" + lane, minigame.transform, new Vector3(-6f, y, 0f)).gameObject;
			minigame.EndPoint[lane] = Sprite<Transform>("EndPoint" + lane, minigame.transform, new Vector3(-8f, y, 0f)).gameObject;
		}
		Scoreboard scoreboard = Sprite<Scoreboard>("Scoreboard", minigame.transform, new Vector3(0f, 4f, 0f));
		scoreboard.game = minigame;
		scoreboard.text = scoreboard.gameObject.AddComponent<tk2dTextMesh>();
		// Left inactive: Host wakes and runs frames only for behaviours whose object is active in
		// the hierarchy, so the minigame and its children stay idle until activated. The cursor
		// holds it through Minigame.
		minigame.gameObject.SetActive(false);

		Title_Mgr cursor = new GameObject("Cursor").AddComponent<Title_Mgr>();
		cursor.yPositions = new[] { 0f, -1.5f, -3f };
		cursor.Minigame = minigame;

		InterfaceManager ui = new GameObject("InterfaceManager").AddComponent<InterfaceManager>();
		ui.PauseMenu = new GameObject("PauseMenu");
		ui.PauseMenu.SetActive(false);

		Title_ColorChanger title = new GameObject("TitleText").AddComponent<Title_ColorChanger>();
		title.sprite = title.gameObject.AddComponent<tk2dSprite>();
		title.unlitColor = new Color(0.4f, 0.4f, 0.4f, 1f);
		title.litColor = Color.white;
	}

	/// <summary>A projectile prefab: a body without gravity, a small trigger box and its controller.</summary>
	public static T Projectile<T> (string name) where T : Component {
		GameObject shot = Host.Asset(name);
		shot.AddComponent<SpriteRenderer>();
		// gravityScale 0 keeps Physics2D from pulling the shot down; the component returned is the
		// controller added last.
		shot.AddComponent<Rigidbody2D>().gravityScale = 0f;
		Box<BoxCollider2D>(shot, new Vector2(0.3f, 0.3f), true);
		return shot.AddComponent<T>();
	}

	/// <summary>
	/// Each call makes a new asset under the given name. Bullet templates are not registered as
	/// resources and are reached only through a GunController's Bullet field.
	/// </summary>
	public static GameObject Bullet (string name, bool friendly) {
		BulletController bullet = Projectile<BulletController>(name);
		bullet.IsFriendly = friendly;
		return bullet.gameObject;
	}

	static SquadMember Member (string name, float x, Avatar.SquadClasses squadClass, GameObject bullet) {
		// Squad members carry the SquadMember, Selectable, Interactable and Pathfinding tags,
		// while the guard below omits SquadMember and Selectable. Each member is added to Avatars
		// as it is made.
		GameObject go = Tagged(name, new Vector3(x, 0f, 0f), GameTags.Tags.SquadMember, GameTags.Tags.Selectable, GameTags.Tags.Interactable, GameTags.Tags.Pathfinding);
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<Rigidbody2D>().gravityScale = 0f;
		Box<BoxCollider2D>(go, new Vector2(0.8f, 1.6f), true);
		SquadMember member = go.AddComponent<SquadMember>();
		member.SquadMemberClass = squadClass;
		go.AddComponent<Interactable>().type = Interactable.interactableTypes.SquadMember;
		go.AddComponent<PathfindingController>().UsedPathfindingList = PathfindingLists.Squad;
		go.AddComponent<GunController>().Bullet = bullet;
		go.AddComponent<PlayerBehaviorController>();
		Avatars.Add(member);
		return member;
	}

	static UI_Hud_CharPanel Panel (Transform hud, int index, Avatar avatar) {
		// Panels stack downward 1.5 units apart at x -7: index 0 (CharPanel1) sits at y 7 and
		// index 1 at y 5.5. z -5 puts them nearer the camera than the level.
		UI_Hud_CharPanel panel = Sprite<UI_Hud_CharPanel>("CharPanel" + (index + 1), hud, new Vector3(-7f, 7f - 1.5f * index, -5f));
		panel.tag = GameTags.GameTag;
		panel.gameObject.AddComponent<GameTags>().AssignedTags = new List<GameTags.Tags> { GameTags.Tags.Interface };
		Box<BoxCollider2D>(panel.gameObject, new Vector2(2f, 1.2f), true);
		panel.basePanel = panel.gameObject.AddComponent<tk2dSprite>();
		panel.portrait = Sprite<tk2dSprite>("Portrait", panel.transform, new Vector3(-0.6f, 0f, 0f));
		panel.lightSmall = Sprite<tk2dSprite>("LightSmall", panel.transform, Vector3.zero);
		panel.lightLarge = Sprite<tk2dSprite>("LightLarge", panel.transform, Vector3.zero);
		UI_Hud_ValueBar[] bars = new UI_Hud_ValueBar[3];
		for (int i = 0; i < 3; i++) {
			// Bar i is named after BarTypes value i and sits 0.3 lower than the one before (y 0.3,
			// 0, -0.3). healthBar, energyBar and shieldBar then take bars 0, 1 and 2, so this
			// wiring follows that enum's order.
			bars[i] = Sprite<UI_Hud_ValueBar>(((UI_Hud_ValueBar.BarTypes)i) + "Bar", panel.transform, new Vector3(0.2f, 0.3f - 0.3f * i, 0f));
			bars[i].Type = (UI_Hud_ValueBar.BarTypes)i;
			bars[i].barSprite = bars[i].gameObject.AddComponent<tk2dTiledSprite>();
			bars[i].barSprite.dimensions = new Vector2(64f, 8f);
		}
		panel.healthBar = bars[0];
		panel.energyBar = bars[1];
		panel.shieldBar = bars[2];
		panel.LinkedAvatar = avatar;
		panel.delay = 0.2f * index;
		return panel;
	}

	static void BuildLevel () {
		Avatars.Clear();
		Doors.Clear();
		Constants constants = new GameObject("Constants").AddComponent<Constants>();
		// SquadSize matches the two members built below.
		constants.SquadSize = 2;
		constants.CurrentLevel = constants.LastPlayedLevel = 1;
		MusicPlayer music = new GameObject("Music").AddComponent<MusicPlayer>();
		music.gameObject.AddComponent<AudioSource>();
		// The clips carry only names; no sound data is loaded.
		music.Level1Music = new AudioClip { name = "Level1Music" };
		music.Level2Music = new AudioClip { name = "Level2Music" };

		GameObject floor = new GameObject("Waypoints");
		GameObject[] points = new GameObject[5];
		for (int i = 0; i < points.Length; i++) {
			// Five waypoints run along y 0 at x -8, -4, 0, 4 and 8.
			points[i] = Tagged("Waypoint" + i, new Vector3(-8f + 4f * i, 0f, 0f), GameTags.Tags.Waypoint);
			points[i].transform.parent = floor.transform;
			points[i].AddComponent<SpriteRenderer>();
			WaypointController controller = points[i].AddComponent<WaypointController>();
			controller.EnabledForSquad = controller.EnabledForEnemy = true;
		}
		// Adjacency is wired in a second pass because each point needs its right neighbour to
		// exist already. The result is a chain in which the two ends have one neighbour and the
		// rest have two.
		for (int i = 0; i < points.Length; i++) {
			List<GameObject> adjacent = points[i].GetComponent<WaypointController>().AdjacentWaypoints;
			if (i > 0) adjacent.Add(points[i - 1]);
			if (i < points.Length - 1) adjacent.Add(points[i + 1]);
		}
		floor.AddComponent<WaypointManager>();

		SquadMember medic = Member("Medic", -6f, Avatar.SquadClasses.Medic, Bullet("Bullet", true));
		SquadMember soldier = Member("Soldier", -5f, Avatar.SquadClasses.Soldier, Bullet("BurstBullet", true));
		soldier.GetComponent<GunController>().Weapon = GunController.Weapons.BurstRifle;

		GameObject guard = Tagged("Guard", new Vector3(7f, 0f, 0f), GameTags.Tags.Enemy, GameTags.Tags.Interactable, GameTags.Tags.Pathfinding);
		guard.AddComponent<SpriteRenderer>();
		guard.AddComponent<Rigidbody2D>().gravityScale = 0f;
		Box<BoxCollider2D>(guard, new Vector2(0.8f, 1.6f), true);
		Avatars.Add(guard.AddComponent<Enemy>());
		guard.AddComponent<PathfindingController>().UsedPathfindingList = PathfindingLists.Enemy;
		guard.AddComponent<GunController>().Bullet = Bullet("HostileBullet", false);
		guard.AddComponent<EnemyBehaviorController>();
		guard.AddComponent<Interactable>().type = Interactable.interactableTypes.Entity;

		// The door stands on waypoint 3 at x 4, between the squad and the guard. Its box is the
		// only non-trigger one here, so it is a solid collider. DoorTrigger is tied to that
		// waypoint.
		GameObject door = Tagged("Door", points[3].transform.position, GameTags.Tags.Interactable);
		door.AddComponent<SpriteRenderer>();
		Box<BoxCollider2D>(door, new Vector2(0.6f, 2f), false);
		Doors.Add(door.AddComponent<Door>());
		DoorTrigger trigger = door.AddComponent<DoorTrigger>();
		trigger.Door = door;
		trigger.WaypointController = points[3];
		door.AddComponent<Interactable>().type = Interactable.interactableTypes.Door;

		ObjectiveManager objectives = new GameObject("ObjectiveManager").AddComponent<ObjectiveManager>();
		objectives.ObjectiveMenuText = Sprite<tk2dTextMesh>("ObjectiveMenuText", objectives.transform, Vector3.zero);
		objectives.ObjectivePanelText = Sprite<tk2dTextMesh>("ObjectivePanelText", objectives.transform, Vector3.zero);
		KillObjective kill = Tagged("KillTheGuard", Vector3.zero, GameTags.Tags.Objective).AddComponent<KillObjective>();
		kill.Primary = true;
		kill.Name = "Clear the corridor";
		kill.Description = "Take out the guard by the door.";
		kill.ShortDescription = "Kill the guard";
		// The objective tracks the guard's Enemy component, the same one listed in Avatars.
		kill.TrackedTargets = new List<Avatar> { guard.GetComponent<Enemy>() };

		GameObject exit = Box<BoxCollider2D>(new GameObject("Exit"), new Vector2(3f, 2f), true).gameObject;
		exit.transform.position = new Vector3(9f, 0f, 0f);
		// Only Title and Level1Section1 are registered, so when Host loads any other name it
		// clears the scene and leaves an empty level named after it.
		exit.AddComponent<LevelChange>().NextLevel = LevelChange.Levels.Level1Section2;

		GameObject ui = new GameObject("UI_Manager");
		UI_Mgr uiMgr = ui.AddComponent<UI_Mgr>();
		uiMgr.blackScreen = Sprite<tk2dSprite>("BlackScreen", ui.transform, Vector3.zero);
		uiMgr.alertLight = Sprite<tk2dSprite>("AlertLight", ui.transform, new Vector3(7f, 7f, -5f));
		uiMgr.alertLight.gameObject.AddComponent<UI_AlertColor>().sprite = uiMgr.alertLight;
		// Panel order follows squad order, with the medic's panel first.
		uiMgr.characters = new[] { Panel(ui.transform, 0, medic), Panel(ui.transform, 1, soldier) };

		// The camera starts centred on (0, 2): size 6 on the 4:3 screen shows x from -8 to 8 and y
		// from -4 to 8. That view lies inside EdgePan's bounds of -12 to 12 and -4 to 8.
		GameObject rig = Camera("Main Camera", new Vector3(0f, 2f, -10f), 6f);
		rig.tag = "MainCamera";
		// Only the rig is tagged MainCamera, so Camera.main, the first enabled camera with that
		// tag, stays the rig.
		GameObject linked = Camera("LinkedCamera", Vector3.zero, 6f);
		linked.transform.parent = rig.transform;
		FloatingText floatingText = Host.Asset("FloatingText").AddComponent<FloatingText>();
		floatingText.text = floatingText.gameObject.AddComponent<tk2dTextMesh>();
		rig.AddComponent<MouseController>().FloatText = floatingText;
		EdgePan pan = rig.AddComponent<EdgePan>();
		pan.LeftCameraBound = -12f;
		pan.RightCameraBound = 12f;
		pan.BottomCameraBound = -4f;
		pan.TopCameraBound = 8f;
		rig.AddComponent<Zoom>().LinkedCameras = new[] { linked.GetComponent<Camera>() };
		rig.AddComponent<CameraController>().CameraFocusedGameObjects = new[] { medic.gameObject, soldier.gameObject };
		rig.AddComponent<VisionManager>();
	}
}
