/*
 * Stand-in for the Unity engine: the player loop and scene loading. Engine is the host's side:
 * it registers the scene builders, runs frames and clears the world; a frame runs the due Start
 * calls, Update, coroutines, Invoke calls and a pending scene activation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Pending
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public Pending(MonoBehaviour owner, string method, float due) { this.owner = owner; this.method = method; this.due = due; }
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Pending> invokes = new List<Pending>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static Dictionary<string, int> indexes = new Dictionary<string, int>();
        internal static AsyncOperation loading;

        /// <summary>Every line that Debug wrote since the last Reset.</summary>
        public static List<string> Log = new List<string>();
        /// <summary>Every address that Application.OpenURL opened since the last Reset.</summary>
        public static List<string> OpenedUrls = new List<string>();
        /// <summary>Whether the pointer is over a UI element (EventSystem.RaycastAll hits it).</summary>
        public static bool PointerOverUI;
        public static RuntimePlatform Platform = RuntimePlatform.Android;
        /// <summary>Seconds that an asynchronous scene load takes before it can activate.</summary>
        public static float LoadSeconds;
        public static float FrameStep = 0.02f;

        public static void AddScene(int buildIndex, string name, Action build)
        {
            builders[buildIndex] = build;
            indexes[name] = buildIndex;
        }

        /// <summary>Destroys every object, the kept ones too, and clears time, prefs and logs.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) go.DestroyTree();
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            loading = null;
            SceneManager.active = new Scene(-1, string.Empty);
            SceneManager.sceneLoaded = null;
            Time.time = 0;
            PlayerPrefs.DeleteAll();
            Log.Clear();
            OpenedUrls.Clear();
            PointerOverUI = false;
            Platform = RuntimePlatform.Android;
            LoadSeconds = 0;
        }

        public static void Frame()
        {
            foreach (Behaviour b in Live().ToArray())
            {
                if (b.startCalled || b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy) continue;
                b.startCalled = true;
                Send(b, "Start");
            }
            foreach (Behaviour b in Live().Where(b => b.startCalled).ToArray())
                if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy) Send(b, "Update");
            foreach (Pending p in invokes.Where(p => p.due <= Time.time).ToArray())
            {
                invokes.Remove(p);
                if (p.owner != null) Send(p.owner, p.method);
            }
            foreach (Coroutine c in coroutines.ToArray()) Step(c);
            if (loading != null && loading.allowSceneActivation && Time.time >= loading.readyAt)
            {
                AsyncOperation op = loading;
                loading = null;
                SceneManager.Load(op.buildIndex);
                op.isDone = true;
            }
            // Time advances by the fixed FrameStep on each frame, 0.02 seconds by default, however
            // much real time passes. In Unity, Time.time follows the real duration of the frames.
            Time.time += FrameStep;
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Frame();
        }

        /// <summary>Runs frames until the condition holds, waiting for downloads; false on time-out.</summary>
        public static bool RunUntil(Func<bool> condition, int timeoutMs = 5000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!condition())
            {
                if (DateTime.Now > end) return false;
                Frame();
                Thread.Sleep(1);
            }
            return true;
        }

        static IEnumerable<Behaviour> Live()
        {
            return objects.ToArray().SelectMany(go => go.components.OfType<Behaviour>());
        }

        internal static int IndexOf(string sceneName)
        {
            return indexes[sceneName];
        }

        internal static string NameOf(int buildIndex)
        {
            return indexes.First(pair => pair.Value == buildIndex).Key;
        }

        internal static void Build(int buildIndex)
        {
            builders[buildIndex]();
        }

        static Dictionary<(Type, string, bool), MethodInfo> messages = new Dictionary<(Type, string, bool), MethodInfo>();

        // The message's method on the class or its nearest base class, looked up once per class.
        static MethodInfo FindMessage(Type type, string methodName, bool withValue)
        {
            MethodInfo m;
            if (messages.TryGetValue((type, methodName, withValue), out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == methodName && x.GetParameters().Length <= 1)
                    .OrderByDescending(x => x.GetParameters().Length == (withValue ? 1 : 0))
                    .FirstOrDefault();
            }
            messages[(type, methodName, withValue)] = m;
            return m;
        }

        internal static void Send(Component target, string methodName, object value = null)
        {
            MethodInfo m = FindMessage(target.GetType(), methodName, value != null);
            if (m == null) return;
            try
            {
                object result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
                IEnumerator routine = result as IEnumerator;
                if (routine != null) StartCoroutine((MonoBehaviour)target, routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine(owner, routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            if (c.owner == null)
            {
                Finish(c);
                return;
            }
            // A coroutine whose object is inactive is only paused here and resumes once the object
            // is active again. Unity instead stops every coroutine on a GameObject when that
            // GameObject is deactivated.
            if (!c.owner.gameObject.activeInHierarchy) return;
            while (c.stack.Count > 0)
            {
                if (!Ready(c.waiting)) return;
                c.waiting = null;
                IEnumerator top = c.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(c);
                    return;
                }
                if (!more)
                {
                    c.stack.Pop();
                    continue;
                }
                object current = top.Current;
                IEnumerator nested = current as IEnumerator;
                if (nested != null) c.stack.Push(nested);
                else
                {
                    WaitForSecondsRealtime wait = current as WaitForSecondsRealtime;
                    // WaitForSecondsRealtime waits on the simulated Time.time here, so it ends
                    // after enough Frame calls rather than after real seconds as in Unity.
                    c.waiting = wait != null ? (object)(Time.time + wait.seconds) : current;
                    if (current == null || wait != null) return;
                }
            }
            Finish(c);
        }

        static void Finish(Coroutine c)
        {
            c.done = true;
            coroutines.Remove(c);
        }

        static bool Ready(object waiting)
        {
            if (waiting == null) return true;
            if (waiting is float) return Time.time >= (float)waiting;
            if (waiting is WWW) return ((WWW)waiting).isDone;
            if (waiting is AsyncOperation) return ((AsyncOperation)waiting).isDone;
            if (waiting is Coroutine) return ((Coroutine)waiting).done;
            return true;
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waiting;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }
    }

    public class WaitForSecondsRealtime
    {
        internal float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int buildIndex;
        internal float readyAt;
        public bool allowSceneActivation = true;
        public bool isDone { get; internal set; }
    }

    public static class Time
    {
        public static float time { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public Scene(int buildIndex, string name) : this() { this.buildIndex = buildIndex; this.name = name; }
        public int buildIndex { get; private set; }
        public string name { get; private set; }
    }

    public static class SceneManager
    {
        internal static Scene active = new Scene(-1, string.Empty);
        public static UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return active; }

        /// <summary>
        /// Both LoadScene overloads destroy the old objects and build the new scene inside the
        /// call. Unity finishes a LoadScene only on the next frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) { Load(sceneBuildIndex); }
        public static void LoadScene(string sceneName) { Load(Engine.IndexOf(sceneName)); }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(Engine.IndexOf(sceneName)); }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            AsyncOperation op = new AsyncOperation();
            op.buildIndex = sceneBuildIndex;
            op.readyAt = Time.time + Engine.LoadSeconds;
            Engine.loading = op;
            return op;
        }

        internal static void Load(int buildIndex)
        {
            foreach (GameObject go in Engine.objects.ToArray())
                if (go.transform.parent == null && !go.keep && !go.destroyed) go.DestroyTree();
            active = new Scene(buildIndex, Engine.NameOf(buildIndex));
            Engine.Build(buildIndex);
            if (sceneLoaded != null) sceneLoaded(active, LoadSceneMode.Single);
        }
    }
}
