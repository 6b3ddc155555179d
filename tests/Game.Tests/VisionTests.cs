/*
 * Checks room visibility. A VisionTrigger is active while a squad member is inside it and keeps
 * ExploredRoom once set. An enemy's VisionPointer sprite is shown only while its room is active.
 * Room builds a trigger box scaled to 10 by 4, and Watched gives an enemy a child sprite for its
 * pointer.
 */
using UnityEngine;
using Xunit;

public class VisionTests
{
	static VisionTrigger Room (string name, float x) {
		GameObject room = DemoScenes.Tagged(name, new Vector3(x, 0f, 0f), GameTags.Tags.Vision);
		// The unit box is scaled by the transform, so each room spans 10 by 4. The rooms at x 0
		// and x 10 meet at x 5.
		room.transform.localScale = new Vector3(10f, 4f, 1f);
		return DemoScenes.Box<BoxCollider2D>(room, Vector2.one, true).gameObject.AddComponent<VisionTrigger>();
	}

	/// <summary>An enemy whose sprite, a child, is what a VisionPointer shows and hides; returns the sprite.</summary>
	static GameObject Watched (string name, float x) {
		Enemy enemy = SceneKit.Unit(name, new Vector3(x, 0f, 0f), GameTags.Tags.Enemy).AddComponent<Enemy>();
		GameObject sprite = new GameObject(name + "Sprite");
		sprite.transform.parent = enemy.transform;
		enemy.gameObject.AddComponent<VisionPointer>().Pointer = new[] { sprite };
		return sprite;
	}

	[Fact]
	public void J18_Vision () {
		VisionTrigger left = null, right = null;
		SquadMember medic = null;
		GameObject pointer = null, outsider = null;
		SceneKit.Load("Vision", () => {
			GameObject cam = new GameObject("Main Camera");
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
			cam.AddComponent<VisionManager>();
			left = Room("LeftRoom", 0f);
			right = Room("RightRoom", 10f);
			medic = Squad.Member("Medic", new Vector3(-2f, 0f, 0f), Avatar.SquadClasses.Medic);
			pointer = Watched("Guard", 12f);
			outsider = Watched("Outsider", 30f);
		});
		Host.Run(0.5f);
		Assert.True(left.Active && left.ExploredRoom);
		Assert.False(right.Active || right.ExploredRoom);
		Assert.False(pointer.activeSelf);

		// x 8 is inside the right room, where the guard at x 12 stands, so the guard's sprite
		// should appear.
		medic.transform.position = new Vector3(8f, 0f, 0f);
		Host.Run(0.5f);
		Assert.False(left.Active);
		Assert.True(left.ExploredRoom);
		Assert.True(right.Active);
		Assert.True(pointer.activeSelf);

		medic.transform.position = new Vector3(2f, 0f, 0f);
		Host.Run(0.5f);
		Assert.True(left.Active);
		Assert.False(right.Active);
		Assert.False(pointer.activeSelf);

		// An enemy with no room yet that walks into a dark room is hidden there.
		Assert.True(outsider.activeSelf);
		// The outsider at x 30 is outside both rooms, so its sprite stays shown. Moving its parent
		// enemy into the right room, which is dark while the medic is in the left room, should
		// hide the sprite.
		outsider.transform.parent.position = new Vector3(8f, 0f, 0f);
		Host.Run(0.1f);
		Assert.False(outsider.activeSelf);
	}
}
