/*
 * Builds a flying boss with spread, bomb, laser and ion cannon projectiles, an orb spawner and a
 * targeting range around a soldier. It then steps the host and counts the clones each attack
 * leaves in the scene. The test expects the boss to fire and move at once and to use the other
 * three attacks within 400 steps. It also expects a shooting orb to be spawned, the boss to lose
 * 100 of its 1000 health and the soldier to be hurt.
 */
using UnityEngine;
using Xunit;

public class FlyingBossTests
{
	static GameObject Shot (string name) {
		return DemoScenes.Projectile<FlyingBossBulletController>(name).gameObject;
	}

	static int Count (string name) {
		int count = 0;
		// Only objects with Unity's default Untagged tag are searched, so clones that carry the
		// game tag are not counted.
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("Untagged")) {
			if (go.name == name) count++;
		}
		return count;
	}

	[Fact]
	public void J15_FlyingBoss () {
		FlyingBossGunController boss = null;
		SquadMember soldier = null;
		SceneKit.Load("FlyingBoss", () => {
			GameObject laser = Host.Asset("BossLaser");
			GameObject beam = Shot("Beam");
			beam.transform.parent = laser.transform;
			GameObject orb = SceneKit.Unit("Orb", Vector3.zero, GameTags.Tags.Enemy);
			orb.transform.parent = Host.Asset("OrbPrefab").transform;
			orb.AddComponent<Enemy>().EnemyClass = Avatar.EnemyClasses.FlyingOrb;
			orb.AddComponent<GunController>().Bullet = DemoScenes.Bullet("OrbBullet", false);
			orb.AddComponent<FlyingOrb>();

			boss = SceneKit.Unit("FlyingBoss", new Vector3(20f, 45f, 0f), GameTags.Tags.Enemy, GameTags.Tags.Boss).AddComponent<FlyingBossGunController>();
			Enemy avatar = boss.gameObject.AddComponent<Enemy>();
			avatar.EnemyClass = Avatar.EnemyClasses.FlyingBoss;
			avatar.Health = 1000;
			boss.BossBullet = Shot("Spread");
			boss.BossBomb = Shot("Bomb");
			boss.BossLaser = laser;
			boss.BossIonCannon = Shot("IonCannon");
			// A 60 by 30 trigger centred at (20, 40) covers the soldier at (20, 37). Both the
			// boss's targeting and the orb spawner are given this trigger.
			GameObject range = DemoScenes.Box<BoxCollider2D>(new GameObject("BossRange"), new Vector2(60f, 30f), true).gameObject;
			range.transform.position = new Vector3(20f, 40f, 0f);
			range.AddComponent<BossTargeting>().Boss = boss.gameObject;
			boss.BossTargetingTrigger = range;
			FlyingOrbSpawner spawner = boss.gameObject.AddComponent<FlyingOrbSpawner>();
			spawner.Orb = orb;
			spawner.FlyingBossTargetTrigger = range;
			soldier = Squad.Member("Soldier", new Vector3(20f, 37f, 0f), Avatar.SquadClasses.Soldier);
		});
		Host.Step();
		Host.Step();
		Assert.True(boss.Shooting);
		// Two steps are enough for the boss to start shooting, leave five spread shots in the
		// scene and move off its start at (20, 45).
		Assert.Equal(5, Count("Spread(Clone)"));
		Assert.NotEqual(new Vector3(20f, 45f, 0f), boss.transform.position);

		bool bomb = false, laser = false, ion = false;
		// Each step records whether a bomb, laser or ion cannon clone exists, so an attack counts
		// even if its clone is gone by the end of the loop.
		for (int i = 0; i < 400; i++) {
			Host.Step();
			bomb |= Count("Bomb(Clone)") > 0;
			laser |= Count("BossLaser(Clone)") > 0;
			ion |= Count("IonCannon(Clone)") > 0;
		}
		Assert.True(bomb && laser && ion);
		GameObject orbCopy = GameObject.Find("Orb(Clone)");
		Assert.True(orbCopy.GetComponent<GunController>().IsShooting);
		Assert.Equal(900, boss.GetComponent<Enemy>().Health);
		Assert.True(soldier.Health < 100);
	}
}
