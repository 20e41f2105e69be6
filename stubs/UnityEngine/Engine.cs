// Not Unity's: the host's side of the stand-in. It holds the build's scenes, runs one frame of the player loop
// (Start, Update, Invoke, coroutines, destroys, scene load) and resets everything for a test.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal struct Pending { public MonoBehaviour owner; public string method; public double due; }

        static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static bool loading;
        internal static double time;
        internal static int frame;
        static int sceneToLoad = -1;

        /// <summary>Every live scene object, inactive ones included, prefabs left out.</summary>
        public static IReadOnlyList<GameObject> Objects { get { return objects; } }

        public static void AddScene(int index, string name, Action build) { scenes[index] = new KeyValuePair<string, Action>(name, build); }

        /// <summary>Marks an object and its children as a prefab: an asset the scene holds, not a live object.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.asset = true;
            objects.Remove(go);
            foreach (Transform child in go.transform.children) Prefab(child.gameObject);
            return go;
        }

        /// <summary>
        /// A script added while this call runs gets its Start on the next call, while a script
        /// already present gets Start and then Update in the same call.
        /// </summary>
        public static void Frame(float delta)
        {
            frame++;
            Time.deltaTime = delta * Time.timeScale;
            time += Time.deltaTime;
            foreach (MonoBehaviour mb in Scripts())
                if (mb.enabled && !mb.started && Live(mb)) { mb.started = true; Call(mb, "Start"); }
            foreach (MonoBehaviour mb in Scripts())
                if (mb.enabled && mb.started && Live(mb)) Call(mb, "Update");
            foreach (Pending p in invokes.Where(p => p.due <= time + 1e-6).ToList())
            {
                invokes.Remove(p);
                if (!p.owner.destroyed) Invoke(p.owner, Method(p.owner.GetType(), p.method, 0), null);
            }
            foreach (Coroutine c in routines.ToList())
                if (!c.done && !c.owner.destroyed && c.Ready) c.Step();
            routines.RemoveAll(c => c.done || c.owner.destroyed);
            foreach (GameObject go in doomed.ToList()) Kill(go);
            doomed.Clear();
            if (sceneToLoad >= 0) Load();
        }

        public static void Reset()
        {
            // Unlike a scene load, this also kills objects kept by DontDestroyOnLoad and deletes
            // the saved prefs file, while time and frame keep counting.
            foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToList()) Kill(go);
            routines.Clear();
            invokes.Clear();
            doomed.Clear();
            Input.axes.Clear();
            PlayerPrefs.Clear();
            Time.timeScale = 1;
            sceneToLoad = -1;
        }

        internal static void RequestLoad(string scene)
        {
            foreach (KeyValuePair<int, KeyValuePair<string, Action>> s in scenes)
                if (s.Key.ToString() == scene || s.Value.Key == scene) { sceneToLoad = s.Key; return; }
            Debug.LogError("Scene '" + scene + "' couldn't be loaded because it has not been added to the build settings");
        }

        static void Load()
        {
            int index = sceneToLoad;
            sceneToLoad = -1;
            // Root objects kept by DontDestroyOnLoad survive, and the new scene's objects are
            // woken only after its whole build action has run; they get Start on the next Frame.
            foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.keep).ToList()) Kill(go);
            Application.loadedLevel = index;
            int first = objects.Count;
            loading = true;
            try { scenes[index].Value(); }
            finally { loading = false; }
            foreach (GameObject go in objects.Skip(first).ToList())
                if (go.activeInHierarchy) Wake(go);
        }

        static IEnumerable<MonoBehaviour> Scripts() { return objects.ToList().SelectMany(g => g.GetComponents<MonoBehaviour>()); }

        static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.gameObject.activeInHierarchy; }

        static IEnumerable<GameObject> Tree(GameObject go, bool activeOnly)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
                if (!activeOnly || child.gameObject.activeSelf)
                    foreach (GameObject g in Tree(child.gameObject, activeOnly)) yield return g;
        }

        internal static void Activated(GameObject go, bool nowActive)
        {
            if (loading || go.asset) return;
            foreach (GameObject g in Tree(go, true).ToList())
                if (nowActive) Wake(g);
                else
                    foreach (MonoBehaviour mb in g.GetComponents<MonoBehaviour>())
                    {
                        if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
                        mb.StopAllCoroutines();
                    }
        }

        internal static void Wake(GameObject go)
        {
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) Wake(mb);
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.enabled && !mb.destroyed) Call(mb, "OnEnable");
        }

        static void Kill(GameObject go)
        {
            if (go.destroyed) return;
            List<GameObject> tree = Tree(go, false).ToList();
            if (go.activeInHierarchy) Activated(go, false);
            foreach (GameObject g in tree)
                foreach (MonoBehaviour mb in g.GetComponents<MonoBehaviour>())
                    if (mb.awoken) Call(mb, "OnDestroy");
            go.transform.Attach(null);
            foreach (GameObject g in tree)
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
                objects.Remove(g);
            }
        }

        internal static MethodInfo Method(Type type, string name, int parameters)
        {
            var key = (type, name, parameters);
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            // Lookups are cached per type, name and parameter count, misses included, and the
            // search stops before MonoBehaviour, so methods of MonoBehaviour and its bases are
            // never found.
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
            return methods[key] = found;
        }

        internal static void Call(MonoBehaviour mb, string method)
        {
            MethodInfo m = Method(mb.GetType(), method, 0);
            if (m != null) Call(mb, m, null);
        }

        /// <summary>Calls a script's method as Unity does for a message: a coroutine method is started.</summary>
        internal static void Call(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            if (Invoke(mb, m, args) is System.Collections.IEnumerator routine) mb.StartCoroutine(routine);
        }

        internal static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            if (m == null) { Debug.LogError("Trying to call a method that " + mb.GetType().Name + " does not have"); return null; }
            try { return m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); return null; }
        }
    }
}
