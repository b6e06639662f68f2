// A stand-in for the Unity engine, not the engine: one flat scene in one process, script messages
// called by reflection, no physics, rendering or sockets, and only the members that are called.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // The copy keeps the original's name here, unlike Unity, which adds "(Clone)" to it.
            var copy = new GameObject(original.name, original.tag);
            copy.transform.position = position;
            foreach (var component in original.components)
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                clone.started = false;
                copy.components.Add(clone);
            }
            return copy;
        }

        public static void Destroy(Object obj)
        {
            // Removes the object at once in this stub, unlike Unity, which waits until the end of
            // the frame; a component passed here stays, unlike in Unity.
            GameObject.scene.Remove(obj as GameObject);
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string tag;
        public Transform transform { get; } = new Transform();

        public GameObject(string name, string tag = "Untagged")
        {
            this.name = name;
            this.tag = tag;
            scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            // Searches only the object's own components here, unlike Unity, which also searches
            // its children.
            return components.OfType<T>().ToArray();
        }

        public void SetActive(bool value)
        {
            scene.Remove(this);
            if (value)
                scene.Add(this);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array in this stub, unlike Unity, which
            // throws.
            return scene.Where(go => go.tag == tag).ToArray();
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (var component in components.ToArray())
                component.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        internal bool started;
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.GetComponentsInChildren<T>();
        }

        internal void Call(string methodName, object value)
        {
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, value == null ? null : new[] { value });
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class Transform
    {
        public Vector3 position;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static readonly Vector3 zero = new Vector3(0, 0, 0);
    }

    public struct Quaternion
    {
        public static readonly Quaternion identity = new Quaternion();
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static readonly Color blue = new Color(0, 0, 1, 1);
        public static readonly Color white = new Color(1, 1, 1, 1);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // Both leave out their maximum.
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            // The maximum is left out here, unlike Unity's float Range, which can return it.
            return min + random.NextSingle() * (max - min);
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }
    }

    // What the engine's player loop does for the scripts.
    public static class Engine
    {
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            foreach (var component in GameObject.scene.SelectMany(go => go.components).Where(c => !c.started).ToArray())
            {
                component.started = true;
                component.Call("Start", null);
            }
            foreach (var go in GameObject.scene.ToArray())
                if (GameObject.scene.Contains(go))
                    go.SendMessage("Update", null);
        }

        public static void ClearScene()
        {
            GameObject.scene.Clear();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Color color;
    }
}

namespace UnityEngine.Experimental.Rendering
{
    public enum GraphicsFormat
    {
    }
}
