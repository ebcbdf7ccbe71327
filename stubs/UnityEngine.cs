// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): not the
// engine, only the members the game's scripts call, run frame by frame by EngineLoop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Clones a GameObject with a copy of each component's fields; the clone is live in the scene.
        public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
        {
            // Unlike Unity, which clones the whole hierarchy and also accepts a component, this
            // copies only the object's own components, leaves its children behind, and throws on
            // anything but a GameObject.
            GameObject source = (GameObject)original;
            GameObject clone = new GameObject (source.name + "(Clone)");
            foreach (Component component in source.components)
                clone.components.Add (component.CopyTo (clone));
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        // Takes the object and its children out of the scene and out of their parent at once.
        public static void Destroy (Object obj)
        {
            // Unity waits until the end of the frame to destroy and can remove a single component;
            // here a component argument fails this cast.
            GameObject gameObject = (GameObject)obj;
            gameObject.transform.SetParent (null);
            gameObject.Remove ();
        }
    }

    public class Component : Object
    {
        internal bool woken, started;

        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T> ()
        {
            return gameObject.GetComponent<T> ();
        }

        internal Component CopyTo (GameObject owner)
        {
            Component copy = (Component)MemberwiseClone ();
            copy.gameObject = owner;
            copy.woken = copy.started = false;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting this in Unity calls OnEnable or OnDisable; here it is a plain field that
        /// EngineLoop reads before Update and LateUpdate.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        // Both forms run the coroutine to its first yield at once.
        public void StartCoroutine (string methodName)
        {
            StartCoroutine ((IEnumerator)EngineLoop.Call (this, methodName));
        }

        public void StartCoroutine (IEnumerator routine)
        {
            EngineLoop.Run (this, routine);
        }

        public static void print (object message)
        {
            Console.WriteLine (message);
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject> ();
        internal readonly List<Component> components = new List<Component> ();
        internal bool destroyed;

        public GameObject (string name)
        {
            this.name = name;
            activeSelf = true;
            transform = new Transform { gameObject = this };
            scene.Add (this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get; private set; }

        internal bool activeInHierarchy {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive (bool value)
        {
            // Unity also sends OnDisable or OnEnable, and Awake on first activation; here only the
            // flag changes.
            activeSelf = value;
        }

        public T AddComponent<T> () where T : Component, new()
        {
            // Unity runs Awake inside AddComponent on an active object; here it waits for the next
            // frame.
            T component = new T { gameObject = this };
            components.Add (component);
            return component;
        }

        public T GetComponent<T> ()
        {
            foreach (Component component in components)
                if (component is T found)
                    return found;
            return default (T);
        }

        public static GameObject Find (string name)
        {
            // Unity also takes a path with '/' between names; here only an exact name matches.
            return scene.Find (gameObject => gameObject.name == name && gameObject.activeInHierarchy);
        }

        internal void Remove ()
        {
            destroyed = true;
            scene.Remove (this);
            for (int i = 0; i < transform.childCount; i++)
                transform.GetChild (i).gameObject.Remove ();
        }
    }

    // Children keep their place relative to the parent, so they move with it.
    public class Transform : Component
    {
        private readonly List<Transform> children = new List<Transform> ();
        private Quaternion localRotation = Quaternion.identity;
        public Vector3 localPosition;

        public Transform parent { get; private set; }

        public int childCount { get { return children.Count; } }

        public Transform GetChild (int index)
        {
            return children [index];
        }

        public void SetParent (Transform newParent)
        {
            Vector3 keptPosition = position;
            Quaternion keptRotation = rotation;
            parent?.children.Remove (this);
            parent = newParent;
            newParent?.children.Add (this);
            position = keptPosition;
            rotation = keptRotation;
        }

        public Vector3 position {
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse (parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value; }
        }

        public Vector3 eulerAngles {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler (value.x, value.y, value.z); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public void LookAt (Vector3 worldPosition)
        {
            rotation = Quaternion.LookRotation (worldPosition - position, Vector3.up);
        }

        public void RotateAround (Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis (angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }
    }

    // Stands for a flat ground plane through its object's position, facing its transform's up.
    public class Collider : Component
    {
    }

    public struct RaycastHit
    {
        public float distance;
        public Vector3 point, normal;
    }

    public static class Physics
    {
        // The nearest hit within maxDistance on an active Collider.
        public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default (RaycastHit);
            bool found = false;
            Vector3 ray = direction.normalized;
            foreach (GameObject gameObject in GameObject.scene) {
                Collider ground = gameObject.GetComponent<Collider> ();
                if (ground == null || !gameObject.activeInHierarchy)
                    continue;
                Vector3 normal = ground.transform.rotation * Vector3.up;
                float distance = Vector3.Dot (ground.transform.position - origin, normal) / Vector3.Dot (ray, normal);
                if (distance >= 0 && distance <= maxDistance && (!found || distance < hitInfo.distance)) {
                    found = true;
                    hitInfo = new RaycastHit { distance = distance, point = origin + ray * distance, normal = normal };
                }
            }
            return found;
        }
    }

    public static class Time
    {
        // deltaTime is the frame's seconds times timeScale; time adds up the scaled seconds.
        public static float deltaTime, time, timeScale = 1;
    }

    // Counts scaled time, so a timeScale of 0 holds the coroutine.
    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds (float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Random
    {
        private static readonly System.Random source = new System.Random ();

        // The upper bound is left out.
        public static int Range (int min, int max)
        {
            return source.Next (min, max);
        }
    }

    public static class Debug
    {
        public static void Log (object message)
        {
            Console.WriteLine (message);
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject> ();

        // The prefab the host registered under that name, else null.
        public static Object Load (string path)
        {
            prefabs.TryGetValue (path, out GameObject prefab);
            return prefab;
        }
    }

    // Kept in memory.
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();

        public static void SetInt (string key, int value)
        {
            ints [key] = value;
        }

        public static int GetInt (string key)
        {
            ints.TryGetValue (key, out int value);
            return value;
        }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        // The load happens at the start of the next frame.
        public static void LoadLevel (int index)
        {
            EngineLoop.pendingScene = index;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene (int sceneBuildIndex)
        {
            Application.LoadLevel (sceneBuildIndex);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Slider : Behaviour
    {
        private float current;
        public float minValue, maxValue = 1;

        // Kept between minValue and maxValue.
        public float value {
            get { return current; }
            set { current = Math.Clamp (value, minValue, maxValue); }
        }
    }
}
