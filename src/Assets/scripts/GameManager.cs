using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/**
 * This script manages the main game loop for the two player mode
 * It mainly handles game start, stops the game when a win condition is met, and handles pausing the game
 */

public class GameManager : MonoBehaviour
{
    public paddle P; // A reference to the player prefab
    public otherBallScript oBall; // A reference to the ball prefab
    public static int redcount; // the amount of red bricks hit
    public static int bluecount; // the amount of blue bricks hit
    public static Vector2 bottomLeft; // the bottom left of the screen
    public static Vector2 topRight; // the top right of the screen
    public static bool GameIsPaused; // whether the game is paused
    public GameObject PauseScene; // the UI for a pause
    public GameObject blueWinScene; // the UI screen for a blue player winning
    public GameObject redWinScene; // the UI screen for a red player winning
    private AudioSource backgroundMusic; // the background music
    public Camera cm; // the camera
    private paddle pad1; // blue player paddle
    private paddle pad2; // red player paddle
    private Transform ball; // The main game ball
    public GameObject[] leftBricks; // the bricks on the left of the board
    public GameObject[] rightBricks; // the bricks on the right of the board

    // Start is called before the first frame update
    void Start()
    {
        // Only the width is compared. The final false argument keeps the game windowed.
        if( Screen.width != 1920)   // ensure we have 1920 by 1080 resolution
        {
           Screen.SetResolution(1920, 1080, false);
        }   
        backgroundMusic = cm.GetComponent<AudioSource>(); // get audio source in script to control noise
        backgroundMusic.mute = false;
         // set bricks colors
        setBricksColor(leftBricks);
        setBricksColor(rightBricks);
        
        // instantiate the ball
        Instantiate(oBall);
        // These are screen corners in world units. The paddle's movement limits read these
        // statics.
        bottomLeft = Camera.main.ScreenToWorldPoint(new Vector2(0, 0));
        topRight = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height));
        
        // getting the paddles
        paddle paddleA = Instantiate(P); // the prefab, red paddle
        paddle paddleB = Instantiate(P); // the prefab, blue paddle
        
        //scaling new paddles
        paddleA.transform.localScale = new Vector3(0.3f, 3.0f, 1.5f); 
        paddleB.transform.localScale = new Vector3(0.3f, 3.0f, 1.5f);

        // if the paddle is not a right paddle, then init will set the controlls for that paddle to w and s.
        // otherwise the paddle has the up and down arrow controls.
        paddleA.Init(true);
        // Init reads localScale.x, so it must follow the scaling above. 4.5 - 0.3 places the
        // paddles at x = 4.2 and x = -4.2.
        paddleB.Init(false);  

        //aligning the paddles
        pad1 = paddleA;
        // pad1 is the right-hand paddle (Init(true)) and pad2 the left-hand one.
        pad2 = paddleB;

        // getting the ball gameobject
        ball = GameObject.FindGameObjectWithTag("Ball").transform;

        // disable the win scenes at the start
        redWinScene.SetActive(false);
        blueWinScene.SetActive(false);

        // reinitialize the player counter
        redcount = 0; // count for red player  = 0
        // The counters are static, so they keep their values across scene loads and are zeroed
        // here for each match. The ball script increments them directly.
        bluecount = 0;// count for blue player = 0
    }
    // Update is called once per frame
    void Update()
    {
        // Update keeps running while Time.timeScale is 0, so Escape still works to resume.
        if (Input.GetKeyDown(KeyCode.Escape)){ // we set the pause key to escape
            if(GameIsPaused){ //if the game is already paused, then we unpause the game.
                Resume(); // unpause
            }else {
                pause(); // otherwise pause the game
            }
        }

        // if it is blue player's turn (redcount>6 meaning that blue player destroyed 7 bricks) 
        // then we stop the game and the blue player wins
        if(redcount == 7) 
        {   
            // stop the game, end game and stop the music
            backgroundMusic.mute = true;
            StartCoroutine(wait(1f));
            // Disabling the ball and both paddles stops further collisions and input, so the
            // counters cannot change after the win.
            ball.gameObject.SetActive(false);
            pad1.gameObject.SetActive(false);
            pad2.gameObject.SetActive(false);
            blueWins();
        }
        // if it is red player's turn (bluecount>6 meaning that red player destroyed 7 bricks) 
        // then we stop the game and the red player wins. 
        if (bluecount == 7)
        {
            // stop the game, end game and stop the music
            backgroundMusic.mute = true;
            StartCoroutine(wait(1f));
            ball.gameObject.SetActive(false);
            pad1.gameObject.SetActive(false);
            pad2.gameObject.SetActive(false);
            //then red player wins
            redWins();
        }
    }
    
    IEnumerator wait(float delay) {
        yield return new WaitForSeconds(delay);
        // allow sound to finish playing before switching to win scene
    }
    /**
     * This function is used for when the user resumes the game from a paused state.
     */
    public void Resume(){ 
        // Black is the ball's in-play colour. pause switches it to white and this restores it.
        ball.gameObject.GetComponent<SpriteRenderer>().color = Color.black; // set ball color to black
        PauseScene.SetActive(false); // hide the pause scene
        Time.timeScale = 1f; // normal time flow
        GameIsPaused = false; // set game state to unpaused
    }
    /**
     * This function is used for when the user pauses the game
     */
     void pause(){
        ball.gameObject.GetComponent<SpriteRenderer>().color = Color.white; // while paused the ball is white
        PauseScene.SetActive(true); // shows the pause scene
        // With timeScale at 0, Time.deltaTime is 0. Physics stops stepping and any movement scaled
        // by deltaTime stops too.
        Time.timeScale = 0f; // no time flow
        GameIsPaused = true; // allows us to know whether the game is paused or not while running the game
    }

    /**
     * This function is for when the player uses the ability on the paddle to shrink the ball
     * This function shrinks both paddles.
     */
    public void shrinkPaddle() {
        // changing both paddle shapes
        pad1.transform.localScale = new Vector3(0.5f, 1.5f, 1.5f);
        // paddle keeps the height it read in its own Start, so its movement limits still use the
        // size from before this call.
        pad2.transform.localScale = new Vector3(0.5f, 1.5f, 1.5f);
    }
    /**
     * This function is used to display the win scene as the blue player, bluePlayer, wins.
     */
    public void blueWins()
    {
        blueWinScene.SetActive(true); // set the blue win scene to active
        // startMenu sets timeScale back to 1 before loading any scene.
        Time.timeScale = 0f; // we stop the game by making the time flow equal to 0
    }
    /**
     * This function is used to display the win scene as the red player, redPlayer, wins.
     */
    public void redWins()
    {
        redWinScene.SetActive(true); // set the red win scene to active
        Time.timeScale = 0f; // we stop the game by making the time flow equal to 0
    }

    // Chnages block color as appropriate
    void setBricksColor(GameObject[] bricks) {
        // Each entry is a parent whose direct children are the bricks. Only children with one of
        // the tags below are recoloured; the rest keep their sprite colour.
        foreach( GameObject side in bricks ){
            foreach( Transform block in side.transform){
                if(block.CompareTag("yellow")) {
                    // Components are divided by 255f to fall in Unity's 0 to 1 range, e.g.
                    // 254/255f is about 0.996.
                    block.gameObject.GetComponent<SpriteRenderer>().color = new Color((254/255f), (243/255f), 0);
                }
                if(block.CompareTag("blue")) {
                    block.gameObject.GetComponent<SpriteRenderer>().color = new Color(0, (25/255f), (254/255f));
                }
                if(block.CompareTag("black")) {
                    block.gameObject.GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f);
                }
                if(block.CompareTag("white")) {
                    block.gameObject.GetComponent<SpriteRenderer>().color = new Color((254/255f), (254/255f), (254/255f));
                }
                if(block.CompareTag("red")) {
                    block.gameObject.GetComponent<SpriteRenderer>().color = new Color((254/255f), 0, 0);
                }
                if(block.CompareTag("grey")) {
                    // This is the same grey the ball assigns when a black brick is hit, 174/255f ≈
                    // 0.68 per channel. Keep the two values in step.
                    block.gameObject.GetComponent<SpriteRenderer>().color = new Color((174/255f), (174/255f), (174/255f));
                }
            }
        }
    }
}
