using UnityEngine;

public class StarRotate : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Frame-based, not time-based: 5 degrees per frame, so 300 degrees per second at 60 fps.
        transform.Rotate(0,0,5f);
    }
}
