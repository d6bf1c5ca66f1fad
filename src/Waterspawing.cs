/*
 * Lays water tiles end to end ahead of the player. With spawnx 20 and a length of 10, a tile is
 * placed at 20 once the player passes x 10, then spawnx becomes 30.
 */
using UnityEngine;

public class Waterspawing : MonoBehaviour
{
    public GameObject water;
    public float spawnx;
    public float waterLenth;
    public GameObject player;
    int amt = 1;
    void Start()
    {
        
    }

    void Update()
    {
        Destroy(GameObject.Find("Water(Clone)"), 10f); 

        if (player.transform.position.x > spawnx - amt * waterLenth)
        {
            SpawnWater();
        }
    }

    void SpawnWater()
    {
        GameObject tile = Instantiate(water);
        tile.transform.SetParent(transform); 
        tile.transform.position = Vector2.right * spawnx;
        spawnx += waterLenth;
    }
}
