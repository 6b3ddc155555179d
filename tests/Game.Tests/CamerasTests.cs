/*
 * Tests sweeping security cameras and a sentry turret. One cone sweeps reversed and has a
 * SecurityCamera linked to a guard whose aggro radius is 0. A second cone sweeps unreversed. The
 * sentry turret gets a SentryTargeting box and two enemies to choose between. The test checks the
 * sweep angle, that the cone holds still and the guard fires once the scout stands in view, that
 * the turret switches to the enemy still in range, and that the unreversed cone keeps between 314
 * and 1 degrees.
 */
using UnityEngine;
using Xunit;

public class CamerasTests
{
	/// <summary>A sweeping camera cone: the mesh it draws and the trigger it sees with.</summary>
	static RotateCamera Cone (string name, Vector3 position) {
		GameObject cam = new GameObject(name);
		cam.transform.position = position;
		cam.AddComponent<MeshFilter>();
		cam.AddComponent<MeshRenderer>();
		cam.AddComponent<PolygonCollider2D>().isTrigger = true;
		return cam.AddComponent<RotateCamera>();
	}

	[Fact]
	public void J13_CamerasAndSentries () {
		RotateCamera sweep = null, unreversed = null;
		SquadMember scout = null;
		Enemy guard = null, intruder = null, second = null;
		GunController turret = null;
		SceneKit.Load("Cameras", () => {
			sweep = Cone("SecurityCamera", Vector3.zero);
			sweep.ReverseDirection = true;
			unreversed = Cone("UnreversedCamera", new Vector3(0f, 40f, 0f));
			SecurityCamera security = sweep.gameObject.AddComponent<SecurityCamera>();
			security.Camera = sweep;
			guard = Squad.Guard("Guard", new Vector3(10f, 2f, 0f));
			EnemyBehaviorController brain = guard.GetComponent<EnemyBehaviorController>();
			brain.AggroRadius = 0;
			brain.DeaggroRadius = 100;
			security.Enemies = new[] { brain };
			scout = Squad.Member("Scout", new Vector3(0f, 8f, 0f), Avatar.SquadClasses.Scout);

			turret = Squad.Member("Turret", new Vector3(-20f, 0f, 0f), Avatar.SquadClasses.SentryTurret).GetComponent<GunController>();
			// The 6 by 2 range box centred at x -20 spans -23 to -17, so the intruders start
			// outside it, -18 and -22 are inside, and -10 is out again.
			GameObject range = DemoScenes.Box<BoxCollider2D>(new GameObject("SentryRange"), new Vector2(6f, 2f), true).gameObject;
			range.transform.position = new Vector3(-20f, 0f, 0f);
			range.AddComponent<SentryTargeting>().Turret = turret.gameObject;
			intruder = SceneKit.Unit("Intruder", new Vector3(-30f, 0f, 0f), GameTags.Tags.Enemy).AddComponent<Enemy>();
			second = SceneKit.Unit("SecondIntruder", new Vector3(-40f, 0f, 0f), GameTags.Tags.Enemy).AddComponent<Enemy>();
		});
		Host.Run(1f);
		float angle = sweep.transform.localEulerAngles.z;
		// After one second the reversed cone has turned 15 to 25 degrees.
		Assert.InRange(angle, 15f, 25f);

		Assert.False(guard.GetComponent<GunController>().IsShooting);

		scout.transform.position = new Vector3(8f, 2f, 0f);
		Host.Run(0.5f);
		angle = sweep.transform.localEulerAngles.z;
		Host.Run(0.5f);
		// An unchanged angle over half a second shows the cone stopped while the scout is in view.
		Assert.Equal(angle, sweep.transform.localEulerAngles.z);
		Assert.True(guard.GetComponent<GunController>().IsShooting);

		Assert.False(turret.IsShooting);
		intruder.transform.position = new Vector3(-18f, 0f, 0f);
		Host.Run(0.1f);
		Assert.True(turret.IsShooting);
		// The enemy shot at walks out; the turret turns to the one still inside.
		second.transform.position = new Vector3(-22f, 0f, 0f);
		Host.Run(0.1f);
		intruder.transform.position = new Vector3(-10f, 0f, 0f);
		Host.Run(2f);
		Assert.True(second.Health < 100);
		intruder.transform.position = new Vector3(-18f, 0f, 0f);
		Host.Run(0.1f);
		int before = intruder.Health;
		second.ApplyDamage(1000, null);
		Host.Run(2.5f);
		// Once the second enemy is killed, the turret goes back to the intruder, which has
		// returned to x -18, and hits it.
		Assert.True(intruder.Health < before);

		// Unreversed, the same 45 degree sweep runs below the start angle and turns back at 315.
		for (int i = 0; i < 240; i++) {
			Host.Step();
			float z = unreversed.transform.localEulerAngles.z;
			Assert.True(z < 1f || z > 314f, "unreversed camera at " + z);
		}
	}
}
