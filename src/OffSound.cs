using UnityEngine;

/// <summary>
/// Shows one of the two sound buttons: the sound-on button while audio is off, else the sound-off one.
/// </summary>
public class OffSound : MonoBehaviour
{
    public GameObject soundOn;
    public GameObject soundOff;

    public void EnableSound()
    {
        soundOn.SetActive(true);
        soundOff.SetActive(false);
    }

    public void DisableSound()
    {
        soundOn.SetActive(false);
        soundOff.SetActive(true);
    }
}
