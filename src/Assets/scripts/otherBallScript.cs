using System.Linq;
using UnityEngine;

// This script controlls the main game ball behavoiur as well as block destruction and sound
public class otherBallScript : MonoBehaviour
{
    public Rigidbody2D rb; // the rigidbody controller of the ball
    /// <summary>
    /// Only these tags are removed on hit. Black is handled further down, and white bricks do not
    /// react.
    /// </summary>
    string[] coliderTags = {"yellow", "red", "grey", "blue"}; // any block with these tags will spawn a specific color effect upon collision
    /// <summary>
    /// The order must be blue, grey, red, yellow to match the indices chosen in OnCollisionEnter2D.
    /// </summary>
    public Transform[] explosions; // explosion effect
    private Transform explosion; // used to control which explosion effect to spawn
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>(); // get rigidbody
		// set random direction
        Vector2 direction = Vector2.zero;
        // The int overload of Random.Range returns 2 to 7, one value per branch below, so
        // direction is never left at zero and never purely vertical.
        float randomNum = Random.Range(2, 8); // random number caused by random ball spawn, ball will only travel towards one of the paddles

        // depending on the random number, the ball will travel towards a certain direciton.
        if (randomNum==2) {
            direction = Vector2.left + Vector2.up;
        }
        else if (randomNum==3) {
            direction = Vector2.left;
        }
        else if (randomNum==4) {
            direction = Vector2.left + Vector2.down;
        }
        else if (randomNum==5) {
            direction = Vector2.right + Vector2.down;
        }
        else if (randomNum==6) {
            direction = Vector2.right;
        }
        else if (randomNum==7) {
            direction = Vector2.right + Vector2.up;
        }
        // Diagonal directions have length √2, so they get about 1061 force against 750 for
        // straight left or right.
        rb.AddForce(direction * 750); // launch ball in the desired direction

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /**
     * This function is unity based that handles collision of the ball and other objects in the scene.
     * other = the colliding object
     */
    void OnCollisionEnter2D(Collision2D other)
    {
        // if the ball colides with a colored block, then we will get rid of the block and increase the win counter based off the block's color.
        if (coliderTags.Contains(other.gameObject.tag)) {
            soundManger.playSound("brick");
            // select the correct collision/destroy effect to instantiate
            if (other.gameObject.CompareTag("blue")) {
                explosion=explosions[0];
            }
            else if (other.gameObject.CompareTag("grey")) {
                explosion=explosions[1];
            }
            else if (other.gameObject.CompareTag("red")) {
                explosion=explosions[2];
            }
            else if (other.gameObject.CompareTag("yellow")) {
                explosion=explosions[3];
            }
            // play destory brick animation + sound
            Transform spawn_explode = Instantiate(explosion, other.transform.position, other.transform.rotation);
            other.gameObject.GetComponent<Animator>().SetBool("Disappear", true);   
            // Only the effect instance is destroyed, after 2.5 seconds. The brick itself is not
            // destroyed here; only its Disappear flag is set.
            Destroy(spawn_explode.gameObject, 2.5f);
            
            // counts for the win conditions
            if (other.gameObject.tag == "red") {
                // red block hit: count for red scorer +1
                GameManager.redcount++;
                soundManger.playSound("Colorbrick");
            } 
            if (other.gameObject.tag == "blue") {
                // blue block hit: count for blue scorer +1
                GameManager.bluecount++;
                soundManger.playSound("Colorbrick");
            }
        }
        // if the ball collides with a black brick, turn it into a grey brick
        if (other.transform.CompareTag("black")) {
                // This runs after the coloured-tag check, so a black brick only turns grey on this
                // hit. It needs a second hit to be removed.
                soundManger.playSound("brick");
                // This is the same grey that setBricksColor uses.
                other.gameObject.GetComponent<SpriteRenderer>().color = new Color((174/255f), (174/255f), (174/255f));
                other.gameObject.tag = "grey";
                
            }
        if (other.gameObject.tag == "Edge") {
            // the wall is hit and we play wall sound as a result
            soundManger.playSound("wall");
        }
    }
}
