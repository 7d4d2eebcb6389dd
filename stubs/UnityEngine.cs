// A stand-in for the Unity engine, which can't be had here: only the members that the game's
// scripts and the example's scene builders call, run as the engine runs them. Beyond the engine's
// own members it adds SceneManager.AddScene (registers a scene builder) and SceneManager.Frame
// (runs one frame).
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity;
    }

    public enum KeyCode { S, W, Space }

    public static class Input
    {
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();

        // True only in the frame of the press.
        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        // Both ends included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * (System.Random.Shared.Next(int.MaxValue) / (float)(int.MaxValue - 1));
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Object
    {
        public string name;

        // The copy goes into the loaded scene, with copies of the original's components.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name);
            foreach (Component component in original.components)
            {
                copy.Add((Component)component.MemberwiseClone());
            }
            copy.transform.position = position;
            return copy;
        }

        public static void Destroy(Object obj)
        {
            SceneManagement.SceneManager.loaded.Remove(obj as GameObject);
        }

        // The active objects of the loaded scene and their components of type T.
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return SceneManagement.SceneManager.loaded.Where(o => o.activeSelf)
                .SelectMany(o => o.components.Prepend<Object>(o)).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        public readonly Transform transform;
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> components = new List<Component>();

        // Like the engine, a new object joins the loaded scene.
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            SceneManagement.SceneManager.loaded?.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Add(new T());
        }

        internal Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        // Runs the coroutine at once up to its first yield.
        public void StartCoroutine(IEnumerator routine)
        {
            SceneManagement.SceneManager.Step(routine);
        }

        internal void Call(string method)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static readonly Dictionary<string, System.Action> builders = new Dictionary<string, System.Action>();
        internal static List<GameObject> loaded;
        // Each running coroutine, with the clock time at which it resumes.
        private static Dictionary<IEnumerator, double> routines = new Dictionary<IEnumerator, double>();
        private static double clock;

        public static void AddScene(string name, System.Action builder)
        {
            builders[name] = builder;
        }

        // The old scene's objects and coroutines all go; the builder fills the fresh one.
        public static void LoadScene(string name)
        {
            loaded = new List<GameObject>();
            routines = new Dictionary<IEnumerator, double>();
            builders[name]();
        }

        // One frame: Start once for each new behaviour of an active object, Update on each, then
        // the coroutines whose wait is over.
        public static void Frame(float deltaTime, params KeyCode[] keys)
        {
            Time.deltaTime = deltaTime;
            Input.down = new HashSet<KeyCode>(keys);
            clock += deltaTime;
            List<MonoBehaviour> behaviours = loaded.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                behaviour.Call("Update");
            }
            foreach (IEnumerator routine in routines.Where(r => clock >= r.Value).Select(r => r.Key).ToList())
            {
                Step(routine);
            }
        }

        internal static void Step(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines[routine] = clock + ((WaitForSeconds)routine.Current).seconds;
            }
            else
            {
                routines.Remove(routine);
            }
        }
    }
}
