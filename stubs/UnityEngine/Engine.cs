// Stand-in for Unity's engine API, written for this project (Unity does not run here):
// the engine's static services, and UnityPlayer, the part of Unity's player that its API doesn't show.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Resources
    {
        // a new T named path when a file of that name is in Assets/Resources beside the program
        public static T Load<T>(string path) where T : Object, new()
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources");
            if (!Directory.Exists(folder) || Directory.GetFiles(folder, path + ".*").Length == 0) return null;
            return new T { name = path };
        }
    }

    /// <summary>
    /// Only Escape exists here, so press accepts no other key, unlike Unity's full KeyCode set.
    /// </summary>
    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return UnityPlayer.keysDown.Contains(key); }
        /// <summary>
        /// Returns the set value at once, unlike Unity, which smooths keyboard axes over several
        /// frames.
        /// </summary>
        public static float GetAxis(string axisName) { return UnityPlayer.axes.GetValueOrDefault(axisName); }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    public static class Application
    {
        public static event Action quitting;
        public static void Quit() { quitting?.Invoke(); }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) { return random.Next(minInclusive, maxExclusive); }
        public static void InitState(int seed) { random = new System.Random(seed); }
    }

    // What Unity's player does that its API doesn't show: scenes, prefabs, keys, frames and the sounds played.
    public static class UnityPlayer
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly Dictionary<GameObject, float> destroys = new Dictionary<GameObject, float>();
        internal static readonly List<string> sounds = new List<string>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static void AddScene(string name, Action builder) { builders[name] = builder; }

        // a prefab is an original for Instantiate: not in the scene
        public static GameObject MakePrefab(GameObject obj)
        {
            Remove(obj);
            return obj;
        }

        // the key is down in the next frame only
        public static void Press(KeyCode key) { keysDown.Add(key); }

        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n; i++)
            {
                Time.deltaTime = 1 / 60f * Time.timeScale;
                foreach (GameObject g in scene.ToArray())
                    foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray()) b.Step();
                foreach (Coroutine c in coroutines.ToArray())
                    if ((c.wait -= Time.deltaTime) <= 0 && !c.Next()) coroutines.Remove(c);
                foreach (GameObject g in scene)
                    if (g.active && g.GetComponent<Rigidbody2D>() is Rigidbody2D rb) g.transform.Translate(rb.velocity * Time.deltaTime);
                foreach (GameObject g in destroys.Keys.ToArray())
                    if ((destroys[g] -= Time.deltaTime) <= 0) { destroys.Remove(g); Remove(g); }
                keysDown.Clear();
            }
        }

        // the sounds played since the last call
        public static string[] TakeSounds()
        {
            string[] played = sounds.ToArray();
            sounds.Clear();
            return played;
        }

        internal static void Remove(GameObject obj)
        {
            scene.Remove(obj);
            foreach (Transform child in obj.transform.children) Remove(child.gameObject);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public GameObject[] GetRootGameObjects() { return UnityPlayer.scene.Where(g => g.transform.parent == null).ToArray(); }
    }

    public static class SceneManager
    {
        static string loaded;

        // drops the scene's objects and builds the scene registered under that name
        public static void LoadScene(string sceneName)
        {
            // Loads at once, unlike Unity, which finishes loading in the next frame.
            loaded = sceneName;
            UnityPlayer.scene.Clear();
            UnityPlayer.coroutines.Clear();
            UnityPlayer.destroys.Clear();
            UnityPlayer.builders[sceneName]();
        }

        public static Scene GetActiveScene() { return new Scene { name = loaded }; }
    }
}
