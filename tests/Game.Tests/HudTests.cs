/*
 * Loads level 1 and adds a top bar, a pause button, a pulsing sprite, a blinking value and a
 * second alert light. It then checks how the HUD reacts over time. The checks cover panels and
 * bars after damage, the button's hover colour, alert colour fades, character select and deselect,
 * and floating text that fades and is removed.
 */
using UnityEngine;
using Xunit;

public class HudTests
{
	/// <summary>
	/// Creates a named object at the given position and returns the component added to it.
	/// </summary>
	static T Hud<T> (string name, Vector3 position) where T : Component {
		GameObject go = new GameObject(name);
		go.transform.position = position;
		return go.AddComponent<T>();
	}

	[Fact]
	public void J23_Hud () {
		Host.Reset();
		DemoScenes.Register();
		Application.LoadLevel(1);
		UI_Mgr ui = GameObject.Find("UI_Manager").GetComponent<UI_Mgr>();
		UI_Hud_Elem elem = Hud<UI_Hud_Elem>("TopBar", new Vector3(0f, 7f, 0f));
		UI_Button button = Hud<UI_Button>("PauseButton", new Vector3(6f, -3f, 0f));
		DemoScenes.Box<BoxCollider2D>(button.gameObject, Vector2.one, true);
		button.btnBase = button.gameObject.AddComponent<tk2dSprite>();
		button.btnHilight = Hud<tk2dSprite>("Hilight", Vector3.zero);
		button.btnText = Hud<tk2dTextMesh>("Label", Vector3.zero);
		UI_OscillateAlpha pulse = Hud<UI_OscillateAlpha>("Pulse", Vector3.zero);
		pulse.gameObject.AddComponent<tk2dSprite>();
		AlternateValue blink = Hud<AlternateValue>("Blink", Vector3.zero);
		blink.text = blink.gameObject.AddComponent<tk2dTextMesh>();
		UI_AlertColor secondAlert = Hud<UI_AlertColor>("SecondAlertLight", Vector3.zero);
		secondAlert.sprite = secondAlert.gameObject.AddComponent<tk2dSprite>();
		Host.Step();
		// One step after loading, the top bar sits above y = 8.5; three seconds later it has
		// settled at 7.
		Assert.True(elem.transform.localPosition.y > 8.5f);

		SquadMember medic = GameObject.Find("Medic").GetComponent<SquadMember>();
		medic.ApplyDamage(50, null);
		medic.Energy = 60;
		medic.Shield = 50;
		// After 50 damage the medic's health bar is half of its 64-unit width, 32, and the shield
		// bar at 50 is also 32. The energy bar lies between 38.4, which is 60% of 64, and 64 times
		// the energy read at that moment over 100. The soldier's untouched health bar stays at 64.
		Host.Run(3f);
		Assert.Equal(-7f, ui.characters[0].transform.localPosition.x, 1);
		Assert.Equal(32f, ui.characters[0].healthBar.barSprite.dimensions.x, 1);
		Assert.InRange(ui.characters[0].energyBar.barSprite.dimensions.x, 64f * 0.6f, 64f * medic.Energy / 100f);
		Assert.Equal(32f, ui.characters[0].shieldBar.barSprite.dimensions.x, 1);
		Assert.Equal(64f, ui.characters[1].healthBar.barSprite.dimensions.x, 1);
		Assert.Equal(7f, elem.transform.localPosition.y, 1);
		Assert.InRange(pulse.GetComponent<tk2dSprite>().color.a, 0.3f, 0.9f);
		Assert.Contains(blink.text.text, new[] { "0", "1" });

		// Hovering the pause button at (6, -3) lifts the red of its base colour from 0.7 to 1
		// within a second.
		Assert.Equal(0.7f, button.btnBase.color.r, 2);
		Program.Execute("mouse 6 -3");
		Host.Run(1f);
		Assert.Equal(1f, button.btnBase.color.r, 2);

		ui.ChangeAlertLevel(3);
		// Alert level 3 gives the colour (1, 68/255, 68/255).
		Assert.Equal(new Color(1f, 68f / 255f, 68f / 255f, 1f), ui.alertLight.color);
		// Two alert lights fade together over one second and both end on the new colour.
		Color blue = new Color(0f, 0f, 1f, 1f);
		UI_AlertColor.ChangeColor(blue);
		Host.Run(0.5f);
		Assert.InRange(ui.alertLight.color.r, 0.4f, 0.6f);
		Assert.InRange(secondAlert.sprite.color.r, 0.4f, 0.6f);
		Host.Run(1f);
		Assert.Equal(blue, ui.alertLight.color);
		Assert.Equal(blue, secondAlert.sprite.color);

		// CharacterSelect(2) selects the soldier and CharacterDeselect(2) drops it. A click at
		// (-7, 7) selects the medic and moves its panel from -7 to -6.3 within a second, and
		// another click clears the selection.
		ui.CharacterSelect(2);
		MouseController mouse = Camera.main.GetComponent<MouseController>();
		Assert.Contains(GameObject.Find("Soldier"), mouse.GetSelectedObjects());
		ui.CharacterDeselect(2);
		Assert.Empty(mouse.GetSelectedObjects());
		Program.Execute("mouse -7 7");
		Program.Execute("click");
		Assert.Contains(medic.gameObject, mouse.GetSelectedObjects());
		Host.Run(1f);
		Assert.Equal(-6.3f, ui.characters[0].transform.localPosition.x, 1);
		Program.Execute("click");
		Assert.Empty(mouse.GetSelectedObjects());

		ui.CreateFloatingText("Door locked", new Vector3(1f, 2f, 0f));
		GameObject text = GameObject.Find("p_UI_FloatingText(Clone)");
		Host.Run(1f);
		// One second after it is created, the floating text's alpha is 192/255. It has been
		// destroyed by eight seconds.
		Assert.Equal(192f / 255f, text.GetComponent<tk2dTextMesh>().color.a, 2);
		Host.Run(7f);
		Assert.Null(GameObject.Find("p_UI_FloatingText(Clone)"));
	}
}
