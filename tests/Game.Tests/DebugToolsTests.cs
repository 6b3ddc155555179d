/*
 * Checks the debug keys. w toggles the floor renderers, and holding d or left moves the Player and
 * drives the velocity of a gravity-free car toward about plus or minus 10. A Tile on a 6 by 2 quad
 * sets the quad's texture scale.
 */
using UnityEngine;
using Xunit;

public class DebugToolsTests
{
	[Fact]
	public void J25_DebugTools () {
		GameObject[] floor = null;
		Player player = null;
		GameObject car = null, wall = null;
		SceneKit.Load("Debug", () => {
			floor = Squad.Floor(0f, 4f);
			player = new GameObject("Player").AddComponent<Player>();
			car = new GameObject("Car");
			car.AddComponent<Rigidbody2D>().gravityScale = 0f;
			car.AddComponent<CharacterController>();
			wall = GameObject.CreatePrimitive(PrimitiveType.Quad);
			wall.transform.localScale = new Vector3(6f, 2f, 1f);
			wall.AddComponent<Tile>().XScale = 2f;
		});
		Host.Step();
		Assert.False(floor[0].renderer.enabled || floor[1].renderer.enabled);
		Program.Execute("key w");
		Assert.True(floor[0].renderer.enabled && floor[1].renderer.enabled);
		Program.Execute("key w");
		Assert.False(floor[0].renderer.enabled);

		Program.Execute("hold d 0.5");
		Assert.True(player.transform.position.x > 5f);
		Assert.InRange(car.rigidbody2D.velocity.x, 4f, 6f);
		Program.Execute("hold d 1");
		Assert.InRange(car.rigidbody2D.velocity.x, 9.5f, 10.5f);
		// A 0.2 second press of left only slows the car, which still moves right; two seconds
		// bring it to about -10.
		Program.Execute("hold left 0.2");
		Assert.True(car.rigidbody2D.velocity.x > 0f);
		Program.Execute("hold left 2");
		Assert.True(player.transform.position.x < 0f);
		Assert.InRange(car.rigidbody2D.velocity.x, -10.5f, -9.5f);

		// The expected (3, 2) is the quad's width 6 divided by XScale 2, with its height 2.
		Assert.Equal(new Vector2(3f, 2f), wall.renderer.material.mainTextureScale);
	}
}
