/*
 * Spawns enemies from random spawners for a limited time after the squad first enters this
 * trigger. Entry sets Activated and starts a coroutine that clears it after ActivationTime
 * seconds. While active, Update spawns one enemy whenever the cooldown reaches zero, then resets
 * the cooldown to spawnTimer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Level2SpawnManager : MonoBehaviour {

    public Level2Spawner[] Spawners;
    private float spawnCooldown = 0f;
    public float ActivationTime = 30;

    public bool Activated;

    private bool activatedAlready = false;
    private float spawnTimer = 3f;

	void Update () {
        if (spawnCooldown > 0) {
            spawnCooldown -= Time.deltaTime;
            // Clamping to exactly zero lets the equality check below pass; e.g. 0.02 left minus a
            // 0.03 frame gives 0.
            if (spawnCooldown < 0) {
                spawnCooldown = 0;
            }
        }
        if (Activated && spawnCooldown == 0)
        {
            // The cooldown starts at zero, so the first enemy appears on the first active frame
            // and the next ones every 3 seconds.
            getRandomSpawner().SpawnEnemy();
            spawnCooldown = spawnTimer;
        }
	}

    public IEnumerator Deactivate()
    {
        yield return new WaitForSeconds(ActivationTime);
        Activated = false;
    }

    public void OnTriggerEnter2D(Collider2D coll) {
        if (GameTags.GameObjectHasTags(coll.gameObject, GameTags.Tags.SquadMember) && !activatedAlready) {
            Activated = true;
            activatedAlready = true;
            StartCoroutine(Deactivate());
        }
    }

    private Level2Spawner getRandomSpawner() {
        // The integer Random.Range excludes the maximum, so the index stays in bounds; an empty
        // Spawners array makes the read throw.
        int ri = Random.Range(0, Spawners.Length);

        return Spawners[ri];
    }
}
