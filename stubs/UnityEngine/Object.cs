// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, Behaviour, MonoBehaviour, coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objName;
        public virtual string name { get => objName; set => objName = value; }

        static bool dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => dead(a) || dead(b) ? dead(a) && dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !dead(o);
        public override bool Equals(object o) => o is Object x ? this == x : o == null && destroyed;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().Name + ")";

        internal Object shallowCopy() => (Object)MemberwiseClone();

        public static void Destroy(Object obj) => Engine.destroy(obj, 0);
        public static void Destroy(Object obj, float t) => Engine.destroy(obj, t);
        public static T Instantiate<T>(T original) where T : Object => Engine.clone(original, null, false, default, default);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.clone(original, parent, false, default, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Engine.clone(original, null, true, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => Engine.clone(original, parent, true, position, rotation);
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal Transform tr;
        internal bool self = true, live, prefab;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            var tt = types.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
            tr = (Transform)Activator.CreateInstance(tt, true);
            tr.go = this;
            components.Add(tr);
            Engine.created(this);
            foreach (var t in types)
                if (t != tt) AddComponent(t);
        }

        public GameObject gameObject => this;
        public Transform transform => tr;
        public bool activeSelf => self;
        public bool activeInHierarchy => self && (tr.par == null || tr.par.go.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (self == value) return;
            self = value;
            Engine.refresh(this, true);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type t)
        {
            var c = (Component)Activator.CreateInstance(t, true);
            c.go = this;
            if (c is Transform nt)
            {
                // a RectTransform replaces the Transform
                nt.copyFrom(tr);
                components[0] = tr = nt;
                return nt;
            }
            // Components named in a RequireComponent attribute are not added here, unlike Unity,
            // where AddComponent also adds them.
            components.Add(c);
            if (c is Behaviour b)
            {
                if (!prefab) Engine.behaviours.Add(b);
                if (live) Engine.refresh(b, activeInHierarchy);
            }
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            collect(l, includeInactive);
            return l.ToArray();
        }
        void collect<T>(List<T> l, bool all)
        {
            if (!all && !activeInHierarchy) return;
            l.AddRange(components.OfType<T>());
            foreach (var c in tr.children) c.go.collect(l, all);
        }
        /// <summary>
        /// Inactive objects are searched too in this stub, unlike Unity, whose GetComponentInParent
        /// skips components on inactive objects by default.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = tr; t != null; t = t.par)
                foreach (var c in t.go.components) if (c is T r) return r;
            return default;
        }

        // Calls the method on every active and enabled Behaviour of this object.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in components.ToArray())
                if (c is Behaviour b && b.on) Engine.send(b, methodName, value);
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.tr;
        public override string name { get => go.name; set => go.name = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        bool en = true;
        internal bool awoken, on, started;
        public bool enabled
        {
            get => en;
            set
            {
                if (en == value) return;
                en = value;
                if (go.live) Engine.refresh(this, go.activeInHierarchy);
            }
        }
        public bool isActiveAndEnabled => on;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.startCoroutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName) =>
            Engine.startCoroutine(this, (IEnumerator)Engine.method(GetType(), methodName, 0).Invoke(this, null), methodName);
        public void StopCoroutine(Coroutine routine) => stop(c => c == routine);
        public void StopCoroutine(string methodName) => stop(c => c.method == methodName);
        public void StopAllCoroutines() => stop(c => true);
        void stop(Func<Coroutine, bool> which)
        {
            foreach (var c in Engine.routines)
                if (c.owner == this && which(c)) c.done = true;
        }
        public void Invoke(string methodName, float time) => Engine.timers.Add(new Engine.Timer { target = this, method = methodName, at = Engine.time + time });
        public static void print(object message) => Debug.Log(message);
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string method;
        internal bool done;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        Func<bool> wait;

        internal Coroutine(MonoBehaviour owner, IEnumerator root, string method)
        {
            this.owner = owner; this.method = method;
            stack.Push(root);
        }

        // Runs the routine up to its next yield, unless it is still waiting.
        internal void step()
        {
            while (!done)
            {
                if (wait != null)
                {
                    if (!wait()) return;
                    wait = null;
                }
                var top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); done = true; return; }
                if (done) return;
                if (!more)
                {
                    stack.Pop();
                    done = stack.Count == 0;
                    continue;
                }
                int f = Engine.frame;
                switch (top.Current)
                {
                    case IEnumerator nested: stack.Push(nested); continue;
                    case Coroutine c: wait = () => c.done; return;
                    case WaitForSeconds w: { double at = Engine.time + w.seconds; wait = () => Engine.frame > f && Engine.time + 1e-4 >= at; return; }
                    case WaitForSecondsRealtime w: { double at = Engine.realtime + w.seconds; wait = () => Engine.frame > f && Engine.realtime + 1e-4 >= at; return; }
                    default: wait = () => Engine.frame > f; return;
                }
            }
        }
    }
}
