/*
 * Spawns a coin prefab at this object's x every five seconds through a self-restarting coroutine,
 * and schedules found coin clones for removal six seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Coin : MonoBehaviour
{
    public GameObject coin;
    float randX;
    Vector2 whereToSpawn;
    
    void Start()
    {
        StartCoroutine(SpawnCoin()); 
    }

    void Update()
    {
        Destroy(GameObject.Find("CC11(Clone)"), 6f); 
    }

    IEnumerator SpawnCoin()
    {
        // The int overload excludes its maximum, so the coin's y is 6, 7 or 8.
        Vector2 pos = new Vector2(transform.position.x,Random.RandomRange(6,9));
        Instantiate(coin, pos, Quaternion.identity);
        yield return new WaitForSeconds(5f);
        SpawnNextCoin();
    }
    void SpawnNextCoin()
    {
        StartCoroutine(SpawnCoin());
    }
}
