using UnityEngine;

// This script is designed to control the movement, color, and type of paddle present in the game.
public class paddle : MonoBehaviour
{
    /// <summary>
    /// This is read in Start, after the managers have scaled the paddle, so it is 3.0 for paddles
    /// they create. Later rescaling does not update it.
    /// </summary>
    private float height; // the height of the paddle before it's scaled
    private string input; // this is for human playable paddles, which can move up or down based off some key input
    public bool isRightPaddle; // knowing if we want the paddle to be on the right or left side of the screen
    public bool isAIPaddle; // knowing if we want the paddle to be controlled by an ai or a player.
    [SerializeField] float speed = 8; // adjusting the speed of the player paddle

    //paddle colors
    public Material pad1; // blue paddle
    public Material pad2; // red paddle

    // Start is called before the first frame update
    void Start()
    {
        // knowing how tall the paddles are and preventing the paddles from going off-screen
        height = transform.localScale.y; 
    }

    /// <summary>
    /// Call this right after instantiating and scaling, since the position depends on localScale.x.
    /// </summary>
    public void Init(bool isRight, bool isAI = false)
    {
        isRightPaddle = isRight;
        isAIPaddle = isAI;
        Vector2 pos = Vector2.zero;

        // manally setting position of the paddle by scaling it
        // inverse scaling to compensate for paddle thinness
        if (isRight) {
            GetComponent<Renderer>().material = pad1;
            // With the managers' scale this gives 4.5 - 0.3 = 4.2.
            pos = 4.5f * Vector2.right;
            pos -= Vector2.right * transform.localScale.x;
            input = "PaddleRight";
        } else {
            GetComponent<Renderer>().material = pad2;
            pos = 4.5f * Vector2.left;
            pos += Vector2.right * transform.localScale.x;
            // A left AI paddle gets no input name. Update never reads it, because AI paddles skip
            // movement.
            if(!isAI)
                input = "PaddleLeft";
        }

        // setting the position as per above
        transform.position = pos;
        
        // setting the paddle's name
        if(!isAI){
            transform.name = input;
        } else {
            transform.name = "AIPaddle";
            // This only changes this field. AI paddles skip movement in Update, and
            // OnePGameManager moves its AI paddle with its own speed.
            speed = 4; // slowing down ai paddle
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(!isAIPaddle) {
            float p1_speed = Input.GetAxis(input) * Time.deltaTime * speed; //left/right arrow as per paddle input
            
            //left move limit
            if (transform.position.y < GameManager.bottomLeft.y + height/2 + 0.5f && p1_speed < 0) {
                p1_speed = 0;
            }

            //right move limit
            if (transform.position.y > GameManager.topRight.y - height/2 - 0.5f && p1_speed > 0) {
                p1_speed = 0;
            }
            
            transform.Translate(p1_speed * Vector2.up); //moving player paddle p1_speed units to right or left
        }
    }
}
