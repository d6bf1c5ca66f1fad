/*
 * Pauses time and audio when the scene starts; MenuOff hides the menu, resumes both and zeroes the
 * shared score, while exit goes through Exit or straight to Application.Quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    public Exit e;
    ScoreManager scoreManager;
    void Start()
    {
        Time.timeScale = 0f;
        AudioListener.pause = true;
        scoreManager = FindObjectOfType<ScoreManager>();        
    }

    void Update()
    {
       
    }

    public void MenuOff()
    {
        gameObject.SetActive(false);
        Time.timeScale = 1f;
        AudioListener.pause = false;
        scoreManager.scoreCount = 0; 
    }

    public void AppExit()
    {
        e.OnExitDisplay();
    }
    public void Ezt()
    {
        Application.Quit();
    }
}
