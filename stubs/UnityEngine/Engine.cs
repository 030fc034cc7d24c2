// Stand-in for the Unity engine (UnityEngine): the frame loop, message delivery, Instantiate, Destroy, Time, scenes, Application, Debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public static float Step = 0.02f;

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Behaviour> behaviours = new List<Behaviour>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        internal static List<Timer> timers = new List<Timer>();
        internal class Timer { public Object target; public string method; public double at; }
        static List<Object> doomed = new List<Object>();
        static List<GameObject> built;
        internal static double time, realtime;
        internal static int frame;
        internal static int? pendingScene;
        internal static bool building => built != null;
        internal static int activeScene = -1;
        internal static List<(string name, Action build)> scenes = new List<(string, Action)>();

        public static void Frame()
        {
            Input.beginFrame();
            frame++;
            Time.unscaledDeltaTime = Step;
            // deltaTime is always the fixed Step times timeScale (0.02 s by default), unlike
            // Unity, which measures each frame's real duration.
            Time.deltaTime = Step * Time.timeScale;
            time += Time.deltaTime;
            realtime += Step;
            // As Unity: Start runs before the first physics step of the object.
            foreach (var b in behaviours.ToArray())
                if (b.on && !b.started) { b.started = true; send(b, "Start"); }
            Physics.Step();
            broadcast("Update");
            foreach (var c in routines.ToArray())
                if (!c.done) c.step();
            routines.RemoveAll(c => c.done);
            foreach (var t in timers.Where(t => time + 1e-4 >= t.at).ToList())
            {
                timers.Remove(t);
                if (t.method == null) destroy(t.target, 0);
                else if (t.target) invoke((Behaviour)t.target, t.method);
            }
            broadcast("LateUpdate");
            // OnGUI is sent once per frame here; Unity can call it several times per frame, once
            // per GUI event.
            foreach (var b in behaviours.ToArray())
                if (b.on) send(b, "OnGUI");
            endOfFrame();
        }

        static void broadcast(string message)
        {
            foreach (var b in behaviours.ToArray())
                if (b.on && b.started) send(b, message);
        }

        static void endOfFrame()
        {
            while (doomed.Count > 0)
            {
                var list = doomed.ToArray();
                doomed.Clear();
                foreach (var o in list) destroyNow(o);
            }
            if (pendingScene is int i)
            {
                pendingScene = null;
                foreach (var g in objects.Where(g => g.tr.par == null).ToArray()) destroyNow(g);
                activeScene = i;
                built = new List<GameObject>();
                try { scenes[i].build(); }
                finally
                {
                    var list = built;
                    built = null;
                    foreach (var g in list) g.live = !g.prefab && !g.destroyed;
                    foreach (var g in list) refresh(g, false);
                }
            }
        }

        public static void Reset()
        {
            foreach (var g in objects.Where(g => g.tr.par == null).ToArray()) destroyNow(g);
            objects.Clear(); behaviours.Clear(); routines.Clear(); timers.Clear(); doomed.Clear(); scenes.Clear();
            built = null; pendingScene = null; activeScene = -1;
            time = realtime = 0; frame = 0;
            Time.deltaTime = Time.unscaledDeltaTime = 0;
            Time.timeScale = 1;
            Screen.width = 1280;
            Screen.height = 720;
            Input.reset();
            Resources.assets.Clear();
            Application.QuitRequested = false;
        }

        public static void MarkPrefab(GameObject go)
        {
            go.prefab = true;
            go.live = false;
            objects.Remove(go);
            foreach (var c in go.components) if (c is Behaviour b) behaviours.Remove(b);
            foreach (var t in go.tr.children) MarkPrefab(t.go);
        }

        internal static void created(GameObject go)
        {
            objects.Add(go);
            go.live = built == null;
            built?.Add(go);
        }

        // Brings the object's behaviours in line with its active state: Awake once, OnEnable/OnDisable on changes.
        internal static void refresh(GameObject go, bool withChildren)
        {
            if (!go.live || go.destroyed) return;
            bool act = go.activeInHierarchy;
            foreach (var c in go.components.ToArray())
                if (c is Behaviour b) refresh(b, act);
            if (!act) routines.ForEach(c => { if (c.owner.go == go) c.done = true; });
            if (withChildren)
                foreach (var t in go.tr.children.ToArray()) refresh(t.go, true);
        }

        internal static void refresh(Behaviour b, bool active)
        {
            if (b.destroyed) return;
            if (active && !b.awoken) { b.awoken = true; send(b, "Awake"); }
            bool on = active && b.enabled && !b.destroyed;
            if (on == b.on) return;
            b.on = on;
            send(b, on ? "OnEnable" : "OnDisable");
        }

        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        // The most-derived declaration of a method by name, any visibility, taking at most argc arguments.
        internal static MethodInfo method(Type type, string name, int argc)
        {
            if (methods.TryGetValue((type, name, argc), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(x => x.Name == name && x.GetParameters().Length <= argc)
                    .OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
            return methods[(type, name, argc)] = m;
        }

        internal static void send(Behaviour b, string name, object arg = null)
        {
            var m = method(b.GetType(), name, 1);
            if (m == null) return;
            try
            {
                var r = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (r is IEnumerator e && b is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        static void invoke(Behaviour b, string name)
        {
            var m = method(b.GetType(), name, 0);
            if (m == null) { Debug.LogError($"Invoke: no method {b.GetType().Name}.{name} to call."); return; }
            try { m.Invoke(b, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static Coroutine startCoroutine(MonoBehaviour b, IEnumerator e, string name)
        {
            if (!b.go.activeInHierarchy)
            {
                Debug.LogError($"StartCoroutine: '{b.name}' is not active, so no coroutine was started.");
                return null;
            }
            var c = new Coroutine(b, e, name);
            routines.Add(c);
            c.step();
            return c;
        }

        internal static void destroy(Object o, float t)
        {
            if (!o) return;
            if (t > 0) timers.Add(new Timer { target = o, at = time + t });
            else if (!doomed.Contains(o)) doomed.Add(o);
        }

        static void destroyNow(Object o)
        {
            if (!o) return;
            if (o is GameObject go)
            {
                disable(go);
                kill(go);
                go.tr.par?.children.Remove(go.tr);
            }
            else if (o is Component c && !(c is Transform))
            {
                // Destroying a Transform is skipped with no message, unlike Unity, which logs an
                // error.
                if (c is Behaviour b) { if (b.on) { b.on = false; send(b, "OnDisable"); } if (b.awoken) send(b, "OnDestroy"); }
                c.go.components.Remove(c);
                forget(c);
            }
            else if (!(o is Component)) o.destroyed = true;
        }

        static void disable(GameObject go)
        {
            foreach (var c in go.components.ToArray())
                if (c is Behaviour b && b.on) { b.on = false; send(b, "OnDisable"); }
            foreach (var t in go.tr.children.ToArray()) disable(t.go);
        }

        static void kill(GameObject go)
        {
            foreach (var c in go.components.ToArray())
                if (c is Behaviour b && b.awoken) send(b, "OnDestroy");
            foreach (var t in go.tr.children.ToArray()) kill(t.go);
            foreach (var c in go.components) forget(c);
            go.destroyed = true;
            objects.Remove(go);
        }

        static void forget(Component c)
        {
            c.destroyed = true;
            if (c is Behaviour b) behaviours.Remove(b);
            routines.ForEach(r => { if (r.owner == c) r.done = true; });
        }

        // Instantiate: a deep copy of the hierarchy; references inside it point at the copies.
        internal static T clone<T>(T original, Transform parent, bool pose, Vector3 position, Quaternion rotation) where T : Object
        {
            var src = original is Component oc ? oc.go : original as GameObject;
            if (src == null) return (T)original.shallowCopy();
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var gos = new List<GameObject>();
            void shells(GameObject g)
            {
                var n = (GameObject)g.shallowCopy();
                map[g] = n;
                gos.Add(n);
                foreach (var c in g.components) map[c] = c.shallowCopy();
                foreach (var t in g.tr.children) shells(t.go);
            }
            shells(src);
            foreach (var o in map.Values.ToArray()) copyFields(o, o.GetType(), map);
            var root = (GameObject)map[src];
            root.name += "(Clone)";
            root.tr.par = null;
            foreach (var g in gos)
            {
                g.prefab = false;
                created(g);
                foreach (var c in g.components)
                    if (c is Behaviour b) { b.awoken = b.on = b.started = false; behaviours.Add(b); }
            }
            if (parent != null) root.tr.SetParent(parent, false);
            if (pose) { root.tr.position = position; root.tr.rotation = rotation; }
            refresh(root, true);
            return (T)map[original];
        }

        /// <summary>
        /// Remaps every non-primitive, non-enum field, private and unserialized ones included,
        /// unlike Unity's Instantiate, which carries over serialized fields only.
        /// </summary>
        static void copyFields(object o, Type type, Dictionary<object, object> map)
        {
            for (var t = type; t != null; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.FieldType.IsPrimitive && !f.FieldType.IsEnum)
                        f.SetValue(o, remap(f.GetValue(o), map));
        }

        static object remap(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (map.TryGetValue(v, out var m)) return m;
            var t = v.GetType();
            if (v is Array a)
            {
                var n = (Array)a.Clone();
                map[v] = n;
                if (!t.GetElementType().IsValueType)
                    for (int i = 0; i < n.Length; i++) n.SetValue(remap(a.GetValue(i), map), i);
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)Activator.CreateInstance(t);
                map[v] = n;
                foreach (var x in (IList)v) n.Add(remap(x, map));
                return n;
            }
            if (v is Delegate d)
                // Listeners on copied objects follow the copies, as wired calls do in Unity.
                return Delegate.Combine(d.GetInvocationList().Select(x => x.Target != null && map.TryGetValue(x.Target, out var to) ? Delegate.CreateDelegate(t, to, x.Method) : x).ToArray());
            if (v is Events.UnityEvent e)
            {
                var n = new Events.UnityEvent();
                map[v] = n;
                n.persistent = (Events.UnityAction)remap(e.persistent, map);
                return n;
            }
            if (!t.IsValueType && !(v is Object) && t.Assembly == typeof(Engine).Assembly && t.IsSerializable)
            {
                var n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                map[v] = n;
                foreach (var x in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) x.SetValue(n, x.GetValue(v));
                copyFields(n, t, map);
                return n;
            }
            return v;
        }
    }

    public static class Time
    {
        public static float time => (float)Engine.time;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float realtimeSinceStartup => (float)Engine.realtime;
        public static float timeScale { get; set; } = 1;
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        /// <summary>
        /// Stays LinuxPlayer unless assigned, unlike Unity, which reports the platform actually
        /// running.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static bool QuitRequested;
        public static void Quit() => QuitRequested = true;
        public static string persistentDataPath
        {
            get
            {
                // Unity gives a fixed per-application folder; here it is OUTBACK_DATA, or .outback
                // in the user's home folder, created on every read.
                var p = Environment.GetEnvironmentVariable("OUTBACK_DATA");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".outback");
                Directory.CreateDirectory(p);
                return p;
            }
        }
        // The folder that holds Resources, as Unity's Assets folder does.
        public static string dataPath => Path.GetDirectoryName(Path.GetFullPath(Resources.Root ?? "Resources").TrimEnd('/'));
    }

    public static class QualitySettings
    {
        static int level;
        /// <summary>
        /// Only stores the index and changes no settings, unlike Unity, which applies the chosen
        /// level.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) => level = index;
        public static int GetQualityLevel() => level;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Out.WriteLine(message);
        /// <summary>
        /// LogError and LogException write to standard output just as Log does, unlike Unity, which
        /// marks them as errors.
        /// </summary>
        public static void LogError(object message) => Console.Out.WriteLine(message);
        public static void LogException(Exception e) => Console.Out.WriteLine(e);
        /// <summary>
        /// Draws nothing; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
        public GameObject[] GetRootGameObjects() => Engine.objects.Where(g => g.tr.par == null).ToArray();
    }

    public static class SceneManager
    {
        public static List<string> SceneNames => Engine.scenes.Select(s => s.name).ToList();
        public static void Register(string name, Action build) => Engine.scenes.Add((name, build));
        public static Scene GetActiveScene() =>
            new Scene { buildIndex = Engine.activeScene, name = Engine.activeScene < 0 ? "" : Engine.scenes[Engine.activeScene].name };
        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= Engine.scenes.Count) Debug.LogError($"LoadScene: no scene has the index {sceneBuildIndex}; nothing was loaded.");
            else Engine.pendingScene = sceneBuildIndex;
        }
        public static void LoadScene(string sceneName)
        {
            int i = Engine.scenes.FindIndex(s => s.name == sceneName);
            if (i < 0) Debug.LogError($"LoadScene: no scene '{sceneName}' is in the scene list; nothing was loaded.");
            else Engine.pendingScene = i;
        }
    }
}
