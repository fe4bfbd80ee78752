using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// This script is mainly used to display the main menu elements containing the rules of the game
public class starting : MonoBehaviour
{
    public GameObject gameInfo, esc; // all of the elements in the menu

    public void OnEnable() {
        // hide menu items for display purposes
        gameInfo.SetActive(false);
        esc.SetActive(false);

        // showStarter activates both objects in the same call, so they are visible at once. The
        // coroutines then set them active again after their delays.
        showMenu(); // extra function called for showing coroutine display
        showStarter();
    }
    private void showMenu() {   // calls coroutine
        StartCoroutine(Show(gameInfo, 0.1f));
        StartCoroutine(Show(esc, 0f));
    }
    // coroutine for delayed UI appearance
    IEnumerator Show(GameObject obj, float delay) {
        // WaitForSeconds uses scaled time, so with Time.timeScale at 0 this delay never ends.
        yield return new WaitForSeconds(delay);
        obj.SetActive(true);
    }
    //showcases starter menu during opening screen
    public void showStarter() {
        gameInfo.SetActive(true);
        esc.SetActive(true);
    }
}
