// Stand-in for the Unity player loop: the running scene, its messages (Awake, OnEnable, Start,
// Update), coroutines, audio, downloads, triggers and scene loads, stepped one frame at a time by
// the host program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Action> nextFrame = new List<Action>();
        internal static readonly List<WWW> downloads = new List<WWW>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        private static readonly List<Object> doomed = new List<Object>();
        private static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static bool building;

        /// <summary>Where the game's and the stand-ins' lines go.</summary>
        public static TextWriter output = Console.Out;

        /// <summary>Raised on Reset, for stand-ins that keep a device-wide instance.</summary>
        internal static event Action resetting;

        /// <summary>Set by Application.Quit; the host stops its loop.</summary>
        public static bool quitRequested;

        /// <summary>Builds each scene by name, for SceneManager.LoadSceneAsync.</summary>
        public static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();

        public static IEnumerable<GameObject> Roots
        {
            get { return roots.ToArray(); }
        }

        public static void Log(string line)
        {
            output.WriteLine(line);
        }

        /// <summary>Prints what a script threw, as Unity logs it and goes on.</summary>
        public static void Report(Exception e)
        {
            if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
            Log("Exception: " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        /// <summary>Empties the scene and the clock: a fresh start of the player.</summary>
        public static void Reset()
        {
            foreach (GameObject go in roots.ToArray()) Object.DestroyNow(go);
            roots.Clear();
            doomed.Clear();
            coroutines.Clear();
            nextFrame.Clear();
            downloads.Clear();
            loads.Clear();
            touching.Clear();
            quitRequested = false;
            Time.Reset();
            Input.Reset();
            resetting?.Invoke();
        }

        /// <summary>
        /// Runs a scene's builder the way Unity loads a scene: every object is made first, then the
        /// ones that are active get Awake and OnEnable. Objects passed to Asset are prefabs: they
        /// stay out of the scene and get no messages until instantiated.
        /// </summary>
        public static void BuildScene(Action build)
        {
            building = true;
            try
            {
                build();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in roots.ToArray()) Refresh(go);
        }

        public static GameObject Asset(GameObject prefab)
        {
            roots.Remove(prefab);
            return prefab;
        }

        /// <summary>Runs the action at the start of the next frame.</summary>
        internal static void Later(Action action)
        {
            nextFrame.Add(action);
        }

        internal static void AddRoot(GameObject go)
        {
            if (!roots.Contains(go)) roots.Add(go);
        }

        internal static void RemoveRoot(GameObject go)
        {
            roots.Remove(go);
        }

        private static bool InScene(GameObject go)
        {
            return !go.destroyed && roots.Contains(go.transform.root.gameObject);
        }

        /// <summary>Sends Awake and OnEnable to what became active, and stops the coroutines of what did not stay so.</summary>
        internal static void Refresh(GameObject go)
        {
            if (building) return;
            bool active = InScene(go) && go.activeInHierarchy;
            if (active && !go.wasActive)
            {
                go.wasActive = true;
                foreach (Component c in go.components.ToArray()) Wake(c);
            }
            else if (!active && go.wasActive)
            {
                go.wasActive = false;
                foreach (Coroutine c in coroutines)
                {
                    if (c.owner.gameObject == go) c.done = true;
                }
            }
            foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
        }

        internal static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake", new object[0]);
            }
            Call(c, "OnEnable", new object[0]);
        }

        internal static bool Call(Component c, string name, object[] args)
        {
            var key = (c.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = c.GetType(); m == null && t != null; t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                }
                methods[key] = m;
            }
            if (m == null || c.destroyed) return false;
            try
            {
                m.Invoke(c, m.GetParameters().Length == 0 ? new object[0] : args.Length == 1 ? args : new object[] { null });
            }
            catch (Exception e)
            {
                Report(e);
            }
            return true;
        }

        private static void Walk(GameObject go, List<Component> into)
        {
            if (!go.activeSelf) return;
            into.AddRange(go.components);
            foreach (Transform child in go.transform.children) Walk(child.gameObject, into);
        }

        /// <summary>One frame: Start and Update, coroutines, audio, downloads, triggers, scene loads.</summary>
        public static void Frame()
        {
            Time.Advance();
            Input.NextFrame();
            Action[] due = nextFrame.ToArray();
            nextFrame.Clear();
            foreach (Action a in due) a();
            var live = new List<Component>();
            foreach (GameObject root in roots.ToArray()) Walk(root, live);
            foreach (Component c in live)
            {
                if (!c.started && c.awoken && !c.destroyed)
                {
                    c.started = true;
                    Call(c, "Start", new object[0]);
                }
            }
            foreach (Component c in live)
            {
                if (c.started && c.gameObject.wasActive) Call(c, "Update", new object[0]);
            }
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.Due && co.owner.gameObject.wasActive) co.Step();
            }
            coroutines.RemoveAll(co => co.done || co.owner.destroyed);
            foreach (Component c in live)
            {
                if (c is AudioSource source && c.gameObject.wasActive) source.Advance(Time.deltaTime);
            }
            foreach (WWW w in downloads.ToArray()) w.Pump();
            CheckTriggers(live.OfType<Collider2D>().Where(c => c.gameObject.wasActive).ToList());
            foreach (AsyncOperation op in loads.ToArray()) op.Advance();
            EndOfFrame();
        }

        internal static void DestroyLater(Object obj)
        {
            if (!doomed.Contains(obj)) doomed.Add(obj);
        }

        /// <summary>Carries out the destroys asked for since the last time: after each frame, and after a handler the host runs between frames.</summary>
        public static void EndOfFrame()
        {
            Object[] due = doomed.ToArray();
            doomed.Clear();
            foreach (Object obj in due) Object.DestroyNow(obj);
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / Time.deltaTime);
            for (int i = 0; i < frames && !quitRequested; i++) Frame();
        }

        /// <summary>A pair of overlapping colliders, one a trigger, that did not overlap the frame before.</summary>
        private static void CheckTriggers(List<Collider2D> colliders)
        {
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && a.Overlaps(b)) now.Add((a, b));
                }
            }
            foreach (var pair in now)
            {
                if (touching.Contains(pair)) continue;
                pair.Item1.gameObject.SendMessage("OnTriggerEnter2D", pair.Item2);
                pair.Item2.gameObject.SendMessage("OnTriggerEnter2D", pair.Item1);
            }
            touching.Clear();
            touching.UnionWith(now);
        }

        /// <summary>Loads the named scene: the current objects go and the scene's builder makes the new ones.</summary>
        internal static void SwitchScene(string name)
        {
            foreach (GameObject go in roots.ToArray()) Object.DestroyNow(go);
            if (sceneBuilders.TryGetValue(name, out Action build))
            {
                Log("scene: " + name);
                BuildScene(build);
            }
            else
            {
                Log("scene: " + name + " (this game has no such scene: empty)");
            }
        }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; } = 1f / 60f;
        public static float smoothDeltaTime => deltaTime;
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            time = frameCount * deltaTime;
        }

        internal static void Reset()
        {
            frameCount = 0;
            time = 0;
        }
    }
}
