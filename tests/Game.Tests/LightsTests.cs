/*
 * Builds a lit room at x = 0 and a dark room at x = 10 with a lamp inside it, plus a console lamp
 * at x = 20 outside both rooms. It checks how the light manager's three options switch the rooms
 * and the lamp, and that interacting with the console swaps its material.
 */
using UnityEngine;
using Xunit;

public class LightsTests
{
	/// <summary>
	/// A 6 by 4 trigger room with a zero-gravity rigidbody and a RoomLight that starts in the given
	/// state.
	/// </summary>
	static RoomLight Room (string name, float x, bool lit) {
		GameObject room = DemoScenes.Box<BoxCollider2D>(new GameObject(name), new Vector2(6f, 4f), true).gameObject;
		room.transform.position = new Vector3(x, 0f, 0f);
		room.AddComponent<Rigidbody2D>().gravityScale = 0f;
		RoomLight light = room.AddComponent<RoomLight>();
		light.LightEnabled = lit;
		return light;
	}

	static LightState Lamp (string name, float x) {
		// A solid 1 by 1 lamp whose LightState holds one material on the Lit shader and one on
		// Unlit.
		GameObject lamp = DemoScenes.Box<BoxCollider2D>(new GameObject(name), Vector2.one, false).gameObject;
		lamp.transform.position = new Vector3(x, 0f, 0f);
		lamp.AddComponent<MeshRenderer>();
		LightState state = lamp.AddComponent<LightState>();
		state.LitMaterial = new Material(Shader.Find("Lit"));
		state.UnlitMaterial = new Material(Shader.Find("Unlit"));
		return state;
	}

	[Fact]
	public void J19_Lights () {
		RoomLight lit = null, dark = null;
		LightManager manager = null;
		LightState inDark = null, console = null;
		SceneKit.Load("Lights", () => {
			SceneKit.Rig(new Vector3(10f, 0f, -10f));
			lit = Room("LitRoom", 0f, true);
			dark = Room("DarkRoom", 10f, false);
			inDark = Lamp("DarkLamp", 10f);
			console = Lamp("Console", 20f);
			console.gameObject.AddComponent<Interactable>().type = Interactable.interactableTypes.Light;
			manager = new GameObject("LightManager").AddComponent<LightManager>();
			manager.RoomsWithLight = new[] { lit.gameObject, dark.gameObject };
		});
		Host.Run(0.2f);
		// The lamp in the dark room starts unlit and shows the Unlit material.
		Assert.False(inDark.IsLit);
		Assert.Equal("Unlit", inDark.renderer.material.shader.name);

		manager.LightOption = LightManager.LightOptions.AllLightsOff;
		Host.Run(0.2f);
		Assert.False(lit.LightEnabled || dark.LightEnabled);
		manager.LightOption = LightManager.LightOptions.AllLightsOn;
		Host.Run(0.2f);
		Assert.True(lit.LightEnabled && dark.LightEnabled);
		Assert.True(inDark.IsLit);
		// Normal restores each room's own setting, the lit room on and the dark room off, and the
		// lamp goes dark again.
		manager.LightOption = LightManager.LightOptions.Normal;
		Host.Run(0.2f);
		Assert.True(lit.LightEnabled);
		Assert.False(dark.LightEnabled);
		Assert.False(inDark.IsLit);

		// The first Interact switches the console to the Unlit material and the second switches it
		// back to Lit.
		console.GetComponent<InteractableLight>().DirectInteraction("Interact", null);
		Assert.Equal("Unlit", console.renderer.material.shader.name);
		console.GetComponent<InteractableLight>().DirectInteraction("Interact", null);
		Assert.Equal("Lit", console.renderer.material.shader.name);
	}
}
