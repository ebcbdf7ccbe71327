// The host's part of the stand-in engine, not engine API: it holds the scenes and prefabs the host
// registers and runs the engine's frame: a pending scene load, Awake, Start, Update, the coroutines
// whose wait is over, LateUpdate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float resumeAt;
        }

        private static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action> ();
        private static readonly List<Routine> routines = new List<Routine> ();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
        internal static int? pendingScene;

        // The builder that makes the scene of that build index when it loads.
        public static void AddScene (int buildIndex, Action build)
        {
            scenes [buildIndex] = build;
        }

        // A prefab is not in the scene: Find does not see it, and it is never woken or updated.
        public static void AddPrefab (GameObject prefab)
        {
            GameObject.scene.Remove (prefab);
            Resources.prefabs [prefab.name] = prefab;
        }

        // One frame of the given seconds. Awake comes on the frame after a component is added or cloned.
        public static void Frame (float seconds)
        {
            if (pendingScene.HasValue) {
                foreach (GameObject gameObject in GameObject.scene)
                    gameObject.destroyed = true;
                GameObject.scene.Clear ();
                routines.Clear ();
                Application.loadedLevel = pendingScene.Value;
                pendingScene = null;
                scenes [Application.loadedLevel] ();
            }
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Send ("Awake", script => !script.woken, script => script.woken = true);
            Send ("Start", script => script.woken && !script.started, script => script.started = true);
            Send ("Update", script => script.started && script.enabled, null);
            foreach (Routine routine in routines.ToArray ())
                if (routine.owner.gameObject.destroyed || (Time.time >= routine.resumeAt && !Advance (routine)))
                    routines.Remove (routine);
            Send ("LateUpdate", script => script.started && script.enabled, null);
        }

        private static void Send (string message, Func<MonoBehaviour, bool> due, Action<MonoBehaviour> mark)
        {
            foreach (GameObject gameObject in GameObject.scene.ToArray ())
                foreach (Component component in gameObject.components.ToArray ())
                    if (component is MonoBehaviour script && !gameObject.destroyed && gameObject.activeInHierarchy && due (script)) {
                        mark?.Invoke (script);
                        Call (script, message);
                    }
        }

        // Calls the script's method of that name, private too, if it has one.
        internal static object Call (MonoBehaviour script, string methodName)
        {
            (Type, string) key = (script.GetType (), methodName);
            if (!methods.TryGetValue (key, out MethodInfo method))
                methods [key] = method = key.Item1.GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            return method?.Invoke (script, null);
        }

        internal static void Run (MonoBehaviour owner, IEnumerator steps)
        {
            Routine routine = new Routine { owner = owner, steps = steps };
            if (Advance (routine))
                routines.Add (routine);
        }

        // Runs the coroutine to its next yield; false once it has ended.
        private static bool Advance (Routine routine)
        {
            if (!routine.steps.MoveNext ())
                return false;
            WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
            routine.resumeAt = Time.time + (wait == null ? 0 : wait.seconds);
            return true;
        }
    }
}
