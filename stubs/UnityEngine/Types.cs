// Stand-in for Unity's engine API, written for this project (Unity does not run here):
// vectors, colours and the components the game's scripts use.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 left => new Vector2(-1, 0);
        public static Vector2 right => new Vector2(1, 0);
        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 down => new Vector2(0, -1);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator *(float d, Vector2 a) => a * d;
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static Quaternion identity => new Quaternion { w = 1 };
    }

    public struct Color
    {
        /// <summary>
        /// No alpha here; Unity's Color also has a, which its black and white set to 1.
        /// </summary>
        public float r, g, b;
        public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; }
        public static Color black => new Color(0, 0, 0);
        public static Color white => new Color(1, 1, 1);
    }

    public class Material : Object { }

    public class Renderer : Component
    {
        public Material material;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        // the first active camera tagged MainCamera
        public static Camera main => UnityPlayer.scene.Where(g => g.active && g.CompareTag("MainCamera"))
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        // orthographic, half-height 5 (orthographicSize), centred on the camera
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float size = 5;
            return new Vector3(transform.position.x + (p.x / Screen.width * 2 - 1) * size * Screen.width / Screen.height,
                transform.position.y + (p.y / Screen.height * 2 - 1) * size, p.z);
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public bool mute;
        /// <summary>
        /// Only the clip's name is recorded, for UnityPlayer.TakeSounds; no audio is played, as it
        /// would be in Unity.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { UnityPlayer.sounds.Add(clip.name); }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.GetValueOrDefault(name); }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        // one step of 0.02 s on mass 1
        public void AddForce(Vector2 force) { velocity = velocity + force * 0.02f; }
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }
}
