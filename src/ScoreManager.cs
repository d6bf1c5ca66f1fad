/*
 * Adds pointsPerSecond to the score while scoreIncreasing is set, saves any new best under the
 * PlayerPrefs key "HighScore", and writes rounded values to four Text fields every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
    public Text scoreText;
    public Text highScore; 
    public float scoreCount;
    public float highScoreCount;
    public float pointsPerSecond;
    public bool scoreIncreasing;
    public Text startHighScore;
    public Text overScore; 
   
    void Start()
    {
        highScoreCount = PlayerPrefs.GetFloat("HighScore"); 
    }

    void Update()
    {
        if(scoreIncreasing == true)
        {
           // At 10 points per second and 60 fps, each frame adds about 0.167. Scaled deltaTime
           // stops scoring while timeScale is zero.
           scoreCount += pointsPerSecond * Time.deltaTime;
        }
        if(scoreCount > highScoreCount)
        {
            highScoreCount = scoreCount;
            PlayerPrefs.SetFloat("HighScore", highScoreCount);
        }

        scoreText.text = "" + Mathf.Round(scoreCount);
        highScore.text = "" + Mathf.Round(highScoreCount);
        startHighScore.text = "" + Mathf.Round(highScoreCount);
        overScore.text = "" + Mathf.Round(scoreCount);
    }
}
