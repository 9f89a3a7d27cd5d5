// Stand-in for the Unity player loop: the host (the start, or a test) registers scene builders,
// loads a scene and steps frames; scripts get Unity's messages in Unity's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static float frameTime = 1f / 60f;
        /// <summary>Every line printed since the last reset.</summary>
        public static readonly List<string> Output = new List<string>();
        public static string sceneName = "";
        internal static bool building, tap;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<(MonoBehaviour mb, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(MonoBehaviour mb, IEnumerator routine, float due)> coroutines = new List<(MonoBehaviour, IEnumerator, float)>();
        static readonly List<(Action action, int frame)> later = new List<(Action, int)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<long> touching = new HashSet<long>();
        static string pendingScene;
        static int frame;

        public static void Register(string name, Action build) => scenes[name] = build;

        /// <summary>Drops every object, timer and SDK state, as a fresh start of the app.</summary>
        public static void Reset(bool clearPrefs = true)
        {
            foreach (GameObject g in objects.ToArray())
                Kill(g);
            destroyQueue.Clear(); invokes.Clear(); coroutines.Clear(); later.Clear(); Output.Clear();
            touching = new HashSet<long>();
            pendingScene = null; sceneName = ""; Time.time = 0; tap = false;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            AudioListener.volume = 1;
            iTween.tweens.Clear();
            GoogleMobileAds.Api.RewardBasedVideoAd.instance = null;
            Facebook.Unity.FB.IsLoggedIn = false;
            if (clearPrefs)
                PlayerPrefs.DeleteAll();
        }

        public static void Print(string line)
        {
            Output.Add(line);
            Console.WriteLine(line);
        }

        /// <summary>A prefab: an object outside the scene that Instantiate copies.</summary>
        public static GameObject Prefab(string name) => new GameObject(name) { asset = true };

        public static IEnumerable<GameObject> ActiveObjects() => objects.Where(g => g.activeInHierarchy).ToArray();

        /// <summary>A scene object by name, an active one first, else an inactive one.</summary>
        public static GameObject Find(string name) =>
            objects.Where(g => g.name == name && !Root(g).asset).OrderBy(g => !g.activeInHierarchy).FirstOrDefault();

        internal static IEnumerable<MonoBehaviour> Behaviours() =>
            ActiveObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(mb => !mb.destroyed).ToArray();

        internal static GameObject Root(GameObject g) => g.transform.parent == null ? g : Root(g.transform.parent.gameObject);

        /// <summary>Loads a scene at once: the old scene's objects go, DontDestroyOnLoad ones stay.</summary>
        public static void Load(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded");
                return;
            }
            foreach (GameObject g in objects.ToArray())
                if (!Root(g).persistent)
                    Kill(g);
            sceneName = name;
            int first = objects.Count;
            building = true;
            try { build(); } finally { building = false; }
            foreach (GameObject g in objects.Skip(first).Where(g => g.transform.parent == null).ToArray())
                Awaken(g);
            // What the new scene's Awake destroyed is gone before its first frame.
            KillDestroyed();
        }

        static void KillDestroyed()
        {
            foreach (Object o in destroyQueue.ToArray())
                Kill(o);
            destroyQueue.Clear();
        }

        internal static void LoadLater(string name) => pendingScene = name;

        /// <summary>
        /// Unity runs FixedUpdate and physics on their own fixed clock, which can tick zero or
        /// several times per frame. This stub runs each of them exactly once per Step, at
        /// frameTime.
        /// </summary>
        public static void Step()
        {
            frame++;
            Time.deltaTime = frameTime;
            Time.time += frameTime;
            IEnumerable<MonoBehaviour> live = Behaviours();
            foreach (MonoBehaviour mb in live)
                if (Runs(mb) && !mb.started)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            foreach (MonoBehaviour mb in live)
                if (Runs(mb)) Call(mb, "FixedUpdate");
            Physics();
            foreach (MonoBehaviour mb in live)
                if (Runs(mb)) Call(mb, "Update");
            Timers();
            iTween.Tick(frameTime);
            KillDestroyed();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                Load(name);
            }
        }

        /// <summary>Lets game time pass, frame by frame.</summary>
        public static void Wait(float seconds)
        {
            for (float t = 0; t < seconds - frameTime / 2; t += frameTime)
                Step();
        }

        /// <summary>A touch of the screen for one frame.</summary>
        public static void Tap()
        {
            tap = true;
            Step();
            tap = false;
        }

        public static void Pause(bool paused) => Send("OnApplicationPause", paused);
        public static void Quit() => Send("OnApplicationQuit", null);

        static void Send(string message, object arg)
        {
            foreach (MonoBehaviour mb in Behaviours())
                Call(mb, message, arg);
        }

        static bool Runs(MonoBehaviour mb) => !mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy;

        internal static void Later(Action action) => later.Add((action, frame));

        static void Timers()
        {
            foreach (var inv in invokes.Where(i => i.due <= Time.time + 1e-4f).ToArray())
            {
                invokes.Remove(inv);
                if (!inv.mb.destroyed)
                    Call(inv.mb, inv.method);
            }
            foreach (var co in coroutines.Where(c => c.due <= Time.time + 1e-4f).ToArray())
            {
                coroutines.Remove(co);
                if (!co.mb.destroyed && co.mb.gameObject.activeInHierarchy)
                    Resume(co.mb, co.routine);
            }
            foreach (var l in later.Where(l => l.frame < frame).ToArray())
            {
                later.Remove(l);
                try { l.action(); }
                catch (Exception e) { LogException(e); }
            }
        }

        /// <summary>Runs a coroutine up to its next yield.</summary>
        internal static void Resume(MonoBehaviour mb, IEnumerator routine)
        {
            try
            {
                // Unlike Unity, only WaitForSeconds is honoured here. Any other yielded value, a
                // nested coroutine or WaitForEndOfFrame included, resumes on the next Step instead
                // of waiting for it.
                if (routine.MoveNext())
                    coroutines.Add((mb, routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : frameTime / 2)));
            }
            catch (Exception e)
            {
                LogException(e);
            }
        }

        /// <summary>Awake (once) and OnEnable for every script of an object that has become active.</summary>
        internal static void Awaken(GameObject g)
        {
            if (building || !g.activeInHierarchy)
                return;
            foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray())
                Wake(mb);
            foreach (Transform child in g.transform.children.ToArray())
                Awaken(child.gameObject);
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.gameObject.activeInHierarchy)
                return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
                Call(mb, "OnEnable");
        }

        /// <summary>Calls a script's method by name; an exception in it is logged and play goes on.</summary>
        internal static bool Call(MonoBehaviour mb, string name, object arg = null)
        {
            Type type = mb.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
                methods[(type, name)] = method;
            }
            if (method == null)
                return false;
            try
            {
                method.Invoke(mb, method.GetParameters().Length == 1 ? new[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
            }
            return true;
        }

        public static void LogException(Exception e) =>
            Print(e.GetType().Name + ": " + e.Message + " (at " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim().Substring(3) + ")");

        /// <summary>Copies an object with its children and components; the copy keeps its local place under parent.</summary>
        internal static GameObject Clone(GameObject original, Transform parent, bool wake)
        {
            GameObject copy = new GameObject(wake ? original.name + "(Clone)" : original.name) { tag = original.tag };
            copy.transform.SetParent(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            // Unity's Instantiate copies the whole rotation, but this stub keeps only the z angle
            // and sets x and y to 0.
            copy.transform.eulerAngles = new Vector3(0, 0, original.transform.eulerAngles.z);
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                Component cc = (Component)c.Copy();
                cc.gameObject = copy;
                if (cc is MonoBehaviour mb)
                    mb.awoken = mb.started = false;
                copy.components.Add(cc);
            }
            foreach (Transform child in original.transform.children.ToArray())
                Clone(child.gameObject, copy.transform, false);
            copy.SetActive(original.activeSelf);
            if (wake)
                Awaken(copy);
            return copy;
        }

        static void Kill(Object o)
        {
            if (o.destroyed)
                return;
            if (o is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToArray())
                    Kill(child.gameObject);
                foreach (Component c in g.components)
                    c.destroyed = true;
                g.destroyed = true;
                g.transform.SetParent(null);
                objects.Remove(g);
            }
            else if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        /// <summary>Moves bodies by gravity and velocity, then sends OnTriggerEnter2D for each pair that begins to overlap.</summary>
        static void Physics()
        {
            // Dynamic bodies fall and move here, but unlike Unity they never push one another
            // apart.
            foreach (Rigidbody2D rb in ActiveObjects().SelectMany(g => g.components.OfType<Rigidbody2D>()).ToArray())
            {
                if (rb.bodyType == RigidbodyType2D.Dynamic)
                    rb.velocity = rb.velocity + new Vector2(0, -9.81f * rb.gravityScale * frameTime);
                if (rb.bodyType != RigidbodyType2D.Static)
                    rb.transform.position = rb.transform.position + new Vector3(rb.velocity.x * frameTime, rb.velocity.y * frameTime, 0);
            }
            // Unity sends trigger messages only when one of the pair has a Rigidbody2D, and it
            // uses each collider's real shape. This stub treats every Collider2D as a circle of
            // its radius, needs no body, and sends only OnTriggerEnter2D, never the Exit or Stay
            // messages.
            Collider2D[] colliders = ActiveObjects().SelectMany(g => g.components.OfType<Collider2D>()).ToArray();
            HashSet<long> now = new HashSet<long>();
            List<(Collider2D, Collider2D)> enters = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Vector3 d = a.transform.position - b.transform.position;
                    if ((!a.isTrigger && !b.isTrigger) || d.x * d.x + d.y * d.y >= (a.radius + b.radius) * (a.radius + b.radius))
                        continue;
                    long key = (long)Math.Min(a.id, b.id) << 32 | (uint)Math.Max(a.id, b.id);
                    now.Add(key);
                    if (!touching.Contains(key))
                        enters.Add((a, b));
                }
            touching = now;
            foreach ((Collider2D a, Collider2D b) in enters)
            {
                foreach (MonoBehaviour mb in a.gameObject.components.OfType<MonoBehaviour>().ToArray())
                    Call(mb, "OnTriggerEnter2D", b);
                foreach (MonoBehaviour mb in b.gameObject.components.OfType<MonoBehaviour>().ToArray())
                    Call(mb, "OnTriggerEnter2D", a);
            }
        }
    }
}
