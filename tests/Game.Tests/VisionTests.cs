using UnityEngine;
using Xunit;

public class VisionTests
{
	static VisionTrigger Room (string name, float x) {
		GameObject room = DemoScenes.Tagged(name, new Vector3(x, 0f, 0f), GameTags.Tags.Vision);
		room.transform.localScale = new Vector3(10f, 4f, 1f);
		return DemoScenes.Box<BoxCollider2D>(room, Vector2.one, true).gameObject.AddComponent<VisionTrigger>();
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
			Enemy guard = SceneKit.Unit("Guard", new Vector3(12f, 0f, 0f), GameTags.Tags.Enemy).AddComponent<Enemy>();
			pointer = new GameObject("GuardSprite");
			pointer.transform.parent = guard.transform;
			guard.gameObject.AddComponent<VisionPointer>().Pointer = new[] { pointer };
			GameObject walker = SceneKit.Unit("Outsider", new Vector3(30f, 0f, 0f), GameTags.Tags.Enemy);
			outsider = new GameObject("OutsiderSprite");
			outsider.transform.parent = walker.transform;
			walker.AddComponent<VisionPointer>().Pointer = new[] { outsider };
		});
		Host.Run(0.5f);
		Assert.True(left.Active && left.ExploredRoom);
		Assert.False(right.Active || right.ExploredRoom);
		Assert.False(pointer.activeSelf);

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
		outsider.transform.parent.position = new Vector3(8f, 0f, 0f);
		Host.Run(0.1f);
		Assert.False(outsider.activeSelf);
	}
}
