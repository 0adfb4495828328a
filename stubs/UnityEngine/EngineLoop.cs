// Stand-in for the Unity engine's player loop: the frame step the host drives, life-cycle calls
// by name, Invoke, coroutines, scaled time and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class EngineLoop
    {
        class Timer { public MonoBehaviour owner; public double due; public int frame; public Action run; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly HashSet<Component> started = new HashSet<Component>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string pendingScene;
        internal static string activeScene = "";
        internal static double time;

        // Stand-in only: the objects of the scene, in the order they were made.
        public static IEnumerable<GameObject> SceneObjects { get { return objects.Where(g => g).ToArray(); } }

        // Stand-in only: the host registers what a scene holds under the scene's name.
        public static void RegisterScene(string sceneName, Action build) { builders[sceneName] = build; }

        // Stand-in only: one frame of dt seconds: a requested scene load, Start, Update, due
        // Invokes and coroutines, LateUpdate.
        public static void Step(float dt)
        {
            if (pendingScene != null) LoadPendingScene();
            Time.frameCount++;
            Time.deltaTime = dt * Time.timeScale;
            time += Time.deltaTime;
            var behaviours = objects.ToArray().SelectMany(g => g.components.ToArray()).OfType<Behaviour>().ToArray();
            foreach (var b in behaviours)
            {
                if (Running(b) && started.Add(b)) Call(b, "Start");
            }
            foreach (var b in behaviours) if (Running(b) && started.Contains(b)) Call(b, "Update");
            foreach (var timer in timers.ToArray())
            {
                if (timer.frame >= Time.frameCount || timer.due > time + 1e-6) continue;
                timers.Remove(timer);
                if (timer.owner) Guard(timer.run);
            }
            foreach (var b in behaviours) if (Running(b) && started.Contains(b)) Call(b, "LateUpdate");
        }

        // Stand-in only: a collider enters (or leaves) the trigger on target.
        public static void Trigger(GameObject target, Collider other, bool enter)
        {
            if (!target || !target.activeInHierarchy) return;
            foreach (var c in target.components.ToArray()) Call(c, enter ? "OnTriggerEnter" : "OnTriggerExit", other);
        }

        static bool Running(Behaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

        static void LoadPendingScene()
        {
            string sceneName = pendingScene;
            pendingScene = null;
            foreach (var g in objects.ToArray()) if (g && g.transform.parent == null) Object.Destroy(g);
            objects.Clear();
            timers.Clear();
            started.Clear();
            EventSystems.EventSystem.current.SetSelectedGameObject(null);
            activeScene = sceneName;
            RenderSettings.skybox = null;   // each scene brings its own
            if (builders.TryGetValue(sceneName, out var build)) build();
        }

        internal static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            if (c is Behaviour b && b.enabled) Call(c, "OnEnable");
        }

        // Calls a life-cycle or invoked method by name, public or private; an exception is
        // printed and the frame goes on, as in the engine.
        internal static void Call(Component c, string methodName, params object[] args)
        {
            var key = (c.GetType(), methodName);
            if (!methods.TryGetValue(key, out var method))
            {
                for (var t = c.GetType(); method == null && t != typeof(Component); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
                }
                methods[key] = method;
            }
            if (method == null) return;
            Guard(() =>
            {
                try
                {
                    object result = method.Invoke(c, args);
                    if (result is IEnumerator routine && c is MonoBehaviour owner) Advance(owner, routine);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            });
        }

        internal static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
        }

        internal static void Schedule(MonoBehaviour owner, float delay, Action run)
        {
            timers.Add(new Timer { owner = owner, due = time + delay, frame = Time.frameCount, run = run });
        }

        // Runs a coroutine to its next yield; WaitForSeconds waits in scaled time, anything else
        // waits one frame. A destroyed owner ends it.
        internal static void Advance(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner) return;
            bool more = false;
            Guard(() => more = routine.MoveNext());
            if (!more) return;
            float wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
            Schedule(owner, wait, () => Advance(owner, routine));
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
        public static int frameCount;
        public static float time { get { return (float)EngineLoop.time; } }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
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
        // The load takes effect at the next frame, as in the engine.
        public static void LoadScene(string sceneName) { EngineLoop.pendingScene = sceneName; }
        public static Scene GetActiveScene() { return new Scene { name = EngineLoop.activeScene }; }
    }
}
