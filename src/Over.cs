using UnityEngine;

/// <summary>
/// The game-over panel.
/// </summary>
public class Over : MonoBehaviour
{
    public void Menu()
    {
        gameObject.SetActive(true);
    }

    public void OffMenu()
    {
        gameObject.SetActive(false);
    }
}
