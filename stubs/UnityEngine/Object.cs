// Stand-in for Unity's engine API, written for this project (Unity does not run here):
// objects, components, transforms and coroutines, run frame by frame by UnityPlayer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = Owner(original);
            GameObject copy = Copy(source, null);
            if (original is GameObject) return (T)(Object)copy;
            return (T)(Object)copy.components[source.components.IndexOf((Component)(Object)original)];
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            Owner(copy).transform.position = position;
            Owner(copy).transform.rotation = rotation;
            return copy;
        }

        // the game object that is passed, or the one a component belongs to
        static GameObject Owner(Object obj) { return obj as GameObject ?? ((Component)obj).gameObject; }

        // copies an object with its components' field values and its children; the copy joins the scene
        static GameObject Copy(GameObject source, Transform parent)
        {
            GameObject copy = new GameObject(source.name + (parent == null ? "(Clone)" : ""));
            copy.tag = source.tag;
            copy.activeSelf = source.activeSelf;
            copy.transform.position = source.transform.position;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.rotation = source.transform.rotation;
            copy.transform.SetParent(parent);
            foreach (Component c in source.components.Skip(1)) // the first is the transform
            {
                Component clone = c.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (Transform child in source.transform.children.ToArray()) Copy(child.gameObject, copy.transform);
            return copy;
        }

        // the object leaves the scene once delay seconds of game time have passed
        public static void Destroy(Object obj, float t)
        {
            // Unity's Destroy removes only the component when given one; here the cast makes any
            // argument that is not a GameObject throw InvalidCastException.
            UnityPlayer.destroys[(GameObject)obj] = t;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            UnityPlayer.scene.Add(this);
        }

        // active: it and its parents
        internal bool active => activeSelf && (transform.parent == null || transform.parent.gameObject.active);

        /// <summary>
        /// Only the flag changes here. Unity sends OnEnable or OnDisable at once, whereas this stub
        /// sends OnEnable on the next stepped frame and never sends OnDisable.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }
        public bool CompareTag(string tag) { return this.tag == tag; }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) b.Call(methodName, value);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws.
            return UnityPlayer.scene.FirstOrDefault(g => g.active && g.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public bool CompareTag(string tag) { return gameObject.CompareTag(tag); }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        internal Component Clone() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        bool enabledSent, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { routine = routine };
            if (c.Next()) UnityPlayer.coroutines.Add(c);
            return c;
        }

        // one frame: OnEnable when it becomes active, Start once, then Update
        internal void Step()
        {
            // Awake is never sent here. Unity sends Awake, and OnEnable for an active object, as
            // soon as the component is added rather than on the next frame.
            if (!gameObject.active) { enabledSent = false; return; }
            if (!enabledSent) { enabledSent = true; Call("OnEnable"); }
            if (!started) { started = true; Call("Start"); }
            Call("Update");
        }

        // messages are found by name, private ones too
        internal void Call(string methodName, params object[] args)
        {
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal float wait; // seconds of game time left before it resumes

        internal bool Next()
        {
            if (!routine.MoveNext()) return false;
            wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
            return true;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class SerializeField : Attribute { }

    public class Transform : Component, IEnumerable
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;
        public Transform parent;
        internal readonly List<Transform> children = new List<Transform>();

        public void Translate(Vector3 translation) { position = position + translation; }

        public void SetParent(Transform parent)
        {
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent?.children.Add(this);
        }

        public IEnumerator GetEnumerator() { return children.GetEnumerator(); }
    }
}
