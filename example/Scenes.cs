// The game's three scenes, built in code as Unity's scene files would hold them,
// and the Input Manager's settings for the game's axes.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds each scene from scratch when SceneManager.LoadScene calls its builder, and holds the key
/// table that the hold command reads.
/// </summary>
public static class Scenes
{
    // Input Manager: the axis each key drives and the value it gives
    public static readonly Dictionary<string, (string axis, float value)> Keys = new Dictionary<string, (string axis, float value)>
    {
        // Commands.Run's hold command sets the named axis to this value for N frames and then back
        // to 0. So w and up read 1 and s and down read −1 while held, and a key name missing here
        // makes hold return its usage text.
        ["w"] = ("PaddleLeft", 1), ["s"] = ("PaddleLeft", -1), ["up"] = ("PaddleRight", 1), ["down"] = ("PaddleRight", -1),
    };

    // the opening screen's text
    static readonly string[] Rules =
    {
        "Keep the ball in play with your paddle: it breaks the bricks it hits",
        "A side wins when 7 bricks of the other colour are broken",
        "Black bricks turn grey when hit",
        "Two players: w and s move the left paddle, up and down the right one",
        "One player: up and down move the right paddle against the AI",
    };

    public static void Register()
    {
        // LoadScene looks these names up in UnityPlayer's builder table and throws
        // KeyNotFoundException for a name not registered here, so the strings must match the scene
        // names loaded elsewhere exactly.
        UnityPlayer.AddScene("opening_scene", Opening);
        UnityPlayer.AddScene("TwoPlayerGame", Game<GameManager>);
        UnityPlayer.AddScene("OnePlayerGame", Game<OnePGameManager>);
    }

    static void Opening()
    {
        // Camera.main finds this object by its MainCamera tag.
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent<startMenu>();
        starting menu = canvas.AddComponent<starting>();
        menu.gameInfo = Panel("GameInfo", canvas);
        // Each rule becomes an empty child object named by its text, so the rules show as lines
        // under GameInfo in Commands.Active.
        foreach (string rule in Rules) Panel(rule, menu.gameInfo);
        menu.esc = Panel("Esc", canvas);
        Panel("Esc pauses and resumes the game", menu.esc);
    }

    // both game scenes; they differ only in the manager script
    static void Game<T>() where T : MonoBehaviour, new()
    {
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        Camera cm = camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>(); // the music
        GameObject sounds = new GameObject("SoundManager");
        sounds.AddComponent<soundManger>();
        sounds.AddComponent<AudioSource>();
        // dynamic binds the assignments below by member name at run time, so both manager types
        // need members of these names and compatible types, or a RuntimeBinderException is thrown
        // as the scene is built.
        dynamic manager = new GameObject(typeof(T).Name).AddComponent<T>();
        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent<startMenu>();
        manager.PauseScene = Panel("PauseScene", canvas);
        // Hidden from the start, so it is absent from Commands.Active until something sets it
        // active; the win panels are left active here.
        manager.PauseScene.SetActive(false);
        manager.blueWinScene = Panel("BlueWinScene", canvas);
        manager.redWinScene = Panel("RedWinScene", canvas);
        // Walls carry only a transform and the Edge tag; the hit command hands them to the ball by
        // name.
        Wall("TopWall", 0, 5.2f);
        Wall("BottomWall", 0, -5.2f);
        Wall("LeftWall", -9, 0);
        Wall("RightWall", 9, 0);
        // The left column is blue with suffix 1 at x −8 and the right is red with suffix 2 at x 8,
        // so names such as blue1 and black2 stay unique across both columns.
        manager.leftBricks = new[] { Bricks("LeftBricks", -8, "blue", "1") };
        manager.rightBricks = new[] { Bricks("RightBricks", 8, "red", "2") };
        manager.cm = cm;
        manager.P = Paddle();
        manager.oBall = Ball();
    }

    static GameObject Panel(string name, GameObject parent)
    {
        GameObject panel = new GameObject(name);
        panel.transform.SetParent(parent.transform);
        return panel;
    }

    static void Wall(string name, float x, float y)
    {
        new GameObject(name) { tag = "Edge" }.transform.position = new Vector2(x, y);
    }

    // a column of 7 bricks of the side's colour, then one black, grey, yellow and white
    static GameObject Bricks(string name, float x, string colour, string side)
    {
        GameObject column = new GameObject(name);
        // Eleven tags: seven of the side's colour, then black, grey, yellow and white.
        string[] tags = Enumerable.Repeat(colour, 7).Concat(new[] { "black", "grey", "yellow", "white" }).ToArray();
        for (int i = 0; i < tags.Length; i++)
        {
            // The seven coloured bricks are numbered 1 to 7 (red1 … red7), while the other four
            // take the side suffix instead, giving black1, grey1, yellow1 and white1 in the left
            // column.
            GameObject brick = new GameObject(i < 7 ? colour + (i + 1) : tags[i] + side) { tag = tags[i] };
            // Spaced 0.9 apart going down: index 0 sits at y 4.5 and index 10 at 4.5 − 10 × 0.9 =
            // −4.5.
            brick.transform.position = new Vector2(x, 4.5f - i * 0.9f);
            brick.AddComponent<SpriteRenderer>();
            brick.AddComponent<Animator>();
            // As children, the bricks are reached only through the column in Commands.Active's
            // tree walk, and an inactive column hides them all.
            brick.transform.SetParent(column.transform);
        }
        return column;
    }

    static paddle Paddle()
    {
        GameObject prefab = new GameObject("Paddle");
        prefab.AddComponent<SpriteRenderer>();
        paddle script = prefab.AddComponent<paddle>();
        script.pad1 = new Material { name = "pad1" };
        script.pad2 = new Material { name = "pad2" };
        // MakePrefab takes the object and its children out of the scene, so it is neither stepped
        // nor listed; only copies made by Instantiate take part in play.
        UnityPlayer.MakePrefab(prefab);
        return script;
    }

    static otherBallScript Ball()
    {
        GameObject prefab = new GameObject("Ball") { tag = "Ball" };
        prefab.AddComponent<SpriteRenderer>().color = Color.black;
        prefab.AddComponent<Rigidbody2D>();
        otherBallScript script = prefab.AddComponent<otherBallScript>();
        // in the order the script reads them
        script.explosions = new[] { "Blue", "Grey", "Red", "Yellow" }
            .Select(colour => UnityPlayer.MakePrefab(new GameObject(colour + "Explosion")).transform).ToArray();
        UnityPlayer.MakePrefab(prefab);
        return script;
    }
}
