using UnityEngine;

/// <summary>
/// Holds scene references only; has no behaviour of its own.
/// </summary>
public class Destroy : MonoBehaviour
{
    public GameObject tortise;
    public GameObject fish; 
    public Over over; 

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }
}
