// Stand-in for Unity's player loop: it loads scenes through the builders that example/ hands it, calls the
// scripts' messages in Unity's order each frame, and runs Invoke and coroutines on scaled time. Its public
// members are for example/ and the tests only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static string Scene { get; private set; }
        public static IReadOnlyList<GameObject> Objects => objects;
        public static IEnumerable<KeyValuePair<string, object>> Prefs => PlayerPrefs.values;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static double time;
        static readonly List<Routine> routines = new List<Routine>();
        static (string name, AsyncOperation operation)? loading;
        static int frame;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public double at;
        }

        // Destroys every object that is not kept, builds the scene and wakes it.
        public static void Load(string name)
        {
            foreach (var o in objects.Where(o => o.transform.parent == null && !o.kept).ToList()) Kill(o);
            Scene = name;
            Scenes[name]();
            Console.WriteLine("scene: " + name);
            Wake();
        }

        public static void Step()
        {
            frame++;
            Wake();
            foreach (var script in Scripts().Where(s => s.started).ToList())
                if (Runs(script)) Call(script, "Update");
            time += Time.deltaTime;
            foreach (var invoke in invokes.ToList())
            {
                if (invoke.owner.destroyed) invokes.Remove(invoke);
                else if (Due(invoke.at)) { invokes.Remove(invoke); Call(invoke.owner, invoke.method); }
            }
            foreach (var routine in routines.ToList())
                if (routine.owner.destroyed || routine.frame <= frame && Due(routine.at) && !Advance(routine)) routines.Remove(routine);
            Input.keys.Clear();
            Input.held.Clear();

            foreach (var o in doomed.ToList()) Kill(o);
            doomed.Clear();
            if (loading is var (name, operation))
            {
                loading = null;
                Load(name);
                operation.isDone = true;
            }
        }

        public static void Hold(KeyCode key) => Input.keys.Add(key);
        public static void Tap(float x, float y) => Input.held.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(x, y) });

        public static void Reset()
        {
            foreach (var o in objects.ToList()) Kill(o);
            doomed.Clear();
            invokes.Clear();
            routines.Clear();
            loading = null;
            Input.keys.Clear();
            Input.held.Clear();
            PlayerPrefs.values.Clear();
            time = 0;
            frame = 0;
            Time.timeScale = 1;
            Scene = null;
            Application.isPlaying = true;
            Advertisements.Advertisement.ready = false;
            ChartboostSDK.Chartboost.cached = false;
            admob.Admob.instance = null;
        }

        internal static AsyncOperation Request(string name)
        {
            var operation = new AsyncOperation();
            if (Scenes.ContainsKey(name)) loading = (name, operation);
            else Debug.Log($"Scene '{name}' couldn't be loaded: it is not in the build");
            return operation;
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            if (Advance(routine)) routines.Add(routine);
        }

        internal static IEnumerable<T> Live<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>());

        // Messages are found by name, private ones too. A script's exception is logged, as Unity does.
        internal static void Call(MonoBehaviour script, string method, params object[] args)
        {
            var m = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null || m.GetParameters().Length != args.Length) return;
            try { m.Invoke(script, args); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
        }

        // Awake for every script first active in the hierarchy, then Start for those that run.
        static void Wake()
        {
            for (bool woke = true; woke;)
            {
                woke = false;
                foreach (var script in Scripts().Where(s => !s.awoken && s.gameObject.activeInHierarchy).ToList())
                {
                    script.awoken = woke = true;
                    Call(script, "Awake");
                }
            }
            foreach (var script in Scripts().Where(s => s.awoken && !s.started && Runs(s)).ToList())
            {
                script.started = true;
                Call(script, "Start");
            }
        }

        static IEnumerable<MonoBehaviour> Scripts() => objects.SelectMany(o => o.GetComponents<MonoBehaviour>());
        static bool Runs(MonoBehaviour s) => !s.destroyed && s.enabled && s.gameObject.activeInHierarchy;
        static bool Due(double at) => time + 1e-6 >= at;

        // Runs a coroutine to its next yield: null waits a frame, WaitForSeconds that many scaled seconds.
        static bool Advance(Routine routine)
        {
            if (!routine.body.MoveNext()) return false;
            routine.frame = frame + 1;
            routine.at = routine.body.Current is WaitForSeconds wait ? time + wait.seconds : 0;
            return true;
        }

        /// <summary>
        /// Scripts of a killed object get no OnDisable or OnDestroy here, unlike Unity.
        /// </summary>
        static void Kill(Object obj)
        {
            if (obj is GameObject o)
            {
                foreach (var child in o.transform.children.ToList()) Kill(child.gameObject);
                o.transform.parent = null;
                objects.Remove(o);
                o.components.ForEach(c => c.destroyed = true);
            }
            else if (obj is Component c) c.gameObject.components.Remove(c);
            obj.destroyed = true;
        }
    }
}
