// Does the Unity player's part for the game: loads the scenes, runs frames, passes on what is typed
// (see Commands) and prints what changed on screen as text.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

Scenes.Register();
bool quit = false;
Application.quitting += () => quit = true; // the menu's Quit ends the program
Dictionary<object, string> shown = new Dictionary<object, string>();
SceneManager.LoadScene("opening_scene");
// One frame first, so Start has run and the first print shows the scene as set up.
UnityPlayer.RunFrames(1);
Print();
string line;
while (!quit && (line = Console.ReadLine()) != null)
{
    string said = Commands.Run(line);
    if (said != null) Console.WriteLine(said);
    Print();
}

// a line for each object that appeared or changed and for each that went away, the sounds, and the game's state
void Print()
{
    // Keys are the objects themselves plus fixed strings for the engine's state; only the objects
    // can go away.
    Dictionary<object, string> now = Commands.Active().ToDictionary(g => (object)g, Describe);
    AudioSource music = Camera.main?.GetComponent<AudioSource>();
    now["scene"] = "scene " + SceneManager.GetActiveScene().name;
    now["time"] = "time scale " + Time.timeScale;
    now["screen"] = $"screen {Screen.width}x{Screen.height}";
    now["music"] = music == null ? "no music" : music.mute ? "music muted" : "music playing";
    now["count"] = $"red count {GameManager.redcount}, blue count {GameManager.bluecount}";
    foreach (GameObject g in shown.Keys.OfType<GameObject>().Where(g => !now.ContainsKey(g))) Console.WriteLine("gone: " + g.name);
    foreach (var shows in now)
        if (!shown.TryGetValue(shows.Key, out string was) || was != shows.Value) Console.WriteLine(shows.Value);
    foreach (string sound in UnityPlayer.TakeSounds()) Console.WriteLine("sound: " + sound);
    shown = now;
}

string Describe(GameObject g)
{
    string text = g.name + (g.CompareTag("Untagged") ? "" : " [" + g.tag + "]");
    Vector3 at = g.transform.position, scale = g.transform.localScale;
    // Position is left out at (0, 0) and scale at (1, 1); colour prints as 0-255, so 254/255
    // prints as 254.
    if (at.x != 0 || at.y != 0) text += $" at ({at.x:0.00}, {at.y:0.00})";
    if (scale.x != 1 || scale.y != 1) text += $" scale ({scale.x:0.0}, {scale.y:0.0})";
    if (g.GetComponent<SpriteRenderer>() is SpriteRenderer r)
        text += $" colour ({r.color.r * 255:0}, {r.color.g * 255:0}, {r.color.b * 255:0})" + (r.material == null ? "" : " material " + r.material.name);
    if (g.GetComponent<Animator>()?.GetBool("Disappear") == true) text += " Disappear";
    return text;
}
