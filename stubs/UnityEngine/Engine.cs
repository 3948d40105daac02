// The engine stand-in's own host side (not a Unity API): what the Unity player does for the
// scripts. The host registers scenes, feeds the pad and keys for a frame and steps frames; the
// engine sends the messages (Awake, OnEnable, Start, Update, FixedUpdate, OnDisable, OnDestroy),
// runs coroutines and invokes, steps the physics and destroys at the end of the frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        public const string Persistent = "DontDestroyOnLoad";

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        private static readonly List<(Object obj, float time)> _destroyQueue = new List<(Object, float)>();
        private static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        private static readonly List<(string name, bool additive)> _loads = new List<(string, bool)>();
        private static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
        private static Dictionary<string, float> _input = new Dictionary<string, float>(), _lastInput = new Dictionary<string, float>(),
            _nextInput = new Dictionary<string, float>();
        private static float _fixedTime;
        internal static int building;
        internal static string loadingScene, activeScene = "Untitled";
        internal static readonly List<System.Threading.Tasks.Task> requests = new List<System.Threading.Tasks.Task>();

        internal sealed class Invocation
        {
            public readonly MonoBehaviour target;
            public readonly string method;
            public float time;
            public readonly float repeat;
            public Invocation(MonoBehaviour target, string method, float time, float repeat)
            {
                this.target = target; this.method = method; this.time = time; this.repeat = repeat;
            }
        }

        // ---- Host API ----

        /// <summary>Registers the code that builds a scene's objects, for SceneManager to load by name.</summary>
        public static void RegisterScene(string name, Action build) => _scenes[name] = build;

        /// <summary>Holds a key (a KeyCode name) or a pad action or axis at a value for the next frame.</summary>
        public static void Feed(string control, float value = 1f) => _nextInput[control] = value;

        /// <summary>Runs frames for the given seconds of unscaled time.</summary>
        public static void Run(float seconds, float dt = 1f / 60f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += dt) Step(dt);
        }

        /// <summary>Runs one frame.</summary>
        public static void Step(float dt = 1f / 60f)
        {
            _lastInput = _input;
            _input = _nextInput;
            _nextInput = new Dictionary<string, float>();
            Time.Advance(dt);

            List<(string name, bool additive)> loads = _loads.ToList();
            _loads.Clear();
            foreach (var (name, additive) in loads) BuildScene(name, additive);

            _fixedTime += Time.deltaTime;
            // Nothing caps the owed steps. If fixedDeltaTime is 0.02, a one-second frame runs 50
            // FixedUpdate and physics passes in a row, where Unity limits a frame's catch-up by
            // Time.maximumDeltaTime.
            while (_fixedTime >= Time.fixedDeltaTime)
            {
                _fixedTime -= Time.fixedDeltaTime;
                foreach (MonoBehaviour b in Running()) if (b.started && b.running) Send(b, "FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
            }

            foreach (MonoBehaviour b in Running()) if (!b.started && b.running) { b.started = true; Send(b, "Start"); }
            foreach (MonoBehaviour b in Running()) if (b.started && b.running) Send(b, "Update");

            foreach (Invocation i in invokes.ToList())
            {
                if (!invokes.Contains(i) || Time.time < i.time) continue;
                if (i.repeat >= 0f) i.time += Mathf.Max(i.repeat, 1e-3f); else invokes.Remove(i);
                if (i.target) Send(i.target, i.method); else invokes.Remove(i);
            }

            foreach (Coroutine c in coroutines.ToList())
                if (!c.done && c.owner && c.owner.gameObject.activeInHierarchy && c.Ready) c.Advance();
            coroutines.RemoveAll(c => c.done || !c.owner);

            foreach (var (obj, time) in _destroyQueue.ToList())
            {
                if (time > Time.time) continue;
                _destroyQueue.Remove((obj, time));
                DestroyNow(obj);
            }
        }

        /// <summary>Runs frames while a web request is in flight, and one more when the last is answered,
        /// so its coroutine goes on; gives up after the real-time timeout.</summary>
        public static void Settle(float timeoutSeconds = 5f)
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (requests.Count > 0 && clock.Elapsed.TotalSeconds < timeoutSeconds)
            {
                System.Threading.Tasks.Task.WaitAll(requests.ToArray(), 16);
                requests.RemoveAll(t => t.IsCompleted);
                Step();
            }
        }

        /// <summary>Forgets every object, scene, input and timer, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList())
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear(); requests.Clear(); coroutines.Clear(); invokes.Clear(); _destroyQueue.Clear(); _scenes.Clear(); _loads.Clear();
            _input.Clear(); _lastInput.Clear(); _nextInput.Clear();
            _fixedTime = 0; building = 0; activeScene = "Untitled";
            Time.Reset();
            Physics.Reset();
        }

        // ---- Engine internals ----

        internal static float Value(string control) => _input.TryGetValue(control, out float v) ? v : 0f;
        /// <summary>
        /// A control fed at 0 on the previous frame still has an entry in the last frame's input.
        /// Pressing it on the next frame therefore gives no down, where Rewired reports any change
        /// from released to pressed.
        /// </summary>
        internal static bool Down(string control) => Value(control) != 0f && !_lastInput.ContainsKey(control);

        internal static IEnumerable<Component> AllComponents(Type type) =>
            objects.Where(go => !go.destroyed).SelectMany(go => go.components).Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToList();

        private static List<MonoBehaviour> Running() =>
            objects.SelectMany(go => go.components).OfType<MonoBehaviour>().Where(b => b.running && !b.destroyed).ToList();

        /// <summary>Queues a scene: as in Unity, it is built at the start of the next frame.</summary>
        internal static void LoadScene(string name, bool additive)
        {
            if (!_scenes.ContainsKey(name))
                throw new ArgumentException($"Scene '{name}' couldn't be loaded because it has not been registered");
            _loads.Add((name, additive));
        }

        private static void BuildScene(string name, bool additive)
        {
            Action build = _scenes[name];
            if (!additive)
                foreach (GameObject root in Roots(s => s != Persistent)) DestroyNow(root);
            building++;
            string previous = loadingScene;
            loadingScene = name;
            try { build(); }
            finally { building--; loadingScene = previous; }
            if (activeScene == "Untitled" || !additive) activeScene = name;
            Refresh(Roots(s => s == name || s == Persistent));
        }

        internal static void UnloadScene(string name)
        {
            foreach (GameObject root in Roots(s => s == name)) QueueDestroy(root, 0f);
        }

        private static List<GameObject> Roots(Func<string, bool> scene) =>
            objects.Where(go => !go.destroyed && go.transform.parent == null && scene(go.scene)).ToList();

        internal static void Refresh(GameObject go) => Refresh(new[] { go });

        /// <summary>Sends Awake to behaviours that became active for the first time, then OnEnable or
        /// OnDisable to those whose active-and-enabled state changed.</summary>
        internal static void Refresh(IEnumerable<GameObject> roots)
        {
            if (building > 0) return;
            List<Behaviour> all = roots.SelectMany(Tree).SelectMany(go => go.components).OfType<Behaviour>().ToList();
            foreach (Behaviour b in all)
            {
                if (b.awoken || b.destroyed || !b.gameObject.activeInHierarchy) continue;
                b.awoken = true;
                Send(b, "Awake");
            }
            foreach (Behaviour b in all)
            {
                if (b.destroyed || !b.awoken) continue;
                bool run = b.enabled && b.gameObject.activeInHierarchy;
                if (run == b.running) continue;
                b.running = run;
                Send(b, run ? "OnEnable" : "OnDisable");
                if (!b.gameObject.activeInHierarchy && b is MonoBehaviour m) StopCoroutines(m);
            }
        }

        private static IEnumerable<GameObject> Tree(GameObject go) =>
            new[] { go }.Concat(go.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));

        internal static Coroutine StartCoroutine(MonoBehaviour owner, System.Collections.IEnumerator routine)
        {
            var c = new Coroutine(owner, routine);
            coroutines.Add(c);
            c.Advance();
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines) if (c.owner == (object)owner) c.done = true;
        }

        internal static void QueueDestroy(Object obj, float t)
        {
            if (!(obj is null)) _destroyQueue.Add((obj, Time.time + t));
        }

        private static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            List<Component> comps = obj is GameObject go ? Tree(go).SelectMany(g => g.components).ToList() : new List<Component> { (Component)obj };
            foreach (Component c in comps)
            {
                if (c is Behaviour b && b.running) { b.running = false; Send(b, "OnDisable"); }
                if (c is Behaviour a && a.awoken) Send(a, "OnDestroy");
                if (c is MonoBehaviour m) { StopCoroutines(m); invokes.RemoveAll(i => i.target == (object)m); }
                c.destroyed = true;
            }
            if (obj is GameObject root)
            {
                foreach (GameObject g in Tree(root).ToList()) { g.destroyed = true; objects.Remove(g); }
                root.transform.SetParent(null, false);
            }
            else ((Component)obj).gameObject.components.Remove((Component)obj);
        }

        /// <summary>Calls a message by name on a behaviour: the most derived method of that name, public
        /// or not, with the arguments when it takes them.</summary>
        internal static void Send(Behaviour target, string message, params object[] args)
        {
            if (!(target is MonoBehaviour)) return;
            Type type = target.GetType();
            if (!_methods.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length <= args.Length);
                _methods[(type, message)] = method;
            }
            if (method == null) return;
            try { method.Invoke(target, method.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        /// <summary>Sends a message to every behaviour on an object.</summary>
        internal static void SendToObject(GameObject go, string message, object arg)
        {
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
                if (b.running) Send(b, message, arg);
        }
    }
}
