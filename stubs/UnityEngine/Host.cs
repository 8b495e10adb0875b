// Stand-in for the Unity player loop and scene manager (not Unity itself): calls the scripts'
// lifecycle methods by reflection, runs coroutines on scaled time and loads the scenes that the
// host lists. Host is the stand-in's own: the calls a host makes in place of Unity's player.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        // The build settings: each scene's name and the callback that builds it.
        public static readonly List<(string name, Action build)> scenes = new List<(string name, Action build)>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static int activeScene = -1, pendingScene = -1, frameCount;
        internal static double time;
        static bool loading;

        // The objects of the loaded scene, active or not.
        public static IEnumerable<GameObject> Objects
        {
            get { return objects.Where(g => !Root(g).asset).ToList(); }
        }

        public static void Prefab(GameObject go)
        {
            go.asset = true;
            Sync(go);
        }

        // One frame: a pending scene load, then Start, Update and the coroutines that are due.
        public static void Frame(float seconds = 0.02f)
        {
            if (pendingScene >= 0) Load();
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            frameCount++;
            var live = objects.SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabledNow).ToList();
            foreach (MonoBehaviour b in live)
            {
                if (b.enabledNow && !b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (MonoBehaviour b in live)
            {
                if (b.enabledNow && b.started) Call(b, "Update");
            }
            foreach (Coroutine c in routines.ToList())
            {
                if (routines.Contains(c) && c.frame < frameCount && time >= c.wake - 1e-6) Step(c);
            }
        }

        static void Load()
        {
            Kill(objects.ToList());
            activeScene = pendingScene;
            pendingScene = -1;
            loading = true;
            try
            {
                scenes[activeScene].build();
            }
            finally
            {
                loading = false;
            }
            foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToList()) Sync(go);
        }

        static GameObject Root(GameObject go)
        {
            return go.transform.parent == null ? go : Root(go.transform.parent.gameObject);
        }

        // Brings each behaviour under go in line with activeInHierarchy: Awake once, then OnEnable,
        // or OnDisable. The flag has already changed when they run.
        internal static void Sync(GameObject go)
        {
            if (loading || go.destroyed) return;
            bool on = go.activeInHierarchy;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (b.enabledNow == on) continue;
                b.enabledNow = on;
                if (on)
                {
                    if (!b.awoken)
                    {
                        b.awoken = true;
                        Call(b, "Awake");
                    }
                    Call(b, "OnEnable");
                }
                else
                {
                    routines.RemoveAll(r => ReferenceEquals(r.owner, b));
                    Call(b, "OnDisable");
                }
            }
            foreach (Transform child in go.transform.children.ToList()) Sync(child.gameObject);
        }

        internal static void Kill(List<GameObject> gos)
        {
            objects.RemoveAll(gos.Contains);
            foreach (GameObject go in gos)
            {
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>())
                {
                    routines.RemoveAll(r => ReferenceEquals(r.owner, b));
                    if (b.enabledNow)
                    {
                        b.enabledNow = false;
                        Call(b, "OnDisable");
                    }
                    if (b.awoken) Call(b, "OnDestroy");
                }
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
        }

        // Runs a coroutine to its next yield: null waits a frame, WaitForSeconds scaled time.
        internal static void Step(Coroutine c)
        {
            routines.Remove(c);
            if (!c.routine.MoveNext()) return;
            c.frame = frameCount;
            c.wake = time + (c.routine.Current is WaitForSeconds w ? w.seconds : 0);
            routines.Add(c);
        }

        static void Call(MonoBehaviour b, string method)
        {
            for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null)
                {
                    try
                    {
                        m.Invoke(b, null);
                    }
                    catch (TargetInvocationException e)
                    {
                        ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    }
                    return;
                }
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;

        public static float deltaTime { get; internal set; }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        public static void LoadLevel(int index)
        {
            SceneManager.LoadScene(index);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static int sceneCountInBuildSettings
        {
            get { return Host.scenes.Count; }
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = Host.activeScene };
        }

        // Loads at the next frame, as Unity does.
        public static void LoadScene(int sceneBuildIndex)
        {
            Host.pendingScene = sceneBuildIndex;
        }

        public static void LoadScene(string sceneName)
        {
            LoadScene(Host.scenes.FindIndex(s => s.name == sceneName));
        }
    }
}
