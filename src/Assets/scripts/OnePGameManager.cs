using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/**
 * This script manages the main game loop for the one player game
 * It mainly handles game start, stops the game when a win condition is met, and handles pausing the game
 */
public class OnePGameManager : MonoBehaviour
{
    public paddle P; // A reference to the player prefab
    public otherBallScript oBall; // A reference to the ball prefab
    private Transform ball; // The main game ball
    public static int redcount; // the amount of red bricks hit
    public static int bluecount; // the amount of blue bricks hit
    /// <summary>
    /// MoveAI and MovePlayer build their clamps from these corners.
    /// </summary>
    public static Vector2 bottomLeft; // the bottom left of the screen
    public static Vector2 topRight; // the top right of the screen
    public static bool GameIsPaused; // whether the game is paused
    public GameObject PauseScene; // the UI for a pause
    public GameObject blueWinScene; // the UI screen for a blue player winning
    public GameObject redWinScene; // the UI screen for a red player winning
    private AudioSource backgroundMusic; // the background music
    public Camera cm; // the camera
    private paddle pad1; // red player paddle
    private paddle pad2; // AI paddle ie blue block
    private float height; // the hieght of the paddles

    public GameObject[] leftBricks; // the bricks on the left of the board
    public GameObject[] rightBricks; // the bricks on the right of the board


    [SerializeField] float speed = 5; // the speed of the paddles

    // Start is called before the first frame update
    void Start()
    {
        backgroundMusic = cm.GetComponent<AudioSource>(); // get audio source in script to control noise
        backgroundMusic.mute = false;

        //creating bricks
        setBricksColor(leftBricks);
        setBricksColor(rightBricks);
        
        // instantiate the ball
        Instantiate(oBall);
        bottomLeft = Camera.main.ScreenToWorldPoint(new Vector2(0, 0));
        topRight = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height));

        // getting the paddles
        paddle paddle1 = Instantiate(P); // the prefab, red paddle
        paddle paddle2 = Instantiate(P); // the prefab, blue paddle
        
        //scaling new paddles
        paddle1.transform.localScale = new Vector3(0.3f, 3.0f, 1.5f);
        paddle2.transform.localScale = new Vector3(0.3f, 3.0f, 1.5f);

        // if the paddle is not a right paddle, then init will set the controlls for that paddle to w and s.
        // otherwise the paddle has the up and down arrow controls.
        paddle1.Init(true, false);
        // The player paddle sits on the right with arrow controls and the AI paddle on the left.
        // paddle.Update skips AI paddles, so MoveAI is the only thing moving pad2. Init reads
        // localScale.x, so the scaling above must come first.
        paddle2.Init(false, true);

        //paddle colors
        paddle1.gameObject.GetComponent<SpriteRenderer>().color = new Color((254 / 255f), 0, 0);
        // These match the red and blue brick colours set in setBricksColor.
        paddle2.gameObject.GetComponent<SpriteRenderer>().color = new Color(0, (25 / 255f), (254 / 255f));

        //aligning the paddles
        pad1 = paddle1;
        pad2 = paddle2;

        // getting the ball gameobject
        ball = GameObject.FindGameObjectWithTag("Ball").transform;

        // disable the win scenes at the start
        redWinScene.SetActive(false);
        blueWinScene.SetActive(false);

        // reinitialize the player counter
        GameManager.redcount = 0; // count for red player  = 0
        GameManager.bluecount = 0;// count for blue player = 0
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape)){ // we set the pause key to escape
            if(GameIsPaused){ //if the game is already paused, then we unpause the game.
                Resume(); // unpause
            }else {
                pause(); // otherwise pause the game
            }
        }
       // This is read every frame so the clamps follow shrinkPaddle: half-height 1.5 before it
       // runs, 0.75 after.
       height = pad1.transform.localScale.y; // the deafult height of a paddle
        // move player and AI paddles
        MovePlayer();
        // isRight is false because pad2 was placed on the left. Passing true would invert both
        // directions.
        MoveAI(pad2, false);

        // if it is blue player'sturn (redcount>6 meaning that blue player destroyed 7 bricks) 
        // then we stop the game and the blue player wins 
        if (GameManager.redcount == 7 | GameManager.bluecount == 7)
        {
            // stop the game, end game and stop the music
            backgroundMusic.mute = true;
            StartCoroutine(wait(1f));
            ball.gameObject.SetActive(false);
            pad1.gameObject.SetActive(false);
            pad2.gameObject.SetActive(false);
            
            //when bluecount = 7 then blue player destroyed 7 bricks then red player wins
            if (GameManager.bluecount == 7)
            {
                // bluecount is tested first. If both counts reach 7 in the same frame, red is
                // declared the winner.
                redWins();
            } else {
                // blue player wins
                blueWins(); 
            }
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
        PauseScene.SetActive(true);  // shows the pause scene
        Time.timeScale = 0f; // no time flow
        GameIsPaused = true; // allows us to know whether the game is paused or not while running the game
    }
    /**
     * This function is for when the player uses the ability on the paddle to shrink the ball
     * This function shrinks both paddles.
     */
    public void shrinkPaddle() {
        // changing the red paddle shape
        pad1.transform.localScale = new Vector3(0.3f, 1.5f, 1.5f);

        // changing the ai paddle shape
        pad2.transform.localScale = new Vector3(0.3f, 1.5f, 1.5f);
    }
    /**
     * This function handles moving the ai paddle.
     * paddle pad = the paddle that the ai will control
     * isRight = defines whether the paddle is in the right side of the screen or not
     */
    void MoveAI(paddle pad, bool isRight)
    {
        // This writes the shared field, so MovePlayer also uses 8 from the second frame on. The
        // serialized 5 applies only to the first frame.
        speed = 8; //set the speed of the ai paddle
        int multiplier = 1;
        if(isRight) { // negative if it's set to be in the right side of the screen
            // A multiplier of -1 swaps up and down for a paddle on the right side.
            multiplier = -1;
        }

        // if ball is heading towards the ai chase the ball down
        if (ball.position.x > pad.transform.position.x) {
            // A ball to the right is in front of this left-side paddle. The paddle only moves when
            // the ball is more than 0.5 units above or below its centre, so it does not shake
            // around the ball's height.
            if(ball.position.y < pad.transform.position.y - 0.5f){
                pad.transform.Translate(multiplier * Vector2.down * speed * Time.deltaTime);  // move the paddle towards the ball's position 
            } else if (ball.position.y > pad.transform.position.y + 0.5f){
                pad.transform.Translate(multiplier * Vector2.up * speed *  Time.deltaTime);
            }
        } else { //chase the paddle up when the ball comes up
            // With the ball behind the paddle the directions are reversed, so the paddle moves
            // away from the ball's height.
            if (ball.position.y > pad.transform.position.y + 0.5f){
                pad.transform.Translate(multiplier * Vector2.down * speed *  Time.deltaTime);
            } else if (ball.position.y < pad.transform.position.y - 0.5f) {
                pad.transform.Translate(multiplier * Vector2.up * speed *  Time.deltaTime);
            }
        }

        // prevent the ai paddle from moving off screen
        if(pad.transform.position.y > topRight.y - height/2){
            // This keeps the whole paddle on screen. With height 3, the centre stays between
            // bottomLeft.y + 1.5 and topRight.y - 1.5.
            pad.transform.position = new Vector2(pad.transform.position.x ,topRight.y - height/2);
        } else if( pad.transform.position.y < bottomLeft.y + height/2){
            pad.transform.position = new Vector2(pad.transform.position.x ,bottomLeft.y + height/2);
        }
    }
    /**
     * This function handles the movement of the red paddle.
     */
    void MovePlayer()
    {
        // A positive axis value moves up. The value is in world units per frame, e.g. axis 1 at
        // speed 8 over 0.016 s gives 0.128.
        float p1_speed = Input.GetAxis("PaddleRight") * Time.deltaTime * speed; //left/right arrow as per paddle input
        
        //left move limit
        if (pad1.transform.position.y < bottomLeft.y + height/2 && p1_speed < 0) {
            // Only movement further past an edge is zeroed, so at a limit the paddle can still
            // move back inward.
            p1_speed = 0;
        }

        //right move limit
        if (pad1.transform.position.y > topRight.y - height/2 && p1_speed > 0) {
            p1_speed = 0;
        }
        
        pad1.transform.Translate(p1_speed * Vector2.up ); //moving player paddle p1_speed units to right or left
    }
    /**
     * This function is used to display the win scene as the blue player, bluePlayer, wins.
     */
    public void blueWins()
    {
        blueWinScene.SetActive(true);  // set the blue win scene to active
        // deltaTime becomes 0, which also halts MovePlayer and MoveAI.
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
        foreach( GameObject side in bricks ){
            foreach( Transform block in side.transform){
                if(block.CompareTag("yellow")) {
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
                    block.gameObject.GetComponent<SpriteRenderer>().color = new Color((174/255f), (174/255f), (174/255f));
                }
            }
        }
    }
}
