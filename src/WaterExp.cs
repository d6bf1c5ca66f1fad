/*
 * Logs the collider size, schedules a found "Waterp 1(Clone)" for removal after five seconds, and
 * spawns an effect at Bubble when Player enters.
 */
using UnityEngine;

public class WaterExp : MonoBehaviour
{
    public GameObject effect; 
    void Start()
    {
        Vector2 size = GetComponent<Collider2D>().bounds.size;
        Debug.Log(size);
    }
    void Update()
    {
        Destroy(GameObject.Find("Waterp 1(Clone)"), 5f); 
          
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.name == "Player")
        {
            Instantiate(effect, GameObject.Find("Bubble").transform.position, Quaternion.identity); 
        }
    }
}
