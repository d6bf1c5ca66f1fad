/*
 * Runs the Game scene through Program.Do as a player would, then checks labels, panels, positions,
 * velocities and the clock. xUnit builds a new instance for each test, so every test starts on a
 * freshly built scene after one frame. Static engine state is not reset by that load: Time.time,
 * Time.timeScale, AudioListener.pause, PlayerPrefs, Advertisement.next, Application.isPlaying and
 * the console writer all carry over. Each frame is 0.02 s while timeScale is 1, so wait 50 is one
 * second.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// One class, so the tests run one after another on the engine's one scene.
public class JobTests
{
    public JobTests() => Program.Start();

    /// <summary>
    /// Each call finds the first active instance anew, so after a reload these give the new scene's
    /// objects.
    /// </summary>
    static Octopus Player => Object.FindObjectOfType<Octopus>();
    static ScoreManager Score => Object.FindObjectOfType<ScoreManager>();
    static float Rise => Player.rb.velocity.y;
    static bool Shown(string name) => GameObject.Find(name);

    static void Do(params string[] lines)
    {
        foreach (var line in lines) Program.Do(line);
    }

    /// <summary>
    /// Console output stays on the returned writer after the test, collecting what Debug.Log and
    /// Program.Do write.
    /// </summary>
    static StringWriter Log()
    {
        var log = new StringWriter();
        Console.SetOut(log);
        return log;
    }

    [Fact]
    public void StartMenuFreezesUntilPlay()
    {
        Assert.True(Shown("Menu") && Time.timeScale == 0 && AudioListener.pause);
        Score.scoreCount = 7;
        Do("Menu.MenuOff");
        Assert.True(!Shown("Menu") && Time.timeScale == 1 && !AudioListener.pause);
        Assert.Equal(0, Score.scoreCount);
    }

    [Fact]
    public void ScoreGrowsAndTheHighScoreIsKept()
    {
        PlayerPrefs.SetFloat("HighScore", 0);
        Do("High.GoToGame", "wait 1", "Menu.MenuOff", "wait 50");
        // Fifty frames of 0.02 s make one second, and with pointsPerSecond 10 from Build that is
        // 10 points, checked to one decimal place.
        Assert.Equal(10, PlayerPrefs.GetFloat("HighScore"), 1);
        Assert.All(new[] { Score.scoreText, Score.highScore, Score.startHighScore, Score.overScore }, t => Assert.Equal("10", t.text));
        Do("High.GoToGame", "wait 1");
        Assert.Equal(("0", "10"), (Score.scoreText.text, Score.highScore.text));
    }

    [Fact]
    public void RunsRightAndHeldButtonsSteer()
    {
        Do("Menu.MenuOff", "wait 1");
        var x = Player.transform.position.x;
        Do("wait 50");
        // Fifty frames are one second, so this expects 5.5 units of rightward travel, to two
        // decimal places.
        Assert.Equal(x + 5.5f, Player.transform.position.x, 2);
        Do("Octopus.OnRight", "wait 1");
        Assert.Equal(Player.playerSpeed, Player.rb.velocity.x);
        Do("Octopus.OffRight", "Octopus.OnLeft", "wait 1");
        Assert.Equal(-Player.playerSpeed, Player.rb.velocity.x);
    }

    [Fact]
    public void JumpsFromTheGroundByKeyButtonAndSwipe()
    {
        Do("Menu.MenuOff", "wait 2", "key up");
        Assert.Equal(8, Rise, 0);
        Do("wait 100");
        // Landing puts the body's centre at the ground's y -0.5 plus half of both heights, (1 + 1)
        // / 2, which gives 0.5.
        Assert.Equal(0.5f, Player.transform.position.y);
        Do("Octopus.OnJump", "wait 1");
        Assert.Equal(8, Rise, 0);
        Do("wait 100", "swipe 0 0 0 100");
        Assert.Equal(13, Rise, 0);
    }

    [Fact]
    public void JumpInTheAirDoesNothing()
    {
        Do("Menu.MenuOff", "wait 2", "key up", "wait 10");
        var rise = Rise;
        // Ten frames, 0.2 s, after a jump at 8, gravity has taken about 9.81 * 0.2 of rise,
        // leaving near 6. So the body is still airborne when all three tries come.
        Do("key up", "Octopus.OnJump", "swipe 0 0 0 100");
        Assert.True(Rise < rise);
    }

    [Fact]
    public void FallsFastByArrowSwipeAndHeldDownButton()
    {
        Do("Menu.MenuOff", "wait 2", "key up", "wait 5", "key down");
        Assert.Equal(-10, Rise, 0);
        Do("wait 50", "key up", "wait 5", "swipe 0 100 0 0");
        Assert.Equal(-30, Rise, 0);
        Do("wait 50", "key up", "wait 5", "Octopus.Down", "wait 1");
        Assert.Equal(-30, Rise, 0);
    }

    [Fact]
    public void CoinsComeEveryFiveSecondsAndTheTouchedOneIsTaken()
    {
        var first = GameObject.Find("CC11(Clone)");
        Assert.Equal(15, first.transform.position.x);
        Assert.InRange(first.transform.position.y, 6, 8);
        Do("Menu.MenuOff", "wait 260");
        // Find returns the earliest active match, the first coin, so Last picks the newest clone.
        // 260 frames are 5.2 s, past one five-second gap.
        var second = Engine.scene.Last(g => g.name == "CC11(Clone)");
        Assert.NotSame(first, second);
        // Moving the coin onto the player makes the boxes overlap. The next frame sends
        // OnTriggerEnter2D, since the coin is a trigger and the player has a Rigidbody2D.
        second.transform.position = Player.transform.position;
        Do("wait 1");
        Assert.Equal(("1", "1"), (Player.coinCount.text, Player.coinsText.text));
        Assert.True(Shown("Coin effect(Clone)"));
        Assert.DoesNotContain(second, Engine.scene);
        Assert.Contains(first, Engine.scene);
        Do("wait 45");
        Assert.DoesNotContain(first, Engine.scene);
    }

    [Fact]
    public void TortoiseTurnsAndKills()
    {
        var log = Log();
        var tortise = GameObject.Find("Tortise(Clone)");
        Do("Menu.MenuOff", "wait 1");
        Assert.Equal(180, tortise.transform.eulerAngles.z);
        Assert.Equal(-3, tortise.GetComponent<Rigidbody2D>().velocity.x);
        Do("wait 1000");
        Assert.True(Shown("Over") && Time.timeScale == 0 && AudioListener.pause);
        Assert.Contains("Dead", log.ToString());
    }

    [Fact]
    public void FinishedAdContinuesUntilTheFish()
    {
        Do("Menu.MenuOff", "wait 1000", "ad finished", "Octopus.Resume");
        Assert.True(!Shown("Over") && Time.timeScale == 1 && !AudioListener.pause);
        Do("wait 1", "key up");
        Assert.Equal(8, Rise, 0);
        Do("wait 1000");
        Assert.True(Shown("Over"));
    }

    [Fact]
    public void SkippedFailedOrMissingAdShowsRestart()
    {
        Do("Menu.MenuOff", "wait 1000");
        // wait 0 runs no frame and sets no result. The previous Show cleared Advertisement.next,
        // so the third round meets no ready ad.
        foreach (var ad in new[] { "ad skipped", "ad failed", "wait 0" })
        {
            Do(ad, "Octopus.Resume");
            Assert.True(Shown("Restart") && !Shown("Over") && Time.timeScale == 0);
            GameObject.Find("Restart").SetActive(false);
        }
    }

    [Fact]
    public void RestartLoadsTheSceneAfresh()
    {
        var player = Player;
        Do("Menu.MenuOff");
        GameObject.Find("CC11(Clone)").transform.position = player.transform.position;
        Do("wait 1", "Octopus.DisplayMenu", "wait 1");
        Assert.NotSame(player, Player);
        Assert.True(Shown("Menu") && Time.timeScale == 0);
        Assert.Equal("0", Player.coinCount.text);
        Assert.Equal(PlayerPrefs.GetFloat("HighScore"), Score.highScoreCount);
    }

    [Fact]
    public void SoundButtonsPauseAndSwap()
    {
        Do("Menu.MenuOff", "Sound.SoundOff");
        Assert.True(AudioListener.pause && Shown("SoundOnButton") && !Shown("SoundOffButton"));
        Do("Sound.SoundOn");
        Assert.True(!AudioListener.pause && !Shown("SoundOnButton") && Shown("SoundOffButton"));
    }

    [Fact]
    public void ExitAsksThenQuits()
    {
        Do("Menu.AppExit");
        Assert.True(Shown("Exit"));
        Do("Menu.Ezt");
        // With isPlaying false, Main's read loop ends, and nothing shown sets it back.
        Assert.False(Application.isPlaying);
    }

    [Fact]
    public void WaterIsLaidAheadAndSplashes()
    {
        var log = Log();
        Do("Menu.MenuOff", "wait 150");
        var tile = GameObject.Find("Water(Clone)");
        Assert.Equal(20, tile.transform.position.x);
        // The tile is laid at spawnx 20, after which spawnx stands at 30, one waterLenth of 10
        // further.
        Assert.Equal(30, Object.FindObjectOfType<Waterspawing>().spawnx);
        var splashes = Engine.scene.Where(g => g.name == "Waterp 1(Clone)").ToList();
        Assert.Equal(new[] { 0.5f, 1f }, splashes.Select(s => s.transform.position.y));
        Assert.Contains("(10, 1)", log.ToString());
        Do("wait 250");
        Assert.DoesNotContain(splashes[0], Engine.scene);
        Do("wait 200");
        Assert.DoesNotContain(tile, Engine.scene);
    }

    [Fact]
    public void StarTurnsFiveDegreesAFrame()
    {
        var star = GameObject.Find("CC11(Clone)").transform;
        var z = star.eulerAngles.z;
        Do("wait 10");
        // Ten frames at five degrees each add 50, and the stub adds Euler angles with no wrap.
        Assert.Equal(z + 50, star.eulerAngles.z);
    }
}
