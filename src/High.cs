using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Start button handler that loads the scene named "Game"; the name must match the build settings.
/// </summary>
public class High : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void GoToGame()
    {
        SceneManager.LoadScene("Game"); 
    }
}
