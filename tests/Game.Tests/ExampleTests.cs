/*
 * Plays through the demo level by feeding command strings such as key, mouse, click, rclick,
 * rhold, drag, wait and send to Play, then checks the resulting scene. The tests cover the title
 * fade and level start, selection by click, ctrl-click and drag, moving, attacking the guard, the
 * radial context menu, interactable triggers, linked interactables and the guard's reaction to
 * visibility. Play, MouseAt and Button are called unqualified through the static import of
 * SceneKit. Each test calls Host.Reset and DemoScenes.Register before loading a level.
 */
using UnityEngine;
using Xunit;
using static SceneKit;

/// <summary>The jobs the demo level holds, played through the example's own commands.</summary>
public class ExampleTests
{
	/// <summary>The example's start, then Return on "play" and a wait for the HUD.</summary>
	static void StartLevel () {
		Host.Reset();
		DemoScenes.Register();
		Application.LoadLevel(0);
		// Three seconds is the span J01 measures for the character panels to slide from -9.5 to
		// -7.
		Play("key return", "wait 3");
	}

	static GameObject Find (string name) { return GameObject.Find(name); }

	static bool Selected (string name) {
		// Reads the selection from the MouseController on the main camera and looks for the object
		// found under that name.
		return Camera.main.GetComponent<MouseController>().GetSelectedObjects().Contains(Find(name));
	}

	[Fact]
	public void J01_Start () {
		Host.Reset();
		DemoScenes.Register();
		Application.LoadLevel(0);
		// Level 0 is the title scene. Its text is still white at 0.6 seconds and has faded to a
		// red value of 0.4 two seconds later.
		Assert.Equal("Title", Host.LoadedLevel);
		tk2dSprite title = Find("TitleText").GetComponent<tk2dSprite>();
		Play("wait 0.6");
		Assert.Equal(Color.white, title.color);
		Play("wait 2");
		Assert.Equal(0.4f, title.color.r, 2);
		// Return starts Level1Section1. The first character panel begins at x = -9.5, and both
		// panels reach -7 within three seconds.
		Play("key return", "wait 0.1");
		Assert.Equal("Level1Section1", Host.LoadedLevel);
		Assert.Equal(-9.5f, Find("CharPanel1").transform.localPosition.x, 1);
		Play("wait 3");
		Assert.Equal(-7f, Find("CharPanel1").transform.localPosition.x, 1);
		Assert.Equal(-7f, Find("CharPanel2").transform.localPosition.x, 1);
	}

	[Fact]
	public void J02_Select () {
		StartLevel();
		Play("mouse -6 0", "click");
		Assert.True(Selected("Medic"));
		// A selected unit is tinted (0.6, 0.6, 1, 1).
		Assert.Equal(new Color(.6f, .6f, 1f, 1f), Find("Medic").renderer.material.color);
		// Ctrl-click adds the soldier without dropping the medic. A click on empty ground at (0,
		// 4) clears both, and a drag from (-7, -1) to (-4, 1) boxes both again.
		Play("mouse -5 0", "click ctrl");
		Assert.True(Selected("Medic") && Selected("Soldier"));
		Play("mouse 0 4", "click");
		Assert.False(Selected("Medic") || Selected("Soldier"));
		Play("mouse -7 -1", "drag -4 1");
		Assert.True(Selected("Medic") && Selected("Soldier"));
		// Two clicks on the medic half a second apart leave it as the only unit selected. A click
		// that follows at once selects the soldier too.
		Play("mouse 0 4", "click", "mouse -6 0", "click", "wait 0.5", "click");
		Assert.False(Selected("Soldier"));
		Play("click");
		Assert.True(Selected("Medic") && Selected("Soldier"));
	}

	[Fact]
	public void J03_Move () {
		StartLevel();
		// Right-clicking with only the medic selected sends it to x = 6 within five seconds, while
		// the soldier stays at -5.
		Play("mouse -6 0", "click", "mouse 6 0", "rclick", "wait 5");
		Assert.Equal(6f, Find("Medic").transform.position.x, 1);
		Assert.False(Find("Medic").GetComponent<PathfindingController>().CurrentlyPathing);
		Assert.Equal(-5f, Find("Soldier").transform.position.x, 1);
	}

	[Fact]
	public void J04_Attack () {
		StartLevel();
		Enemy guard = Find("Guard").GetComponent<Enemy>();
		KillObjective kill = Find("KillTheGuard").GetComponent<KillObjective>();
		// Both units are ordered toward the guard at x = 7. After three seconds the medic has
		// passed x = -2. After ten more the guard is dead and deactivated, and its kill objective
		// is done, which completes all objectives.
		Play("mouse -6 0", "click", "mouse -5 0", "click ctrl", "mouse 7 0", "rclick", "wait 3");
		Assert.True(Find("Medic").transform.position.x > -2f);
		Play("wait 10");
		Assert.True(guard.Dead);
		Assert.False(guard.gameObject.activeSelf);
		Assert.True(kill.Complete);
		Assert.True(Find("ObjectiveManager").GetComponent<ObjectiveManager>().ObjectivesComplete());
	}

	[Fact]
	public void J06_RadialMenu () {
		StartLevel();
		Play("mouse -6 0", "click", "mouse 0 0", "rhold", "wait 1");
		// Gathers each object with the game tag and keeps only those holding a menu element,
		// because GetComponent yields null for the rest.
		UI_Rad_ContextElem[] buttons = System.Array.ConvertAll(GameObject.FindGameObjectsWithTag(GameTags.GameTag), g => g.GetComponent<UI_Rad_ContextElem>());
		buttons = System.Array.FindAll(buttons, b => b != null);
		// Over empty ground with the medic selected, the menu offers Move alone. Hovering it sets
		// the header to MOVE, and clicking walks the medic to x = 0 and removes the menu and its
		// buttons.
		Assert.Equal(new[] { "Move" }, System.Array.ConvertAll(buttons, b => b.text));
		Vector3 at = buttons[0].transform.position;
		Play(MouseAt(at), "wait 0.5");
		Assert.Equal("MOVE", Find("p_UI_RadMenu(Clone)").GetComponent<UI_Rad_Mgr>().text.targetText);
		Play("click", "wait 3");
		Assert.Equal(0f, Find("Medic").transform.position.x, 1);
		Assert.Null(Find("p_UI_RadMenu(Clone)"));
		Assert.Null(Find("p_UI_Rad_Button(Clone)"));

		// The 2D Toolkit menu pair: the controller fills its buttons, a button forwards its action.
		RadialMenuController menu = new GameObject("RadialMenu").AddComponent<RadialMenuController>();
		menu.text = menu.gameObject.AddComponent<tk2dTextMesh>();
		// Two buttons but only one option: after UpdateRadialButtonContent the first button shows
		// Move and the second is left with null content.
		menu.Buttons = new[] { new GameObject("Button0").AddComponent<RadialButton>(), new GameObject("Button1").AddComponent<RadialButton>() };
		Play("mouse -4 0", "rhold", "wait 0.1");
		// A tenth of a second of right-holding at x = -4 does not yet move the medic. The move to
		// -4 comes from the button's ButtonInteraction message below.
		Assert.Equal(0f, Find("Medic").transform.position.x, 1);
		menu.UpdateRadialButtonContent(Camera.main.GetComponent<MouseController>().InteractableManager.InteractionOptionsToArray(null));
		Assert.Equal("Move", menu.Buttons[0].Content.Text);
		Assert.Null(menu.Buttons[1].Content);
		Play("send Button0 HoverText");
		Assert.Equal("Move", menu.text.text);
		Play("send Button0 ButtonInteraction", "wait 2");
		Assert.Equal(-4f, Find("Medic").transform.position.x, 1);

		Enemy guard = Find("Guard").GetComponent<Enemy>();
		// Holding the right button over the guard offers Fire, and choosing it brings the guard's
		// health under 100 within two seconds.
		Play(MouseAt(guard.transform.position), "rhold", "wait 1");
		UI_Rad_ContextElem fire = Button("Fire");
		Assert.NotNull(fire);
		Play(MouseAt(fire.transform.position), "wait 0.3", "click", "wait 2");
		Assert.True(guard.Health < 100);
	}
}

public class InteractTests
{
	[Fact]
	public void J05_Interact () {
		Host.Reset();
		DemoScenes.Register();
		Application.LoadLevel(1);
		Play("wait 1");
		GameObject door = GameObject.Find("Door");
		GameObject console = new GameObject("Console");
		console.tag = GameTags.GameTag;
		console.transform.position = new Vector3(-2f, 0f, 0f);
		console.AddComponent<GameTags>().AssignedTags.Add(GameTags.Tags.Interactable);
		console.AddComponent<BoxCollider2D>().isTrigger = true;
		// The trigger is linked to the door's GameTags, so switching the trigger also switches
		// whether the door is tagged Interactable.
		InteractableTrigger trigger = console.AddComponent<InteractableTrigger>();
		trigger.playerInteractable = true;
		trigger.AttachedInteractable = door.GetComponent<GameTags>();

		// The first right-click on the console enables the trigger and removes the door's
		// Interactable tag; the second reverses both.
		Play("mouse -2 0", "rclick");
		Assert.True(trigger.Enabled);
		Assert.False(door.GetComponent<GameTags>().Tag(GameTags.Tags.Interactable));
		Play("rclick");
		Assert.False(trigger.Enabled);
		Assert.True(door.GetComponent<GameTags>().Tag(GameTags.Tags.Interactable));

		// With the soldier sent to x = 4, the door opens for it and the soldier ends between x = 1
		// and 4.5.
		Play("mouse -5 0", "click", "mouse 4 0", "rclick", "wait 4");
		Assert.True(door.GetComponent<Door>().isOpen);
		Assert.InRange(GameObject.Find("Soldier").transform.position.x, 1f, 4.5f);

		Play("mouse -2 0", "rhold", "wait 1");
		Vector3 at = Button("Examine").transform.position;
		// Examine on the console shows the floating text A Console at the console's own position.
		Play(MouseAt(at), "wait 0.5", "click", "wait 3");
		GameObject text = GameObject.Find("p_UI_FloatingText(Clone)");
		Assert.Equal("A Console", text.GetComponent<tk2dTextMesh>().text);
		Assert.Equal(console.transform.position, text.transform.position);
		// With nothing selected, holding the right button over empty ground opens no menu for the console.
		Play("mouse 0 4", "click", "mouse -6 3", "rhold", "wait 0.5");
		Assert.Null(GameObject.Find("p_UI_RadMenu(Clone)"));

		// A padlock linked to the door offers the door's actions and carries them out on the door.
		System.Type linkedType = typeof(AbstractInteractable).Assembly.GetType("LinkedInteractable");
		GameObject padlock = new GameObject("Padlock");
		// The padlock stays inactive while the component is added and its Linked field is set.
		// Unity defers Awake and OnEnable on an inactive object until activation, so they first
		// run with the door already linked.
		padlock.SetActive(false);
		AbstractInteractable linked = (AbstractInteractable)padlock.AddComponent(linkedType);
		linkedType.GetField("Linked").SetValue(linked, door.GetComponent<InteractableDoor>());
		padlock.SetActive(true);
		// The padlock lists the door's three actions, and invoking Unlock/Lock through it locks
		// the door.
		Assert.Equal(new[] { "Open", "Examine", "Unlock/Lock" }, linked.GetDirectInteractionNames(false));
		linked.DirectInteraction("Unlock/Lock", null);
		Assert.True(door.GetComponent<Door>().isLocked);
	}

	[Fact]
	public void J12_EnemyAI () {
		Host.Reset();
		DemoScenes.Register();
		Application.LoadLevel(1);
		Play("wait 1");
		Enemy guard = GameObject.Find("Guard").GetComponent<Enemy>();
		GunController gun = guard.GetComponent<GunController>();
		SquadMember medic = GameObject.Find("Medic").GetComponent<SquadMember>();
		tk2dSprite alert = GameObject.Find("AlertLight").GetComponent<tk2dSprite>();
		// Walking the medic to x = 2 brings it in front of the guard. Within three seconds the
		// guard shoots and the alert light turns red.
		Play("mouse -6 0", "click", "mouse 2 0", "rclick", "wait 3");
		Assert.True(gun.IsShooting);
		Assert.Equal(Color.red, alert.color);

		// Once the medic is invisible, the guard stops shooting within half a second. While the
		// medic walks back to -6, the guard stays where it was and holds fire.
		medic.Invisible = true;
		Play("wait 0.5");
		Assert.False(gun.IsShooting);
		float guardX = guard.transform.position.x;
		Play("mouse -6 0", "rclick", "wait 4");
		Assert.Equal(guardX, guard.transform.position.x, 1);
		Assert.False(gun.IsShooting);

		// Alerted by radius with no one in reach, the guard still takes on the medic when it comes near.
		medic.Invisible = false;
		// The alert is centred on the guard with radius 5 and names squad members and enemies.
		// Half a second later there is still no shot.
		BehaviorUtil.Alert(guard.transform.position, 5f, false, GameTags.Tags.SquadMember, GameTags.Tags.Enemy);
		Play("wait 0.5");
		Assert.False(gun.IsShooting);
		Play("mouse 2 0", "rclick", "wait 3");
		Assert.True(gun.IsShooting);
	}
}
