/*
 * Flips the object at start, then each frame keeps its horizontal velocity at -3 and leaves the
 * vertical speed to gravity.
 */
using UnityEngine;

public class Tortise : MonoBehaviour
{
    Rigidbody2D rb;
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        transform.Rotate(new Vector3(180f, 0, 180f));
    }

    void Update()
    {
        rb.velocity = new Vector2(-3, rb.velocity.y);        
    }
}
