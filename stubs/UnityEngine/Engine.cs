// A plain stand-in for the Unity engine: scene loads, and the loop that Unity runs and the scripts never call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The load completes at the end of the frame.
        public static void LoadScene(string sceneName)
        {
            Engine.sceneToLoad = sceneName;
        }
    }
}

namespace UnityEngine
{
    public static class Engine
    {
        // What Unity's scene files hold: each scene by name, creating its objects.
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        // The loaded scene's objects, in the order made.
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static string sceneName { get; private set; }
        public static event Action<string> sceneLoaded;

        internal static readonly List<Object> destroyed = new List<Object>();
        internal static string sceneToLoad;
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        const float gravity = -9.81f;
        const BindingFlags anyMethod = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        // The old scene's objects go; the scripts' static fields stay.
        public static void LoadScene(string name)
        {
            objects.Clear();
            destroyed.Clear();
            started.Clear();
            touching.Clear();
            sceneToLoad = null;
            sceneName = name;
            scenes[name]();
            sceneLoaded?.Invoke(name);
        }

        // Start on each behaviour not yet started, Update on each, physics, then the frame's destroys and scene load.
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds;
            Input.NextFrame();
            var behaviours = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var behaviour in behaviours)
            {
                if (started.Add(behaviour))
                {
                    Call(behaviour, "Start");
                }
            }
            foreach (var behaviour in behaviours)
            {
                if (behaviour.gameObject.activeInHierarchy)
                {
                    Call(behaviour, "Update");
                }
            }
            Physics(seconds);
            objects.RemoveAll(destroyed.Contains);
            destroyed.Clear();
            if (sceneToLoad != null)
            {
                LoadScene(sceneToLoad);
            }
        }

        // Rigidbodies fall; colliders that start to overlap tell each behaviour on either object.
        static void Physics(float seconds)
        {
            var onScreen = objects.Where(o => o.activeInHierarchy).ToList();
            foreach (var body in onScreen.Select(o => o.GetComponent<Rigidbody>()).Where(b => b != null))
            {
                body.velocity.y += gravity * seconds;
                body.transform.position += body.velocity * seconds;
            }
            var colliders = onScreen.Select(o => o.GetComponent<Collider>()).Where(c => c != null).ToList();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var pair = (colliders[i], colliders[j]);
                    if (!Overlap(colliders[i], colliders[j]))
                    {
                        touching.Remove(pair);
                    }
                    else if (touching.Add(pair))
                    {
                        Trigger(colliders[i], colliders[j]);
                        Trigger(colliders[j], colliders[i]);
                    }
                }
            }
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 p = a.transform.position - b.transform.position;
            return Math.Abs(p.x) * 2 < a.size.x + b.size.x && Math.Abs(p.y) * 2 < a.size.y + b.size.y;
        }

        static void Trigger(Collider self, Collider other)
        {
            foreach (var behaviour in self.gameObject.components.OfType<MonoBehaviour>())
            {
                Call(behaviour, "OnTriggerEnter", other);
            }
        }

        static void Call(MonoBehaviour behaviour, string method, params object[] args)
        {
            behaviour.GetType().GetMethod(method, anyMethod)?.Invoke(behaviour, args);
        }
    }
}
