// One test a job of the game, each from opening_scene through the example's scenes and commands.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from the opening scene and drives the game only through Commands, reading
/// results from the active objects, the game's statics and the recorded sounds.
/// </summary>
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, but the engine stub and the game keep their state
    /// in statics, so each value a test may change is put back here. That shared state is also why
    /// parallel runs are disabled for the assembly.
    /// </summary>
    public GameTests()
    {
        // the engine's state as a new player starts
        Screen.SetResolution(1280, 720, false);
        Time.timeScale = 1;
        GameManager.GameIsPaused = OnePGameManager.GameIsPaused = false;
        GameManager.bottomLeft = GameManager.topRight = Vector2.zero;
        Scenes.Register();
        // One frame lets the opening scene's scripts get OnEnable and Start before any command
        // runs.
        SceneManager.LoadScene("opening_scene");
        UnityPlayer.RunFrames(1);
    }

    static void Do(params string[] commands)
    {
        // Each command must return null, so a mistyped button, key or object name fails at the
        // command rather than at a later assertion.
        foreach (string command in commands) Assert.Null(Commands.Run(command));
    }

    static GameObject Find(string name) { return Commands.Find(name); }
    static float Y(string name) { return Find(name).transform.position.y; }
    static GameObject Ball() { return GameObject.FindGameObjectWithTag("Ball"); }
    static Color Colour(GameObject g) { return g.GetComponent<SpriteRenderer>().color; }

    [Fact]
    public void OpeningScreenShowsTheRules()
    {
        // Find searches only active objects, so these pass only while Scenes.Opening's panels stay
        // active.
        Assert.NotNull(Find("GameInfo"));
        Assert.NotNull(Find("Esc"));
    }

    [Fact]
    public void MenuButtonsSwitchScenesAndQuit()
    {
        foreach (string button in new[] { "OnePlayerGame", "Return2startMenu", "TwoPlayerGame" })
        {
            // Setting the time scale to 0 first checks that each button restores it to 1 as well
            // as switching scenes.
            Time.timeScale = 0;
            Do("click " + button);
            Assert.Equal(button == "Return2startMenu" ? "opening_scene" : button, SceneManager.GetActiveScene().name);
            Assert.Equal(1, Time.timeScale);
        }
        bool quit = false;
        // Kept in a variable so the same delegate can be unsubscribed, leaving later tests'
        // quitting event untouched.
        Action quitting = () => quit = true;
        Application.quitting += quitting;
        Do("click QuitGame");
        Application.quitting -= quitting;
        Assert.True(quit);
    }

    [Fact]
    public void TwoPlayerGameSetsUp()
    {
        // Nonzero counts here, and a muted music source before the first frame, check that the
        // game resets both.
        GameManager.redcount = GameManager.bluecount = 3;
        Do("click TwoPlayerGame");
        Camera.main.GetComponent<AudioSource>().mute = true;
        Do("frames 1");
        // The game's first frame changes the 1280x720 that the constructor set.
        Assert.Equal((1920, 1080), (Screen.width, Screen.height));
        Assert.False(Camera.main.GetComponent<AudioSource>().mute);
        var colours = new Dictionary<string, Color>
        {
            ["red"] = new Color(254 / 255f, 0, 0), ["blue"] = new Color(0, 25 / 255f, 254 / 255f), ["black"] = Color.black,
            ["white"] = new Color(254 / 255f, 254 / 255f, 254 / 255f), ["yellow"] = new Color(254 / 255f, 243 / 255f, 0),
            ["grey"] = new Color(174 / 255f, 174 / 255f, 174 / 255f),
        };
        List<GameObject> bricks = Commands.Active().Where(g => colours.ContainsKey(g.tag)).ToList();
        // This is two columns of 11 from Scenes.Bricks; the grey brick is matched by its grey tag
        // from the start.
        Assert.Equal(22, bricks.Count);
        foreach (GameObject brick in bricks) Assert.Equal(colours[brick.tag], Colour(brick));
        Assert.NotNull(Ball());
        // The third argument is a precision of 3 decimal places for the float comparison.
        Assert.Equal(4.2f, Find("PaddleRight").transform.position.x, 3);
        Assert.Equal(-4.2f, Find("PaddleLeft").transform.position.x, 3);
        Assert.Equal("pad1", Find("PaddleRight").GetComponent<Renderer>().material.name);
        Assert.Equal("pad2", Find("PaddleLeft").GetComponent<Renderer>().material.name);
        Assert.Null(Find("BlueWinScene"));
        Assert.Null(Find("RedWinScene"));
        Assert.Equal((0, 0), (GameManager.redcount, GameManager.bluecount));
    }

    [Fact]
    public void PaddlesMoveWithTheirKeysWithinTheScreenUnlessPaused()
    {
        Do("click TwoPlayerGame", "frames 1", "hold up 15", "hold s 15");
        // 15 frames of 1/60 s at speed 8 move a paddle 15 × 8 / 60 = 2 units from 0.
        Assert.Equal(2, Y("PaddleRight"), 3);
        Assert.Equal(-2, Y("PaddleLeft"), 3);
        // a step of 8/60 past the limit of the screen's edge less half a paddle and 0.5
        Do("hold up 300", "hold s 300");
        Assert.InRange(Y("PaddleRight"), 3, 3 + 8 / 60f);
        Assert.InRange(Y("PaddleLeft"), -3 - 8 / 60f, -3);
        float y = Y("PaddleRight");
        // Escape pauses the game, and with time scale 0 RunFrames gives a deltaTime of 0, so
        // holding down for 30 frames must leave the paddle where it was.
        Do("press Escape", "hold down 30");
        Assert.Equal(y, Y("PaddleRight"));
    }

    [Fact]
    public void BallIsLaunchedTheWayItsRandomNumberPicks()
    {
        var directions = new Dictionary<int, Vector2>
        {
            [2] = new Vector2(-1, 1), [3] = new Vector2(-1, 0), [4] = new Vector2(-1, -1),
            [5] = new Vector2(1, -1), [6] = new Vector2(1, 0), [7] = new Vector2(1, 1),
        };
        // Random.Range(2, 8) gives 2 to 7, one value per launch direction. Seeds are tried until
        // each value has been seen, and Assert.Empty fails if 100 seeds are not enough.
        for (int seed = 0; seed < 100 && directions.Count > 0; seed++)
        {
            UnityEngine.Random.InitState(seed);
            if (!directions.Remove(UnityEngine.Random.Range(2, 8), out Vector2 direction)) continue;
            // Reseeding makes the game draw the same number just checked, provided its launch draw
            // is the first Range(2, 8) call after the scene loads.
            UnityEngine.Random.InitState(seed);
            Do("click TwoPlayerGame", "frames 2");
            Vector2 velocity = Ball().GetComponent<Rigidbody2D>().velocity;
            // Each axis gets 15, so a diagonal launch such as (15, 15) has a higher speed overall
            // than a straight one.
            Assert.Equal(15 * direction.x, velocity.x, 3);
            Assert.Equal(15 * direction.y, velocity.y, 3);
        }
        Assert.Empty(directions);
    }

    [Fact]
    public void HittingARedBrickBreaksItAndCountsRed()
    {
        Do("click TwoPlayerGame", "frames 1");
        // This drains the sounds made while the scene started, so the next TakeSounds holds only
        // the hit's sounds.
        UnityPlayer.TakeSounds();
        Do("hit red1");
        Assert.Equal(new[] { "forbricks", "break" }, UnityPlayer.TakeSounds());
        Assert.Equal(Find("red1").transform.position, Find("RedExplosion(Clone)").transform.position);
        Assert.True(Find("red1").GetComponent<Animator>().GetBool("Disappear"));
        Assert.Equal((1, 0), (GameManager.redcount, GameManager.bluecount));
        // The explosion is still there after 140 frames (about 2.33 s) and gone by 160 (about 2.67
        // s), which pins its destroy delay between the two at time scale 1.
        Do("frames 140");
        Assert.NotNull(Find("RedExplosion(Clone)"));
        Do("frames 20");
        Assert.Null(Find("RedExplosion(Clone)"));
    }

    [Fact]
    public void OtherBricksAndWallsFollowTheirColour()
    {
        Do("click TwoPlayerGame", "frames 1");
        UnityPlayer.TakeSounds();
        Do("hit blue1");
        Assert.Equal((0, 1), (GameManager.redcount, GameManager.bluecount));
        Assert.NotNull(Find("BlueExplosion(Clone)"));
        Do("hit yellow1");
        Assert.NotNull(Find("YellowExplosion(Clone)"));
        UnityPlayer.TakeSounds();
        Do("hit black1");
        // A first hit on black plays only forbricks, then retags and recolours the brick as grey
        // without an explosion; the second hit on the now grey brick explodes it.
        Assert.Equal(new[] { "forbricks" }, UnityPlayer.TakeSounds());
        Assert.Equal(("grey", new Color(174 / 255f, 174 / 255f, 174 / 255f)), (Find("black1").tag, Colour(Find("black1"))));
        Assert.Null(Find("GreyExplosion(Clone)"));
        Do("hit black1");
        Assert.NotNull(Find("GreyExplosion(Clone)"));
        UnityPlayer.TakeSounds();
        Do("hit TopWall", "hit white1");
        // The wall gives "for walls", while the white brick gives no sound, no Disappear flag and
        // no count.
        Assert.Equal(new[] { "for walls" }, UnityPlayer.TakeSounds());
        Assert.False(Find("white1").GetComponent<Animator>().GetBool("Disappear"));
        Assert.Equal((0, 1), (GameManager.redcount, GameManager.bluecount));
    }

    [Fact]
    public void EscapePausesAndEscapeOrResumeResumes()
    {
        Do("click TwoPlayerGame", "frames 1");
        // The loop runs twice: once resuming with a second Escape and once with the Resume button.
        foreach (string resume in new[] { "press Escape", "click Resume" })
        {
            Do("press Escape");
            // Paused means the PauseScene panel is active, the time scale is 0 and the ball is
            // drawn white.
            Assert.Equal((true, 0f, Color.white), (Find("PauseScene") != null, Time.timeScale, Colour(Ball())));
            Do(resume);
            Assert.Equal((false, 1f, Color.black), (Find("PauseScene") != null, Time.timeScale, Colour(Ball())));
        }
    }

    [Theory]
    [InlineData("TwoPlayerGame", "red", "BlueWinScene", "RedWinScene")]
    [InlineData("TwoPlayerGame", "blue", "RedWinScene", "BlueWinScene")]
    [InlineData("OnePlayerGame", "red", "BlueWinScene", "RedWinScene")]
    [InlineData("OnePlayerGame", "blue", "RedWinScene", "BlueWinScene")]
    public void TheSeventhBrickOfAColourShowsTheOtherSidesWin(string scene, string colour, string win, string lose)
    {
        Do("click " + scene, "frames 1");
        // Six hits leave the count one short of the seven that end the game.
        for (int i = 1; i <= 6; i++) Do("hit " + colour + i);
        Do("frames 1");
        Assert.Null(Find(win));
        // The win shows a frame after the seventh hit, for the side whose bricks were not broken:
        // breaking red shows BlueWinScene.
        Do("hit " + colour + 7, "frames 1");
        Assert.NotNull(Find(win));
        Assert.Null(Find(lose));
        Assert.True(Camera.main.GetComponent<AudioSource>().mute);
        // Neither the ball nor any object with a paddle script is still among the active objects.
        Assert.DoesNotContain(Commands.Active(), g => g.CompareTag("Ball") || g.GetComponent<paddle>() != null);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void OnePlayerGamePlaysAgainstTheAIPaddle()
    {
        Do("click OnePlayerGame", "frames 2");
        // The player has the right paddle in red, and the AI takes the left at −4.2 in blue.
        Assert.Equal(4.2f, Find("PaddleRight").transform.position.x, 3);
        Assert.Equal(new Color(254 / 255f, 0, 0), Colour(Find("PaddleRight")));
        Assert.Equal(-4.2f, Find("AIPaddle").transform.position.x, 3);
        Assert.Equal(new Color(0, 25 / 255f, 254 / 255f), Colour(Find("AIPaddle")));
        // speed 8: MoveAI sets the speed that MovePlayer uses too
        Do("hold up 15");
        Assert.Equal(2, Y("PaddleRight"), 3);
        // a step past the screen's edge less half a paddle
        Do("hold down 300");
        Assert.InRange(Y("PaddleRight"), -3.5f - 8 / 60f, -3.5f);
        // the AI paddle goes no further than the screen's edge less half a paddle, and to the ball's height within 0.5
        Ball().GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        // With no velocity and placed below the screen, the ball draws the AI paddle down to its
        // lower limit within the 120 frames.
        Ball().transform.position = new Vector2(0, -9);
        Do("frames 120");
        Assert.Equal(-3.5f, Y("AIPaddle"), 3);
        // From −3.5, the climb to 1.5 takes 5 × 60 / 8 = 37.5 frames at speed 8, which fits in the
        // 60 that are run.
        Ball().transform.position = new Vector2(0, 2);
        Do("frames 60");
        Assert.InRange(Y("AIPaddle"), 1.5f, 1.5f + 8 / 60f);
    }

    [Theory]
    [InlineData("TwoPlayerGame", 0.5f)]
    [InlineData("OnePlayerGame", 0.3f)]
    public void ShrinkPaddleShrinksBothPaddles(string scene, float width)
    {
        // The click command finds shrinkPaddle on an active script. Both paddles carry the paddle
        // component, the AI paddle included, hence the count of 2.
        Do("click " + scene, "frames 1", "click shrinkPaddle");
        List<GameObject> paddles = Commands.Active().Where(g => g.GetComponent<paddle>() != null).ToList();
        Assert.Equal(2, paddles.Count);
        // Width drops to 0.5 in the two-player game and 0.3 in the one-player game, while height
        // is 1.5 in both.
        foreach (GameObject p in paddles) Assert.Equal((width, 1.5f), (p.transform.localScale.x, p.transform.localScale.y));
    }
}
