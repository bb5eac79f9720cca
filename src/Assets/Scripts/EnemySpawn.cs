/*
 * Spawns the enemy prefab at x = -10 and at a random height between minY and maxY, at an irregular
 * rate driven by spawnCounter.
 */
using UnityEngine;

public class EnemySpawn : MonoBehaviour
{
    public const float minY = -3.5f;
    public const float maxY = 3.5f;
    public const float deltaY = maxY - minY;

    public GameObject enemy;
    public float maxDelay;

    float spawnCounter;

    void FixedUpdate()
    {
        // A spawn happens while a draw from 0 to spawnCounter falls below one step's time, so at
        // 0, as on the first step, a spawn is certain. Each spawn adds maxDelay and makes the next
        // one less likely, while each step lowers the counter.
        float nextTime = Random.Range(0, spawnCounter);
        while(nextTime < Time.fixedDeltaTime)
        {
            Vector3 position = new Vector3(-10,  Random.Range(minY, maxY), 0);
            Instantiate(enemy, position, Quaternion.identity);

            spawnCounter += maxDelay;
            nextTime = Random.Range(0, spawnCounter);
        }
        spawnCounter -= Time.fixedDeltaTime;
    }
}
