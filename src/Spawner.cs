/*
 * SpawnEnemy starts a coroutine that places numEnemies copies of EnemyType one unit apart along x,
 * waiting timeInterval after each.
 */
using UnityEngine;
using System.Collections;

public class Spawner : MonoBehaviour
{
	public GameObject EnemyType;
	public bool spawning;

	// Use this for initialization
	void Start()
	{

	}

	IEnumerator StartSpawn(int numEnemies, float timeInterval)
	{

		spawning = true;
		for (int i = 0; i < numEnemies; i++)
		{
			Vector3 newPos = new Vector3(1, 0, 0);
			Instantiate(EnemyType, transform.position + newPos * i, transform.rotation);
			yield return new WaitForSeconds(timeInterval);
		}

		// The last wait also counts, so three enemies at 2 seconds keep spawning true for 6
		// seconds.
		spawning = false;
	}

	public void SpawnEnemy(int numEnemies, float timeInterval)
	{
		StartCoroutine(StartSpawn(numEnemies, timeInterval));
	}
}
