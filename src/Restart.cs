using UnityEngine;

/// <summary>
/// The restart panel, shown when play cannot go on.
/// </summary>
public class Restart : MonoBehaviour
{
    public void Menu()
    {
        gameObject.SetActive(true);
    }
}
