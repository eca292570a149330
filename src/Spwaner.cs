/*
 * Spawns attackers at this object's position after random delays between the minimum and maximum,
 * picking a random prefab each time. Each new attacker becomes a child of this spawner, and
 * shooters count those children to see whether their lane has attackers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Spwaner : MonoBehaviour
{
    [SerializeField] float minSpawnDelay = 1f; 
    [SerializeField] float maxSpawnDelay = 5f;
    [SerializeField] Attacker[] pirate;

    bool spawn = true;

    void Start()
    {
        StartCoroutine(spawner());
    }
    
    IEnumerator spawner()
    {
        while (spawn)
        {
            yield return new WaitForSeconds(Random.Range(minSpawnDelay,maxSpawnDelay));
            spawnAttacker();
        }
        
    }
    void spawnAttacker()
    {
        // The integer overload of Random.Range excludes the upper bound, so with three prefabs the
        // index is 0, 1 or 2.
        int attackerindex = Random.Range(0, pirate.Length);
        Spawn(pirate[attackerindex]);
    }
    void Spawn(Attacker incomingAttacker)
    {
        Attacker newattacker = Instantiate(incomingAttacker, transform.position, Quaternion.identity);
        newattacker.transform.parent = transform;
    }
}
