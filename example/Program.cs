// Plays the engine's part on the console: builds the "Game" scene, turns typed lines into the input and
// button presses a player would give, and prints what the screen would show.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main()
    {
        Start();
        Print();
        string line;
        while (Application.isPlaying && (line = Console.ReadLine()) != null)
        {
            Do(line);
            Print();
        }
    }

    public static void Start()
    {
        // The indexer replaces any earlier builder, so Start can run again, as each test does,
        // without a duplicate-key error.
        SceneManager.builders["Game"] = Build;
        // LoadScene only records the name. The frame that follows clears the scene and pending
        // coroutines, calls Build, and sends Start to the new behaviours.
        SceneManager.LoadScene("Game");
        Engine.Frame();
    }

    // What the scene file would hold; prefabs are kept inactive, so only their clones play.
    public static void Build()
    {
        // Solid ground 1000 wide centred at x 490 spans -10 to 990, with its top at y 0. Layer 8
        // is the bit that the player's groundLayer mask, 1 << 8, selects.
        Obj("Ground", 490, -0.5f, 1000, 1, false).layer = 8;
        // At y 0.5 the player's 1-by-1 box rests on that top, and its Rigidbody2D is what the
        // engine's physics moves and lands.
        var player = Obj("Player", 0, 0.5f, 1, 1, false);
        player.AddComponent<Rigidbody2D>();
        var feet = Obj("GroundCheck", 0, 0);
        var spawner = Obj("CoinSpawner", 15, 0);
        // SetParent keeps world positions, so GroundCheck sits 0.5 below the player's centre,
        // Bubble 0.5 above it and CoinSpawner 15 ahead of it. All three follow the player from
        // then on.
        foreach (var child in new[] { feet, Obj("Bubble", 0, 1), spawner }) child.transform.SetParent(player.transform);
        var coin = spawner.AddComponent<Coin>();
        coin.coin = Prefab("CC11");
        coin.coin.AddComponent<StarRotate>();
        var splash = Prefab("Waterp 1");
        var octopus = player.AddComponent<Octopus>();
        octopus.water = "Water(Clone)";
        octopus.effect = splash;
        octopus.ps = Prefab("Coin effect");
        octopus.groundCheckPoint = feet.transform;
        octopus.groundCheckRadius = 0.1f;
        octopus.groundLayer = 1 << 8;
        // Hidden panels get no Start or Update, and neither GameObject.Find nor FindObjectOfType
        // sees them until they are activated.
        octopus.over = Add<Over>("Over", false);
        octopus.restart = Add<Restart>("Restart", false);
        octopus.coinCount = Label();
        octopus.coinsText = Label();
        var score = Add<ScoreManager>("ScoreManager");
        score.scoreText = Label();
        score.highScore = Label();
        score.startHighScore = Label();
        score.overScore = Label();
        score.pointsPerSecond = 10;
        score.scoreIncreasing = true;
        Add<Menu>("Menu").e = Add<Exit>("Exit", false);
        var sound = Add<OffSound>("OffSound");
        sound.soundOn = Obj("SoundOnButton", 0, 0);
        sound.soundOn.SetActive(false);
        sound.soundOff = Obj("SoundOffButton", 0, 0);
        Add<Sound>("Sound").s = sound;
        var water = Add<Waterspawing>("Waterspawing");
        water.spawnx = 20;
        water.waterLenth = 10;
        water.player = player;
        water.water = Prefab("Water", 10);
        water.water.AddComponent<WaterExp>().effect = splash;
        var tortise = Prefab("Tortise");
        tortise.AddComponent<Tortise>();
        tortise.AddComponent<Rigidbody2D>().gravityScale = 0;
        var fish = Prefab("Fish");
        // Clones are always active in this engine, so these two play at x 150 and 170 on the
        // ground line while their prefabs stay inactive.
        Object.Instantiate(tortise, new Vector3(150, 0.5f), Quaternion.identity);
        Object.Instantiate(fish, new Vector3(170, 0.5f), Quaternion.identity);
        Add<High>("High");
        var destroy = Add<Destroy>("Destroy");
        destroy.tortise = tortise;
        destroy.fish = fish;
        destroy.over = octopus.over;
        Add<Power>("Power").player = octopus;
    }

    public static void Do(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Words that are not numbers become null, and a null fails the guards below. So "wait x"
        // falls through to the button lookup and is reported as not understood.
        var numbers = words.Skip(1).Select(w => float.TryParse(w, out var n) ? n : (float?)null).ToArray();
        switch (words.FirstOrDefault())
        {
            case "wait" when numbers.Length == 1 && numbers[0] >= 0:
                // Counts round up, since i < 1.5 lets two frames run; wait 0 runs none.
                for (var i = 0; i < numbers[0]; i++) Engine.Frame();
                return;
            // up or down becomes UpArrow or DownArrow, matched regardless of case. Frame clears
            // Input.key, so the key is down for one frame only.
            case "key" when words.Length == 2 && Enum.TryParse(words[1] + "Arrow", true, out KeyCode key):
                Input.key = key;
                Engine.Frame();
                return;
            case "swipe" when numbers.Length == 4 && numbers.All(n => n != null):
                Input.press = true;
                Input.mousePosition = new Vector3(numbers[0].Value, numbers[1].Value);
                Engine.Frame();
                Input.release = true;
                Input.mousePosition = new Vector3(numbers[2].Value, numbers[3].Value);
                Engine.Frame();
                return;
            case "ad" when words.Length == 2 && Enum.TryParse(words[1], true, out ShowResult result):
                Advertisement.next = result;
                return;
        }
        var button = line.Trim().Split('.');
        // A Type.Method line names a class in the assembly holding Octopus and a public method
        // with no parameters; no frame runs after the call.
        var type = button.Length == 2 ? typeof(Octopus).Assembly.GetType(button[0]) : null;
        // Only components on active objects are found, so a method on a hidden panel counts as not
        // on the screen.
        var component = type == null ? null : Object.FindObjectOfType(type);
        var method = component?.GetType().GetMethod(button[1], Type.EmptyTypes);
        if (method == null) Console.WriteLine("not understood, or not on the screen: " + line);
        else method.Invoke(component, null);
    }

    public static void Print()
    {
        var score = Object.FindObjectOfType<ScoreManager>();
        var player = Object.FindObjectOfType<Octopus>();
        var shown = new[] { "Menu", "Over", "Restart", "Exit", "SoundOnButton", "SoundOffButton" }.Where(n => GameObject.Find(n));
        Console.WriteLine($"time {Time.time:0.00}  timeScale {Time.timeScale}  audio {(AudioListener.pause ? "paused" : "on")}  " +
            $"score {score.scoreText.text}  high {score.highScore.text}  menu high {score.startHighScore.text}  over {score.overScore.text}  " +
            $"coins {player.coinCount.text}/{player.coinsText.text}  shown: {string.Join(", ", shown)}");
        // Inactive prefabs are left out. The angle uses C#'s %, so 370 prints as 10 and a negative
        // angle stays negative.
        Console.WriteLine(string.Join("  ", Engine.scene.Where(g => g.activeSelf && g.GetComponent<Collider2D>()).Select(g =>
            $"{g.name} ({g.transform.position.x:0.00}, {g.transform.position.y:0.00}) {g.transform.eulerAngles.z % 360}°")));
    }

    /// <summary>
    /// With the default width 0 no collider is added. Any positive width gives a width-by-height
    /// box, which is a trigger unless trigger is false.
    /// </summary>
    static GameObject Obj(string name, float x, float y, float width = 0, float height = 1, bool trigger = true)
    {
        var g = new GameObject(name);
        g.transform.position = new Vector3(x, y);
        if (width > 0)
        {
            var c = g.AddComponent<Collider2D>();
            c.size = new Vector2(width, height);
            c.isTrigger = trigger;
        }
        return g;
    }

    static GameObject Prefab(string name, float width = 1)
    {
        var g = Obj(name, 0, 0, width);
        g.SetActive(false);
        return g;
    }

    static T Add<T>(string name, bool shown = true) where T : Component, new()
    {
        var g = new GameObject(name);
        g.SetActive(shown);
        return g.AddComponent<T>();
    }

    static Text Label() => Add<Text>("Text");
}
