using UnityEngine;

/// <summary>
/// The toggle sets the global audio pause, then swaps the visible button through OffSound.
/// </summary>
public class Sound : MonoBehaviour
{
    public OffSound s;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SoundOff()
    {
        AudioListener.pause = true;
        s.EnableSound();
    }
    public void SoundOn()
    {
        AudioListener.pause = false;
        s.DisableSound();
    }
}
