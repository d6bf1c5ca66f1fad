/*
 * Drives the player character. Each FixedUpdate rewrites the physics velocity from a constant
 * forward push plus flags set by on-screen button callbacks, while Update handles the arrow-key
 * jump and swipes. Trigger contacts spawn splash effects, count coins, or kill the player on fish
 * and tortoise clones. Death freezes time and audio and sets isDead, which stops Update. A
 * rewarded ad started by Resume undoes this if it finishes; a failed, skipped or unavailable ad
 * goes to the restart menu instead.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class Octopus : MonoBehaviour
{
    public GameObject effect;
    public float playerSpeed = 4f;
    public Rigidbody2D rb;
    public string water;

    bool onground;
    public Transform groundCheckPoint;
    public float groundCheckRadius;
    public LayerMask groundLayer;
    bool isTouchGround;
    bool right;
    bool left;
    bool speed;
    bool down;
    public Over over;
    public float hor;
    public string game;
    bool isDead;
    public GameObject ps;
    /// <summary>
    /// Coins collected this run; its value is shown in coinCount at Start and in both coin texts on
    /// each pickup.
    /// </summary>
    public int coinS;
    public Text coinCount;
    ScoreManager scoreManager; 
    public Text coinsText;
    public int highCoinCount;
    public Restart restart;
    Vector2 firstPressPos;
    Vector2 secondPressPos;
    Vector2 currentSwipe;
    private bool onSwipe;
    private bool onSwipeDown;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        coinCount.text = coinS.ToString();
        scoreManager = FindObjectOfType<ScoreManager>();
    }

    void Update()
    {
      if(isDead == true)
      {
          return; 
      }   
      Swipe();
      if (Input.GetKeyDown(KeyCode.UpArrow) && isTouchGround == true)
      {             
          // Jump keeps the horizontal speed and sets the vertical speed to 8, but only if the last
          // physics step found ground.
          rb.velocity = new Vector2(rb.velocity.x, 8f);
      }
      else if (isTouchGround == false)
      {
          isTouchGround = false; 
      }
    }
    void FixedUpdate()
    {
        // The forward speed of 5.5 is reapplied every step, and the flag branches below may
        // replace it. Order decides conflicts: left overrides right, and speed (20) overrides
        // both.
        rb.velocity = new Vector2(5.5f, rb.velocity.y);
        
        // The ground check is refreshed only here, so Update, OnJump and Swipe read the result of
        // the latest physics step.
        isTouchGround = Physics2D.OverlapCircle(groundCheckPoint.position, groundCheckRadius, groundLayer); 
        if (Input.GetKey(KeyCode.DownArrow))
        {
            rb.velocity = new Vector2(rb.velocity.x, -10f);
        }

        if (right == true)
        {
            rb.velocity = new Vector2(playerSpeed, rb.velocity.y);
        }
        else if(right == false)
        {
            right = false; 
        }

        if (left == true)
        {
            rb.velocity = new Vector2(-playerSpeed, rb.velocity.y);
        }
        else if(left == false)
        {
            left = false; 
        }

        if (speed == true)
        {
            rb.velocity = new Vector2(20, rb.velocity.y);
        }
        else if (speed == false)
        {
            speed = false; 
        }

        if (down == true)
        {
            // This comes after the DownArrow check, so a held down button's -30 replaces the key's
            // -10.
            rb.velocity = new Vector2(rb.velocity.x, -30f);
         }
        else if(down == false)
        {
            down = false; 
        }
    }
  
    /// <summary>
    /// Fish, tortoise and coin are matched by the names Unity gives instantiated clones, and water
    /// by the inspector-set name.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name == water)
        {
            Instantiate(effect, transform.position, Quaternion.identity); 
        }

        if (collision.gameObject.name == "Fish(Clone)")
        {
            // Shows the game-over menu before Death freezes time.
            over.Menu();
            
            Death();

        }

        if (collision.gameObject.name == "Tortise(Clone)")
        {
            over.Menu();

            Death();
        }
        if (collision.gameObject.name == "CC11(Clone)")
        {
            coinS += 1;
            coinCount.text = coinS.ToString();
            coinsText.text = coinS.ToString();
            Instantiate(ps, transform.position, Quaternion.identity); 
            // The coin is removed so it cannot be counted a second time.
            Destroy(collision.gameObject); 
        }

        
    }

    public void  OnRight()
    {
        right = true; 
    }
    public void OffRight()
    {
        right = false;
    }

    public void OnLeft()
    {
        left = true;
    }

    public void OffLeft()
    {
        left = false;
    }

    public void OnJump()
    {
        if (isTouchGround == true)
        {
            rb.velocity = new Vector2(rb.velocity.x, 8f);
        }
    }

    /// <summary>
    /// Clearing the flag here blocks a second OnJump until FixedUpdate finds ground again.
    /// </summary>
    public void OffJump()
    {
        isTouchGround = false; 
    }

    public void Down()
    {
        down = true; 
    }
    public void Notdown()
    {
        down = false;
    }

    /// <summary>
    /// With timeScale at zero, FixedUpdate and scaled time stop, and isDead makes Update return
    /// early.
    /// </summary>
    void Death()
    {
        Debug.Log("Dead"); 
        isDead = true;
        Time.timeScale = 0f;
        AudioListener.pause = true;
    }
    public void DisplayMenu()
    {
        SceneManager.LoadScene("Game");  
        coinS = 0; 
        scoreManager.scoreIncreasing = false; 
        Time.timeScale = 1;
        
    }

    /// <summary>
    /// Hides the game-over menu. HandleResult receives the outcome only when an ad is actually
    /// shown.
    /// </summary>
    public void Resume()
    {
        over.OffMenu();
        if (Advertisement.IsReady("rewardedVideo"))
        {
            ShowOptions so = new ShowOptions();
            so.resultCallback = HandleResult; 
            Advertisement.Show("rewardedVideo", so);
        }
        else if(!Advertisement.IsReady("rewardedVideo"))
        {
            restart.Menu(); 
        }
        
       
    }
    /// <summary>
    /// Only a finished ad revives the player; failed or skipped ads go to restart.menu like the
    /// not-ready case.
    /// </summary>
    void HandleResult(ShowResult res)
    {
        switch (res)
        {
            case ShowResult.Finished:
                // Undoes the dead flag, timeScale and audio pause set by Death.
                isDead = false;
                Time.timeScale = 1;
                AudioListener.pause = false;
                break;
            case ShowResult.Failed:
                restart.Menu();
                break;
            case ShowResult.Skipped:
                restart.Menu();
                break;
        }
    }

    /// <summary>
    /// Mouse down stores the start point. onSwipe is true only in the release frame, when the drag
    /// is normalized into a direction.
    /// </summary>
    public void Swipe()
    {
        if (Input.GetMouseButtonDown(0))
        {
            firstPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        }
        if (Input.GetMouseButtonUp(0))
        {
            secondPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
            currentSwipe.Normalize();
            onSwipe = true;
            onSwipeDown = true;
        }
        else
        {
            onSwipe = false;
            onSwipeDown = false;
        }

        if (onSwipe)
        {
            // After normalizing, |x| < 0.5 keeps directions within 30 degrees of vertical. A drag
            // of (30, 100) gives about (0.29, 0.96) and jumps, while (100, 100) gives (0.71, 0.71)
            // and does nothing.
            if (currentSwipe.y > 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f)
            {
                if (isTouchGround == true)
                {
                    // The swipe jump of 13 is stronger than the key or button jump of 8.
                    rb.velocity = new Vector2(rb.velocity.x, 13f);
                }
                else if (isTouchGround == false)
                {
                    isTouchGround = false;
                }
            }
           
            if (onSwipeDown && currentSwipe.y < 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f)
            {
                // A down swipe pushes the player down even in mid-air, with no ground check.
                rb.velocity = new Vector2(rb.velocity.x, -30f);
            }
        }
    }

}
