/*
 * Instantiates one enemy type at this spawner's position and rotation, chosen by the weights in
 * probabilities.
 */
using UnityEngine;

public class Level2Spawner : MonoBehaviour {

    public GameObject[] EnemyTypes;
    public float[] probabilities;

    public void SpawnEnemy()
    {
        // Picks the first type whose running sum reaches r; e.g. weights 0.2, 0.5, 0.3 and r 0.6
        // give index 1.
        float r = Random.RandomRange(0.0f, 1.0f);
        int j = 0;
        float sum = 0;
        for (int i = 0; i < EnemyTypes.Length; i++)
        {

            sum += probabilities[i];
            if (r <= sum)
                break;
            j++;
        }

        Instantiate(EnemyTypes[j],
                transform.position,
                transform.rotation);
    }    
}
