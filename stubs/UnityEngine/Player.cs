// Stand-in for the Unity player loop, which the host drives: scene builders and loads, the frame
// order (Start, FixedUpdate, physics messages, Update, coroutines, LateUpdate, OnGUI, end of
// frame), message lookup by name, destruction at the end of the frame, and the log.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs the player loop for the host. Each Step advances time and calls Start once for awoken
    /// active components, then FixedUpdate, physics, Update, coroutines, LateUpdate and OnGUI. At
    /// the end of the frame it destroys queued objects and builds any requested scene, waking that
    /// scene's components only after the whole build. Messages are found by name through reflection
    /// and cached per type, misses included.
    /// </summary>
    public static class Player
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> registered = new List<Component>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static bool buildingAsset;
        static bool loading;
        static string pendingScene;

        /// <summary>Receives every line the game logs, plays or loads.</summary>
        public static Action<string> Output = Console.WriteLine;
        public static bool QuitRequested { get; internal set; }
        public static string ActiveScene { get; private set; } = "";

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        public static void RegisterPrefab(string name, Action<GameObject> build)
        {
            buildingAsset = true;
            try
            {
                var root = new GameObject(name);
                build(root);
                prefabs[name] = root;
            }
            finally { buildingAsset = false; }
        }

        /// <summary>Destroys every object and forgets pending calls and engine state, as a fresh player start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in Objects().Where(o => o.transform.parent == null).ToList()) DestroyNow(go);
            objects.Clear(); registered.Clear(); toDestroy.Clear(); prefabs.Clear();
            pendingScene = null; QuitRequested = false; ActiveScene = "";
            Time.Reset(); Input.Reset(); GUI.Reset(); Resources.cache.Clear();
        }

        /// <summary>
        /// Unlike SceneManager.LoadScene, this loads at once, after flushing pending destroys.
        /// </summary>
        public static void LoadScene(string name)
        {
            pendingScene = name;
            EndOfFrame();
        }

        /// <summary>The first object of that name, active or not.</summary>
        public static GameObject FindAny(string name) { return Objects().FirstOrDefault(o => o.name == name); }

        internal static void RequestScene(string name) { pendingScene = name; }

        internal static IEnumerable<GameObject> Objects() { return objects.Where(o => !o.destroyed); }

        internal static void Added(Component c)
        {
            if (c.gameObject.isAsset) return;
            registered.Add(c);
            if (!loading && c.gameObject.activeInHierarchy) Wake(c);
        }

        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.GetComponentsInChildren<Component>(true))
            {
                if (!registered.Contains(c)) registered.Add(c);
                if (!c.gameObject.activeInHierarchy) continue;
                if (!c.awoken) Wake(c);
                else if (c.Active) Send(c, "OnEnable", null);
            }
        }

        internal static void Disable(GameObject go)
        {
            foreach (Component c in go.GetComponentsInChildren<Component>())
                if (c.awoken && c.Active) Send(c, "OnDisable", null);
        }

        static void Wake(Component c)
        {
            c.awoken = true;
            Send(c, "Awake", null);
            if (c.Active) Send(c, "OnEnable", null);
        }

        internal static MethodInfo FindMessage(Type type, string name)
        {
            if (messages.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                if (found != null) break;
            }
            return messages[(type, name)] = found;
        }

        /// <summary>Calls the named message on c if its type declares it; an exception is logged and play goes on.</summary>
        internal static bool Send(Component c, string name, object arg)
        {
            MethodInfo m = FindMessage(c.GetType(), name);
            if (m == null) return false;
            try
            {
                object result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (result is System.Collections.IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return true;
        }

        static void Broadcast(string name, Func<Component, bool> filter = null)
        {
            foreach (Component c in registered.ToList())
                if (!c.destroyed && c.awoken && c.Active && (filter == null ? c.started : filter(c))) Send(c, name, null);
        }

        /// <summary>Runs one frame.</summary>
        public static void Step()
        {
            Time.Advance();
            Broadcast("Start", c => { if (c.started) return false; c.started = true; return true; });
            // FixedUpdate runs exactly once per Step whatever fixedDeltaTime is, where Unity runs
            // it as many times as fixed steps fit in the frame.
            Broadcast("FixedUpdate");
            Physics.Simulate();
            Broadcast("Update");
            RunCoroutines();
            Broadcast("LateUpdate");
            GUI.BeginPass();
            Broadcast("OnGUI");
            GUI.EndPass();
            EndOfFrame();
            Input.EndFrame();
        }

        static void RunCoroutines()
        {
            foreach (MonoBehaviour mb in registered.OfType<MonoBehaviour>().ToList())
            {
                foreach (Coroutine co in mb.coroutines.ToList())
                    if (co.Ready()) co.Resume();
                mb.coroutines.RemoveAll(co => co.done);
            }
        }

        internal static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null) && !toDestroy.Contains(obj)) toDestroy.Add(obj);
        }

        static void EndOfFrame()
        {
            foreach (Object obj in toDestroy.ToList()) DestroyNow(obj);
            toDestroy.Clear();
            if (pendingScene == null) return;
            string name = pendingScene;
            pendingScene = null;
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in Objects().Where(o => o.transform.parent == null && !o.keepOnLoad).ToList()) DestroyNow(go);
            Output("Loading scene " + name);
            ActiveScene = name;
            int first = registered.Count;
            loading = true;
            try { build(); }
            finally { loading = false; }
            foreach (Component c in registered.Skip(first).ToList())
                if (!c.awoken && c.gameObject.activeInHierarchy) Wake(c);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.Where(c => !(c is Transform)).ToList()) DestroyComponent(c);
                go.transform.destroyed = true;
                go.transform.parent?.children.Remove(go.transform);
                objects.Remove(go);
                go.destroyed = true;
            }
            else if (obj is Component c && !(c is Transform)) DestroyComponent(c);
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.awoken && c.Active) Send(c, "OnDisable", null);
            if (c.awoken) Send(c, "OnDestroy", null);
            c.gameObject.components.Remove(c);
            registered.Remove(c);
            c.destroyed = true;
        }
    }
}
