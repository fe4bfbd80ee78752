using UnityEngine;

public class soundManger : MonoBehaviour
{
    public static AudioClip HitWall, HitBrick,backGroundNoise,opening, HitColorBrick;
    static AudioSource audioscript;
    // Start is called before the first frame update
    void Start()
    {
        //locating the sounds being used/downloaded into game
        HitWall = Resources.Load<AudioClip>("for walls");
        // Names are resolved under a Resources folder. A missing file loads as null.
        HitBrick = Resources.Load<AudioClip>("forbricks");
        HitColorBrick = Resources.Load<AudioClip>("break");
        audioscript = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /*
    * This function plays the requested sound
    */
    public static void playSound(string clip){
        // This is static, so it needs a soundManger in the scene whose Start has run. Unknown
        // names play nothing.
        switch(clip){
            case "wall":
            audioscript.PlayOneShot(HitWall);
            break;
            case "brick":
            audioscript.PlayOneShot(HitBrick);
            break;
            case "Colorbrick":
            audioscript.PlayOneShot(HitColorBrick);
            break;
        }
        
    }
}
