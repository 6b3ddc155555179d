/*
 * Drives a boss fight. The body carries Enemy, Boss and BossMovementController, with three
 * BossAvatar parts, a gun rig with a turret and a targeting box, a plasma field asset, two doors,
 * a wake trigger and one soldier. The test moves the soldier into the wake trigger to start the
 * movement, then into the targeting box to start the guns. It watches 240 and 400 steps for the
 * parts to move and for each shot kind to appear under its clone name. Finally it checks that
 * damage to the parts comes off the core's health and that killing the boss opens both doors.
 */
using UnityEngine;
using Xunit;

public class BossTests
{
	/// <summary>
	/// The name given here is what GameObject.Find later looks up with "(Clone)" appended.
	/// </summary>
	static GameObject Shot (string name, BossBulletController.BossBulletTypes type, GameObject plasmaField) {
		BossBulletController bullet = DemoScenes.Projectile<BossBulletController>(name);
		bullet.BossBulletType = type;
		bullet.PlasmaField = plasmaField;
		return bullet.gameObject;
	}


	[Fact]
	public void J14_Boss () {
		BossMovementController body = null;
		Enemy core = null;
		BossAvatar head = null, tail = null;
		BossGunController guns = null;
		GameObject turret = null;
		SquadMember soldier = null;
		Boss boss = null;
		SceneKit.Load("Boss", () => {
			GameObject field = Host.Asset("PlasmaField");
			DemoScenes.Box<BoxCollider2D>(field, new Vector2(2f, 2f), true);
			field.AddComponent<ActivatePlasmaField>();
			GameObject partShot = Shot("PartShot", BossBulletController.BossBulletTypes.Gun, null);

			body = DemoScenes.Box<BoxCollider2D>(new GameObject("Boss"), Vector2.one, true).gameObject.AddComponent<BossMovementController>();
			body.RightBound = 30;
			body.UpperBound = 20;
			body.MovementEnabled = false;
			core = body.gameObject.AddComponent<Enemy>();
			core.EnemyClass = Avatar.EnemyClasses.Boss;
			core.Health = 300;
			boss = body.gameObject.AddComponent<Boss>();
			GameObject[] doorPoints = Squad.Floor(40f, 44f);
			boss.DoorTop = Squad.Door("DoorTop", doorPoints[0]).gameObject;
			boss.DoorBottom = Squad.Door("DoorBottom", doorPoints[1]).gameObject;
			BossAvatar[] parts = new BossAvatar[3];
			string[] names = { "BossHead", "BossPart1", "BossPart2" };
			for (int i = 0; i < 3; i++) {
				GameObject part = SceneKit.Unit(names[i], new Vector3(15f, 0f, 0f), GameTags.Tags.Enemy, GameTags.Tags.Boss);
				part.transform.parent = body.transform;
				part.AddComponent<SpriteRenderer>();
				part.AddComponent<BossPartController>().Bullet = partShot;
				parts[i] = part.AddComponent<BossAvatar>();
			}
			head = parts[0];
			tail = parts[2];

			guns = new GameObject("BossGuns").AddComponent<BossGunController>();
			guns.transform.position = new Vector3(15f, 8f, 0f);
			guns.transform.localScale = new Vector3(-1f, 1f, 1f);
			guns.BossBullet = Shot("BossBullet", BossBulletController.BossBulletTypes.Gun, null);
			guns.BossBomb = Shot("BossBomb", BossBulletController.BossBulletTypes.Bomb, null);
			guns.BossPlasma = Shot("BossPlasma", BossBulletController.BossBulletTypes.Plasma, field);
			turret = new GameObject("BossTurret");
			turret.transform.position = guns.transform.position;
			turret.AddComponent<BossTurret>();
			guns.BossTurretHead = turret;
			GameObject range = DemoScenes.Box<BoxCollider2D>(new GameObject("BossRange"), new Vector2(40f, 20f), true).gameObject;
			range.transform.position = new Vector3(15f, 5f, 0f);
			range.AddComponent<BossTargeting>().Boss = guns.gameObject;
			guns.BossTargetingTrigger = range;

			GameObject wake = DemoScenes.Box<BoxCollider2D>(new GameObject("BossTrigger"), new Vector2(1f, 4f), true).gameObject;
			wake.transform.position = new Vector3(-30f, 0f, 0f);
			wake.AddComponent<BossTrigger>().Boss = body.gameObject;
			// At x -40 the soldier is outside the one-unit-wide wake trigger at -30, so the boss
			// stays still until the soldier is moved onto it.
			soldier = Squad.Member("Soldier", new Vector3(-40f, 0f, 0f), Avatar.SquadClasses.Soldier);
		});
		Host.Run(1f);
		// During the first second the parts have not left their start at x 15.
		Assert.Equal(15f, head.transform.position.x);

		soldier.transform.position = new Vector3(-30f, 0f, 0f);
		Host.Run(0.1f);
		Assert.True(body.MovementEnabled);
		float highest = 0f;
		bool partsFired = false;
		for (int i = 0; i < 240; i++) {
			Host.Step();
			highest = Mathf.Max(highest, head.transform.position.y);
			partsFired |= GameObject.Find("PartShot(Clone)") != null;
		}
		Assert.True(highest > 1f);
		Assert.NotEqual(15f, head.transform.position.x);
		Assert.True(partsFired);

		Assert.False(guns.Shooting);
		// The 40 by 20 targeting box centred at (15, 5) spans x -5 to 35 and y -5 to 15, so x 5 is
		// inside it while -30 was not.
		soldier.transform.position = new Vector3(5f, 0f, 0f);
		Host.Run(0.1f);
		Assert.True(guns.Shooting);
		// The turret head has turned toward the soldier.
		Assert.NotEqual(0f, turret.transform.eulerAngles.z);
		bool gun = false, bomb = false, plasma = false;
		float firstShotX = float.NaN;
		for (int i = 0; i < 400; i++) {
			Host.Step();
			GameObject bullet = GameObject.Find("BossBullet(Clone)");
			if (bullet != null && !gun) firstShotX = bullet.transform.position.x;
			gun |= bullet != null;
			bomb |= GameObject.Find("BossBomb(Clone)") != null;
			plasma |= GameObject.Find("BossPlasma(Clone)") != null;
		}
		Assert.True(gun && bomb && plasma);
		// Facing left, the guns still fire from where they stand.
		Assert.InRange(firstShotX, 10f, 15f);
		Assert.True(soldier.Health < 100);

		head.ApplyDamage(50, null);
		tail.ApplyDamage(30, null);
		// The core's health drops from 300 by 50 and 30 to 220, so damage to the head and tail is
		// taken from the core.
		Assert.Equal(220, core.Health);

		Assert.False(boss.DoorTop.GetComponent<Door>().isOpen);
		BulletController shot = DemoScenes.Projectile<BulletController>("Sniper");
		shot.BulletType = BulletController.BulletTypes.SniperRifle;
		// Eleven sniper rounds, one per step, spawned on the head take the core from 220 health to
		// dead.
		for (int i = 0; i < 11; i++) {
			Object.Instantiate(shot.gameObject, head.transform.position, Quaternion.identity);
			Host.Step();
		}
		Assert.True(core.Dead);
		Assert.True(boss.DoorTop.GetComponent<Door>().isOpen && boss.DoorBottom.GetComponent<Door>().isOpen);
	}
}
