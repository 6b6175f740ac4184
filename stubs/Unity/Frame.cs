// Part of a plain stand-in for the Unity engine, written for this project; it is not the engine.
// The frame loop, lifecycle calls, coroutines, time, scenes and the hosting API (EngineHost).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<MonoBehaviour> pendingStarts = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();
        internal static bool building;
        static HashSet<string> pressedNext = new HashSet<string>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string pendingScene;
        static AsyncOperation pendingOp;

        public static float FrameStep { get; set; } = 0.02f;
        public static float AsyncLoadSeconds { get; set; } = 2f;
        public static Vector3 MousePosition { get; set; }
        public static bool QuitRequested { get; set; }
        public static string ActiveScene { get; private set; } = "";
        public static readonly List<string> Messages = new List<string>();
        public static event Action<string> Logged;
        public static Action<AudioSource> SoundStarted { get; set; }

        public static IEnumerable<GameObject> AllObjects
            => objects.Where(o => !o.destroyed && !o.transform.root.gameObject.isPrefab).ToArray();

        public static void Log(string message)
        {
            Messages.Add(message);
            Logged?.Invoke(message);
        }

        // A script's exception, logged as the engine logs one and play goes on: where, the message, its first frame.
        public static void LogException(string where, Exception e)
            => Log(where + ": " + e.Message + " " + (e.StackTrace ?? "").Split('\n')[0].Trim());

        public static void RegisterScene(string name, Action builder) => scenes[name] = builder;

        // True while a scene load is pending or a clip that ends is playing.
        public static bool Busy
            => pendingScene != null || components.Any(c => !c.destroyed && (c is Animation a && a.Busy || c is Animator m && m.Busy));
        public static void LoadScene(string name) => Load(name, null);
        public static void Press(string button) => pressedNext.Add(button);

        public static void HoldKey(KeyCode k, bool down)
        {
            if (down) heldKeys.Add(k); else heldKeys.Remove(k);
        }

        public static void Seed(int seed) => Random.rng = new System.Random(seed);

        // Turns a root object into a prefab asset: outside the scene (never active in the hierarchy, so
        // no lifecycle calls, not found, not unloaded), cloned by Instantiate as an active object.
        // Mark it before adding behaviours, or their Awake runs.
        public static void MakePrefab(GameObject root)
        {
            root.isPrefab = true;
            Lifecycle.Refresh(root);
        }

        public static void Step(int frames)
        {
            for (int i = 0; i < frames; i++) Step();
        }

        public static void Step()
        {
            Time.frameCount++;
            Time.total += Time.deltaTime;
            Input.down = pressedNext;
            pressedNext = new HashSet<string>();

            RunStarts();
            // FixedUpdate runs exactly once per Step here, whereas Unity runs it zero or more
            // times a frame, as many fixed steps as the elapsed time covers.
            CallAll("FixedUpdate");
            ResumeCoroutines(true);
            CallAll("Update");
            ResumeCoroutines(false);
            foreach (var c in components.ToArray())
                if (!c.destroyed) c.Advance();
            CallAll("LateUpdate");
            // OnGUI is called once per Step here, whereas Unity calls it once per GUI event, so
            // several times a frame (layout, repaint, input).
            CallAll("OnGUI");

            Input.down = new HashSet<string>();
            while (toDestroy.Count > 0)
            {
                var list = toDestroy.ToArray();
                toDestroy.Clear();
                foreach (var o in list) DestroyNow(o);
            }
            Purge();
            if (pendingOp != null && pendingOp.elapsed < AsyncLoadSeconds)
            {
                pendingOp.elapsed += Time.unscaledDeltaTime;
                // Progress rises linearly over AsyncLoadSeconds of unscaled time and holds at 0.9,
                // and the load happens in a later Step; in Unity progress follows the real loading
                // work. With the defaults of 0.02 and 2, progress is about 0.45 after 50 Steps.
                pendingOp.progress = Math.Min(0.9f, 0.9f * pendingOp.elapsed / AsyncLoadSeconds);
            }
            else if (pendingScene != null)
            {
                string name = pendingScene;
                AsyncOperation op = pendingOp;
                pendingScene = null;
                pendingOp = null;
                Load(name, op);
            }
        }

        // Destroys everything at once and clears all engine state, for a fresh game in the same process.
        public static void Reset()
        {
            foreach (var go in objects.ToArray())
                if (go.transform.m_Parent == null) DestroyNow(go);
            objects.Clear();
            components.Clear();
            pendingStarts.Clear();
            routines.Clear();
            toDestroy.Clear();
            scenes.Clear();
            pendingScene = null;
            pendingOp = null;
            pressedNext.Clear();
            Input.down = new HashSet<string>();
            heldKeys.Clear();
            MousePosition = Vector3.zero;
            QuitRequested = false;
            Messages.Clear();
            Time.timeScale = 1f;
            Screen.SetResolution(1920, 1080, true);
            Cursor.visible = true;
            Application.systemLanguage = SystemLanguage.English;
            Time.total = 0;
            Time.frameCount = 0;
            ActiveScene = "";
        }

        internal static AsyncOperation QueueScene(string name, bool async)
        {
            pendingScene = name;
            pendingOp = async ? new AsyncOperation() : null;
            return pendingOp;
        }

        static void Load(string name, AsyncOperation op)
        {
            if (!scenes.TryGetValue(name, out Action builder))
            {
                Log("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return;
            }
            foreach (var go in objects.ToArray())
                if (!go.destroyed && go.transform.m_Parent == null && !go.keepOnLoad && !go.isPrefab) DestroyNow(go);
            Purge();
            ActiveScene = name;
            // Like a scene file: every object and reference is in place before the first Awake.
            building = true;
            try { builder(); }
            finally { building = false; }
            foreach (var go in objects.ToArray())
                if (!go.destroyed && go.transform.m_Parent == null) Lifecycle.Refresh(go);
            if (op != null)
            {
                op.progress = 1f;
                op.isDone = true;
            }
        }

        internal static void QueueDestroy(Object o)
        {
            if (!toDestroy.Contains(o)) toDestroy.Add(o);
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                if (go.activeInHierarchy)
                {
                    go.m_Active = false;
                    Lifecycle.Refresh(go);
                }
                go.transform.m_Parent?.children.Remove(go.transform);
                go.transform.m_Parent = null;
                MarkDestroyed(go);
            }
            else if (o is Component c)
            {
                // Destroying a Transform is silently ignored here, whereas Unity refuses it and
                // logs an error.
                if (c is Transform) return;
                if (c is Behaviour b && b.live) { b.live = false; b.Disabled(); }
                if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                c.destroyed = true;
                c.go.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (var c in go.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour mb) mb.StopAllCoroutines();
            }
            foreach (var child in go.transform.children) MarkDestroyed(child.gameObject);
        }

        static void Purge()
        {
            objects.RemoveAll(o => o.destroyed);
            components.RemoveAll(c => c.destroyed);
        }

        static void RunStarts()
        {
            while (true)
            {
                var ready = pendingStarts.FindAll(m => m.live || m.destroyed);
                if (ready.Count == 0) return;
                pendingStarts.RemoveAll(m => m.live || m.destroyed);
                foreach (var mb in ready)
                {
                    if (mb.destroyed) continue;
                    if (!mb.live) { pendingStarts.Add(mb); continue; }
                    mb.startQueued = false;
                    mb.started = true;
                    Lifecycle.Call(mb, "Start");
                }
            }
        }

        static void CallAll(string method)
        {
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb && mb.started && mb.live && !mb.destroyed) Lifecycle.Call(mb, method);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.go.activeInHierarchy)
            {
                Log("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine };
            owner.routines.Add(c);
            routines.Add(c);
            Resume(c);
            return c;
        }

        internal static void FinishCoroutine(Coroutine c)
        {
            c.done = true;
            routines.Remove(c);
            c.owner.routines.Remove(c);
        }

        static void Resume(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e)
            {
                Lifecycle.Report(c.owner, Lifecycle.RoutineName(c.routine), e);
                more = false;
            }
            if (c.done) return;
            if (!more) { FinishCoroutine(c); return; }
            object y = c.routine.Current;
            c.readyFrame = Time.frameCount + 1;
            c.wait = y;
            if (y is WaitForSeconds w) c.wakeAt = Time.total + w.seconds;
            else if (y is IEnumerator nested) c.wait = StartCoroutine(c.owner, nested);
        }

        static void ResumeCoroutines(bool fixedStep)
        {
            foreach (var c in routines.ToArray())
                if (!c.done && Time.frameCount >= c.readyFrame && (c.wait is WaitForFixedUpdate) == fixedStep && Ready(c)) Resume(c);
        }

        static bool Ready(Coroutine c)
        {
            switch (c.wait)
            {
                case WaitForSeconds _: return Time.total >= c.wakeAt - 1e-5;   // float steps summed fall just short
                case Coroutine child: return child.done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }
    }

    // Calls the scripts' message methods (Awake, Update, animation events...) found by name.
    static class Lifecycle
    {
        static readonly Dictionary<(Type, string), MethodInfo> plain = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static void Refresh(GameObject go)
        {
            foreach (var c in go.components.ToArray())
                if (c is Behaviour b) b.Refresh();
            foreach (var child in go.transform.children.ToArray()) Refresh(child.gameObject);
        }

        internal static void Call(MonoBehaviour mb, string name)
        {
            Type type = mb.GetType();
            if (!plain.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(name, Declared, null, Type.EmptyTypes, null);
                plain[(type, name)] = m;
            }
            if (m == null) return;
            try
            {
                // Any message method that returns an IEnumerator is started as a coroutine, Awake
                // and Update included; Unity allows this for Start but not for Awake or Update.
                if (m.Invoke(mb, null) is IEnumerator routine) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Report(mb, name, e.InnerException); }
        }

        // Like SendMessage for an animation event: every script on the object with a method of that name
        // taking nothing, or a string, int, float or AnimationEvent.
        internal static void Send(GameObject go, AnimationEvent ev)
        {
            bool received = false;
            foreach (var c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                MethodInfo m = Message(mb.GetType(), ev.functionName);
                if (m == null) continue;
                received = true;
                ParameterInfo[] ps = m.GetParameters();
                object[] args = null;
                if (ps.Length == 1)
                {
                    Type p = ps[0].ParameterType;
                    args = new object[] { p == typeof(string) ? ev.stringParameter : p == typeof(int) ? ev.intParameter
                        : p == typeof(float) ? ev.floatParameter : (object)ev };
                }
                try { m.Invoke(mb, args); }
                catch (TargetInvocationException e) { Report(mb, ev.functionName, e.InnerException); }
            }
            if (!received) EngineHost.Log("'" + ev.functionName + "' AnimationEvent has no receiver! Are you missing a component? (" + go.name + ")");
        }

        static MethodInfo Message(Type type, string name)
        {
            if (messages.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(Declared))
                {
                    if (m.Name != name) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    Type p = ps.Length == 1 ? ps[0].ParameterType : null;
                    // Only methods with no parameter, or with one string, int, float or
                    // AnimationEvent parameter, match here. Unity's animation events can also pass
                    // an Object reference, but a method that takes one finds no receiver here.
                    if (ps.Length == 0 || p == typeof(string) || p == typeof(int) || p == typeof(float) || p == typeof(AnimationEvent))
                    {
                        found = m;
                        break;
                    }
                }
            messages[(type, name)] = found;
            return found;
        }

        internal static void Report(object target, string method, Exception e) => EngineHost.LogException(target.GetType().Name + "." + method, e);

        // "<LoadSoundData>d__3" -> "LoadSoundData"
        internal static string RoutineName(IEnumerator routine)
        {
            string n = routine.GetType().Name;
            int a = n.IndexOf('<'), b = n.IndexOf('>');
            return a >= 0 && b > a ? n.Substring(a + 1, b - a - 1) : n;
        }
    }

    public static class Time
    {
        internal static double total;

        public static float timeScale { get; set; } = 1f;
        /// <summary>
        /// deltaTime is a fixed FrameStep scaled by timeScale, not a measured frame time as in
        /// Unity; with the defaults, each Step adds 0.02 to Time.time.
        /// </summary>
        public static float deltaTime => EngineHost.FrameStep * timeScale;
        public static float unscaledDeltaTime => EngineHost.FrameStep;
        public static float time => (float)total;
        public static int frameCount { get; internal set; }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal int readyFrame;
        internal double wakeAt;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public float progress { get; internal set; }
        internal float elapsed;
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => EngineHost.QueueScene(sceneName, false);
        public static AsyncOperation LoadSceneAsync(string sceneName) => EngineHost.QueueScene(sceneName, true);
        /// <summary>
        /// The returned Scene carries only its name.
        /// </summary>
        public static Scene GetActiveScene() => new Scene { name = EngineHost.ActiveScene };
    }
}
