// The typed commands: a UI button's click, keys pressed and held, frames, and the ball's collisions.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Commands
{
    // runs one command; returns what to say when it can't, else null
    public static string Run(string line)
    {
        // Only the first space splits, so the argument keeps its own spaces: "hold up 15" gives
        // "hold" and "up 15".
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "click": // a UI button: the public method of the first active script that has one
                // Objects are searched parents first, and on each the scripts in the order they
                // were added; only public, argument-free methods declared on the script's own type
                // count as buttons.
                MonoBehaviour script = Active().SelectMany(g => g.GetComponents<MonoBehaviour>()).FirstOrDefault(s => Button(s, arg) != null);
                if (script == null) return "no button " + arg;
                Button(script, arg).Invoke(script, null);
                return null;
            case "press":
                if (!Enum.TryParse(arg, true, out KeyCode key)) return "no key " + arg;
                UnityPlayer.Press(key);
                UnityPlayer.RunFrames(1);
                return null;
            case "hold":
                string[] hold = arg.Split(' ');
                // Split always gives at least one word, so hold[0] is safe; a missing or
                // non-numeric count fails here.
                if (!Scenes.Keys.TryGetValue(hold[0], out var axis) || hold.Length != 2 || !int.TryParse(hold[1], out int n))
                    return "hold KEY N: KEY is w, s, up or down";
                UnityPlayer.SetAxis(axis.axis, axis.value);
                UnityPlayer.RunFrames(n);
                // Releasing the axis afterwards keeps later frames from moving the paddle.
                UnityPlayer.SetAxis(axis.axis, 0);
                return null;
            case "frames":
                if (!int.TryParse(arg, out int frames)) return "frames N";
                UnityPlayer.RunFrames(frames);
                return null;
            case "hit": // physics reports that the ball touched the object
                GameObject ball = GameObject.FindGameObjectWithTag("Ball"), other = Find(arg);
                if (ball == null || other == null) return "no " + (ball == null ? "ball" : arg);
                ball.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = other });
                return null;
        }
        return "unknown command " + line;
    }

    static MethodInfo Button(MonoBehaviour script, string name)
    {
        return script.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes);
    }

    // the scene's active objects, parents before their children
    public static IEnumerable<GameObject> Active()
    {
        return SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(Tree);
    }

    static IEnumerable<GameObject> Tree(GameObject g)
    {
        // An inactive object hides its whole subtree, because the children are never visited.
        if (!g.activeSelf) return Enumerable.Empty<GameObject>();
        return new[] { g }.Concat(g.transform.Cast<Transform>().SelectMany(child => Tree(child.gameObject)));
    }

    public static GameObject Find(string name)
    {
        return Active().FirstOrDefault(g => g.name == name);
    }
}
