using UnityEngine;
using UnityEngine.SceneManagement;

/**
 * This script handles the opening menu and and helps to load scenes and ultimately control the main menu.
 */
public class startMenu : MonoBehaviour
{
    public void QuitGame(){ // closes the game
        Application.Quit(); 
    }
    public void TwoPlayerGame(){ // loads the two player game scene
        // timeScale is global and the pause and win screens leave it at 0, so it is reset before
        // every load.
        Time.timeScale = 1f; // set the time flow to be normal
        // Scene names must match scenes added to the build.
        SceneManager.LoadScene("TwoPlayerGame"); // changes scene to two player game scene
    }
    public void OnePlayerGame(){ // loads the one player game scene
        Time.timeScale = 1f; // set the time flow to be normal
        SceneManager.LoadScene("OnePlayerGame"); // changes scene to one player game scene
    }

    public void Return2startMenu(){ // goes back to the start menu by changing the scene back to the opening screen.
        Time.timeScale = 1f; // set the time flow to be normal
        SceneManager.LoadScene("opening_scene"); // changes scene to opening scene
    }
}
