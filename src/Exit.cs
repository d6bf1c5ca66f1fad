using UnityEngine;

/// <summary>
/// The exit confirmation panel.
/// </summary>
public class Exit : MonoBehaviour
{
    public void OnExitDisplay()
    {
        gameObject.SetActive(true);
    }
}
