// Stand-in for the Unity engine: the one world of objects, the frame loop, prefabs and scenes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Time moves forward by exactly this step in every frame, whereas in Unity the frame time
        /// follows the real frame rate.
        /// </summary>
        public const float Step = 0.02f;
        public static event Action PhysicsStep;
        public static event Action Tweens;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Tuple<Object, double>> destroyQueue = new List<Tuple<Object, double>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static int templateDepth;
        static int buildDepth;
        static List<GameObject> building;

        internal static void Created(GameObject go)
        {
            objects.Add(go);
            if (building != null) building.Add(go);
        }

        internal static void Added(Component c)
        {
            var b = c as MonoBehaviour;
            if (b == null) return;
            behaviours.Add(b);
            if (building == null && c.gameObject.activeInHierarchy) Wake(b);
        }

        static void Wake(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; Call(b, "Awake", null); }
            if (b.enabled && !b.Dead && b.gameObject.activeInHierarchy) Call(b, "OnEnable", null);
        }

        // Objects made while a builder runs are woken once the outermost builder returns.
        public static void Build(Action build)
        {
            if (buildDepth++ == 0) building = new List<GameObject>();
            try { build(); }
            finally
            {
                if (--buildDepth == 0)
                {
                    var made = building;
                    building = null;
                    foreach (var go in made)
                        if (go.activeInHierarchy)
                            foreach (var b in go.components.OfType<MonoBehaviour>().ToArray()) if (!b.awoken) Wake(b);
                }
            }
        }

        internal static void ActiveChanged(GameObject[] tree, bool on)
        {
            foreach (var g in tree)
            {
                foreach (var b in g.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (on) { if (building == null) Wake(b); }
                    else
                    {
                        StopCoroutines(b);
                        if (b.awoken && b.enabled) Call(b, "OnDisable", null);
                    }
                }
            }
        }

        internal static void StopCoroutines(MonoBehaviour b)
        {
            foreach (var c in coroutines) if (c.owner == b) c.done = true;
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            return objects.ToArray().Where(g => g.activeInHierarchy);
        }

        internal static IEnumerable<Object> Live(Type type)
        {
            if (type == typeof(GameObject)) return LiveObjects();
            return LiveObjects().SelectMany(g => g.components).Where(c => type.IsInstanceOfType(c) && !c.destroyed);
        }

        internal static MethodInfo Method(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[key] = m;
        }

        internal static void Call(MonoBehaviour b, string name, object arg)
        {
            var m = Method(b.GetType(), name);
            if (m == null) return;
            try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Report(b, name, e.InnerException); }
        }

        internal static void Report(MonoBehaviour b, string where, Exception e)
        {
            string at = (e.StackTrace ?? "").Split('\n').FirstOrDefault() ?? "";
            Console.WriteLine("! " + e.GetType().Name + " in " + b.GetType().Name + "." + where + ": " + e.Message + " " + at.Trim());
        }

        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation, Transform parent) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            string prefab = source.transform.root.gameObject.prefab;
            // Only clones of registered prefabs can be made here, so copying a scene object or an
            // object built in code throws, whereas Unity's Instantiate copies any object.
            if (prefab == null) throw new InvalidOperationException(source.name + " is no prefab: only prefabs are instantiated here");
            GameObject copy = null;
            Build(() =>
            {
                copy = Prefabs.Make(prefab);
                if (parent != null) copy.transform.SetParent(parent, false);
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            });
            if (original is GameObject) return (T)(Object)copy;
            return (T)(Object)copy.GetComponent(original.GetType());
        }

        static void Run(Func<MonoBehaviour, bool> which, string message)
        {
            foreach (var b in behaviours.ToArray())
                if (!b.Dead && b.started && b.isActiveAndEnabled && which(b)) Call(b, message, null);
        }

        static void Resume(bool fixedPhase)
        {
            foreach (var c in coroutines.ToArray())
            {
                if (!c.done && (c.owner.Dead || !c.owner.gameObject.activeInHierarchy)) c.done = true;
                if (c.Ready(fixedPhase)) c.Step();
            }
            coroutines.RemoveAll(c => c.done);
        }

        // One frame of 0.02 s.
        public static void Frame()
        {
            SceneManagement.SceneManager.LoadPending();
            Time.Advance();
            // Again for what a Start creates, so all have started before the physics step.
            for (bool again = true; again; )
            {
                again = false;
                foreach (var b in behaviours.ToArray())
                    if (!b.Dead && b.awoken && !b.started && b.isActiveAndEnabled) { again = b.started = true; Call(b, "Start", null); }
            }
            if (Time.timeScale > 0)
            {
                // Exactly one FixedUpdate and one physics step run per frame while timeScale is
                // above zero, whereas Unity may run none or several of them in a frame.
                Run(b => true, "FixedUpdate");
                if (PhysicsStep != null) PhysicsStep();
                Resume(true);
            }
            Run(b => true, "Update");
            Resume(false);
            Run(b => true, "LateUpdate");
            if (Tweens != null) Tweens();
            foreach (var d in destroyQueue.ToArray())
                if (d.Item2 <= Time.timeD + 1e-6) { destroyQueue.Remove(d); DestroyNow(d.Item1); }
            Input.ClearEdges();
        }

        internal static void DestroyNow(Object o)
        {
            if (o == null) return;
            var go = o as GameObject;
            if (go == null)
            {
                var b = o as MonoBehaviour;
                if (b != null) { StopCoroutines(b); if (b.awoken && b.isActiveAndEnabled) Call(b, "OnDisable", null); Call(b, "OnDestroy", null); }
                o.destroyed = true;
                ((Component)o).gameObject.components.Remove((Component)o);
                return;
            }
            if (go.activeInHierarchy) go.SetActive(false);
            foreach (var g in go.Tree(true).ToArray())
            {
                foreach (var b in g.components.OfType<MonoBehaviour>()) if (b.awoken) Call(b, "OnDestroy", null);
                g.destroyed = true;
                objects.Remove(g);
                behaviours.RemoveAll(b => b.gameObject == g);
            }
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
        }

        internal static void Unload(bool all)
        {
            foreach (var go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && (all || !go.kept)) DestroyNow(go);
        }

        internal static void Quit()
        {
            foreach (var b in behaviours.ToArray()) if (!b.Dead) Call(b, "OnApplicationQuit", null);
        }

        // For tests: an empty world at time 0 with fresh saved data read again.
        public static void Reset()
        {
            Unload(true);
            coroutines.Clear();
            destroyQueue.Clear();
            SceneManagement.SceneManager.pending = null;
            Time.Reset();
            Input.Reset();
            PlayerPrefs.loaded = null;
            Random.rng = new System.Random(1);
            Application.quitRequested = false;
        }
    }

    public static class Prefabs
    {
        static readonly Dictionary<string, Action<GameObject>> builders = new Dictionary<string, Action<GameObject>>();
        static readonly Dictionary<string, GameObject> templates = new Dictionary<string, GameObject>();

        public static void Register(string name, Action<GameObject> build) { builders[name] = build; }

        // A prefab's template: built once, in no scene, never woken.
        public static GameObject Get(string name)
        {
            GameObject t;
            if (!templates.TryGetValue(name, out t) && builders.ContainsKey(name))
            {
                Engine.templateDepth++;
                try { templates[name] = t = Make(name); }
                finally { Engine.templateDepth--; }
            }
            return t;
        }

        internal static GameObject Make(string name)
        {
            var go = new GameObject(name) { prefab = name };
            builders[name](go);
            return go;
        }
    }

    public static class Resources
    {
        /// <summary>
        /// This gives the template of a registered prefab with that name, not an asset file read
        /// from a Resources folder as in Unity.
        /// </summary>
        public static Object Load(string path) { return Prefabs.Get(path); }
        public static T Load<T>(string path) where T : Object
        {
            var go = Prefabs.Get(path);
            if (go == null || typeof(T) == typeof(GameObject) || typeof(T) == typeof(Object)) return go as T;
            return go.GetComponent(typeof(T)) as T;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string pending;
        static string active;

        public static void Register(string name, Action build) { scenes[name] = build; }
        public static void LoadScene(string name) { pending = name; }
        public static Scene GetActiveScene() { return new Scene { name = active }; }

        internal static void LoadPending()
        {
            if (pending == null) return;
            string name = pending;
            pending = null;
            if (!scenes.ContainsKey(name)) { Debug.Log("Scene '" + name + "' couldn't be loaded"); return; }
            Engine.Unload(false);
            active = name;
            Console.WriteLine("== " + name);
            Engine.Build(scenes[name]);
        }
    }
}
