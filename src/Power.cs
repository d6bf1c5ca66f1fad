using UnityEngine;

/// <summary>
/// Holds a player reference only; has no behaviour of its own.
/// </summary>
public class Power : MonoBehaviour
{
    public Octopus player; 

    // Start is called before the first frame update
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {
     
    }
}
