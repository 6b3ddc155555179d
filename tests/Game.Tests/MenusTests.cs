/*
 * Loads the title scene to test cursor movement, pausing and the minigame entry. It then loads a
 * hand-built Menus scene with objective, restart, main menu and exit buttons and a sidebar, and
 * clicks through them.
 */
using UnityEngine;
using Xunit;
using static SceneKit;

public class MenusTests
{
	/// <summary>
	/// A 1 by 1 trigger at (x, y) holding the given button component, so a click at that point
	/// reaches it.
	/// </summary>
	static T Button<T> (string name, float x, float y) where T : Component {
		GameObject button = DemoScenes.Box<BoxCollider2D>(new GameObject(name), Vector2.one, true).gameObject;
		button.transform.position = new Vector3(x, y, 0f);
		return button.AddComponent<T>();
	}

	[Fact]
	public void J22_Menus () {
		UI_Menu objectives = null;
		GameObject panel = null;
		Host.Reset();
		DemoScenes.Register();
		Host.AddScene("Menus", () => {
			GameObject cam = new GameObject("Main Camera");
			cam.tag = "MainCamera";
			cam.transform.position = new Vector3(0f, 0f, -10f);
			cam.AddComponent<Camera>();
			new GameObject("Constants").AddComponent<Constants>().LastPlayedLevel = 2;
			objectives = new GameObject("ObjectiveMenu").AddComponent<UI_Menu>();
			Button<UI_Btn_OpenObj>("OpenObjectives", -4f, 0f).objMenu = objectives;
			Button<UI_Btn_CloseObj>("CloseObjectives", -2f, 0f).objMenu = objectives;
			Button<UI_Btn_Restart>("Restart", 0f, 0f);
			Button<UI_Btn_ReturnMain>("MainMenu", 2f, 0f);
			Button<UI_Btn_Exit>("Exit", 4f, 0f);
			panel = new GameObject("SidebarPanel");
			panel.transform.localScale = new Vector3(3f, 1f, 1f);
			panel.AddComponent<SpriteRenderer>();
			Sidebar sidebar = new GameObject("Sidebar").AddComponent<Sidebar>();
			sidebar.targetObject = panel;
			sidebar.TransitionRate = 5f;
		});
		Application.LoadLevel(0);
		Title_Mgr cursor = GameObject.Find("Cursor").GetComponent<Title_Mgr>();
		// Up takes the selection to 2 and two downs take it to 1. After two seconds the cursor
		// settles at y = -1.5 + 1.2 = -0.3.
		Play("key up");
		Assert.Equal(2, cursor.currSelection);
		Play("key down", "key down", "wait 2");
		Assert.Equal(1, cursor.currSelection);
		Assert.Equal(-1.5f + 1.2f, cursor.transform.position.y, 1);

		Play("send InterfaceManager TogglePause");
		Assert.True(GameObject.Find("PauseMenu").activeSelf);
		Play("send InterfaceManager TogglePause");
		Assert.Null(GameObject.Find("PauseMenu"));

		// Return on selection 1 opens the minigame. StartMinigame puts it in play, and Continue
		// loads Level1Section1.
		Play("key return");
		Assert.True(GameObject.Find("Minigame").activeSelf);
		Play("send Minigame StartMinigame");
		Assert.True(GameObject.Find("Minigame").GetComponent<LineRunnerController>().Ingame);
		Play("send InterfaceManager Continue");
		Assert.Equal("Level1Section1", Host.LoadedLevel);

		Application.LoadLevel("Menus");
		Play("wait 1");
		// The objective menu waits hidden at y = 8. It opens to 0 through its open button and
		// returns to 8 through the close button.
		Assert.Equal(8f, objectives.transform.localPosition.y, 1);
		Play("mouse -4 0", "click", "wait 2");
		Assert.Equal(0f, objectives.transform.localPosition.y, 1);
		Play("mouse -2 0", "click", "wait 2");
		Assert.Equal(8f, objectives.transform.localPosition.y, 1);

		Play("send Sidebar TogglePop", "wait 2");
		// The sidebar panel, scaled 3 wide, pops out to x = -3 and back to 0. Two toggles a tenth
		// of a second apart end back at 0.
		Assert.Equal(-3f, panel.transform.localPosition.x, 1);
		Play("send Sidebar TogglePop", "wait 2");
		Assert.Equal(0f, panel.transform.localPosition.x, 1);
		Play("send Sidebar TogglePop", "wait 0.1", "send Sidebar TogglePop", "wait 2");
		Assert.Equal(0f, panel.transform.localPosition.x, 1);

		// Exit only raises the quit request, so the level is unchanged. Restart reloads Menus, and
		// the scene builder assigns a new objective menu. The main menu button goes to Title.
		Play("mouse 4 0", "click");
		Assert.True(Host.QuitRequested);
		UI_Menu first = objectives;
		Play("mouse 0 0", "click");
		Assert.Equal("Menus", Host.LoadedLevel);
		Assert.NotSame(first, objectives);
		Play("mouse 2 0", "click");
		Assert.Equal("Title", Host.LoadedLevel);
	}
}
