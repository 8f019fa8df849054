// Stand-in for the Unity player loop and scene loading (UnityEngine.SceneManagement): the build's scenes are
// builders given by the start; each frame loads, wakes, starts and updates the objects, then runs Invokes and
// coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameRate = 50;
        public static Action[] Scenes; // one builder per build index: it makes that scene's objects
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<KeyValuePair<MonoBehaviour, IEnumerator>> routines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
        static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
        static int sceneToLoad = -1;
        static AsyncOperation loading;

        internal class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float due;
        }

        public static IEnumerable<GameObject> Roots { get { return objects.Where(o => o.transform.parent == null).ToList(); } }

        public static void Start(int buildIndex) // clears every object, kept ones too, and loads the scene
        {
            foreach (GameObject o in objects) o.destroyed = true;
            objects.Clear();
            invokes.Clear();
            routines.Clear();
            sceneToLoad = -1;
            Time.time = 0;
            Time.timeScale = 1;
            Scenes[buildIndex]();
        }

        internal static AsyncOperation Load(int buildIndex)
        {
            sceneToLoad = buildIndex;
            return loading = new AsyncOperation();
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * FrameRate); i++) Step(1 / FrameRate);
        }

        public static void Step(float dt)
        {
            // smoothDeltaTime simply equals deltaTime here, unlike Unity, where it is smoothed
            // over recent frames.
            Time.deltaTime = Time.smoothDeltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            List<KeyValuePair<MonoBehaviour, IEnumerator>> resumed = routines.ToList(); // not those started in this frame
            int loaded = sceneToLoad;
            if (loaded >= 0)
            {
                sceneToLoad = -1;
                foreach (GameObject o in Roots) if (!o.kept) Object.Destroy(o);
                Scenes[loaded]();
                loading.isDone = true;
                loading.progress = 1;
            }
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.awake || b.Dead || !b.gameObject.activeInHierarchy) continue;
                b.awake = true;
                Call(b, "Awake");
                if (!b.Dead && b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnEnable"); // not when Awake switched it off
            }
            if (loaded >= 0) foreach (MonoBehaviour b in Behaviours()) if (!b.Dead) Call(b, "OnLevelWasLoaded", loaded);
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.started || !Running(b)) continue;
                b.started = true;
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in Behaviours()) if (b.started && Running(b)) Call(b, "Update");
            foreach (Invocation i in invokes.Where(i => i.due <= Time.time).ToList())
            {
                invokes.Remove(i);
                // A method name the target lacks is skipped silently here, whereas Unity's Invoke
                // logs an error for it.
                if (!i.target.Dead) Call(i.target, i.method);
            }
            foreach (KeyValuePair<MonoBehaviour, IEnumerator> r in resumed)
            {
                // Every yielded value waits exactly one frame here, unlike Unity, where
                // WaitForSeconds, for example, waits that many seconds.
                if (r.Key.Dead || !r.Key.gameObject.activeInHierarchy || !r.Value.MoveNext()) routines.Remove(r);
            }
        }

        static bool Running(Behaviour b) { return !b.Dead && b.awake && b.enabled && b.gameObject.activeInHierarchy; }

        static List<MonoBehaviour> Behaviours() { return objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList(); }

        internal static bool Call(Component target, string name, params object[] args) // a message, found by name, private ones too
        {
            Tuple<Type, string> key = Tuple.Create(target.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                methods[key] = method = target.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            }
            if (method == null) return false;
            method.Invoke(target, method.GetParameters().Length == 0 ? null : args); // the parameters may be left out
            return true;
        }
    }

    public class AsyncOperation
    {
        public bool isDone;
        public float progress;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Engine.Load(sceneBuildIndex); }
    }
}
