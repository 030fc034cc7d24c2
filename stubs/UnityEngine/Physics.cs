// Stand-in for the Unity engine (UnityEngine): plain physics of box and sphere colliders (overlap messages, rays, explosion pushes).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();

        // World axis-aligned box around the collider.
        public abstract Bounds bounds { get; }

        internal bool live => enabled && gameObject.activeInHierarchy;

        internal static bool BoxesTouch(Bounds a, Bounds b)
        {
            return a.min.x <= b.max.x && a.max.x >= b.min.x && a.min.y <= b.max.y && a.max.y >= b.min.y
                && a.min.z <= b.max.z && a.max.z >= b.min.z;
        }

        // Boxes as their world boxes; spheres exactly.
        internal bool Overlaps(Collider other)
        {
            if (other is SphereCollider s)
                return Touches(s.worldCenter, s.worldRadius);
            return this is SphereCollider t ? other.Touches(t.worldCenter, t.worldRadius) : BoxesTouch(bounds, other.bounds);
        }

        // Whether a sphere touches this collider (its box, or itself when a sphere).
        internal bool Touches(Vector3 c, float r)
        {
            if (this is SphereCollider s)
                return (s.worldCenter - c).sqrMagnitude <= (r + s.worldRadius) * (r + s.worldRadius);
            Bounds b = bounds;
            Vector3 p = new Vector3(Math.Clamp(c.x, b.min.x, b.max.x), Math.Clamp(c.y, b.min.y, b.max.y), Math.Clamp(c.z, b.min.z, b.max.z));
            return (p - c).sqrMagnitude <= r * r;
        }

        // Distance along a unit ray to the entry point, or -1 (a ray starting inside does not hit, as in Unity).
        internal virtual float Cast(Vector3 origin, Vector3 dir)
        {
            Bounds b = bounds;
            Vector3 min = b.min, max = b.max;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float o = axis(origin, i), d = axis(dir, i), lo = axis(min, i), hi = axis(max, i);
                if (MathF.Abs(d) < 1e-8f)
                {
                    if (o < lo || o > hi)
                        return -1;
                    continue;
                }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                if (t1 > near) near = t1;
                if (t2 < far) far = t2;
            }
            return near <= far && near >= 0 ? near : -1;
        }

        static float axis(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                // The eight corners through the transform give the world box, as Unity's bounds.
                Vector3 min = Vector3.one * float.PositiveInfinity, max = Vector3.one * float.NegativeInfinity;
                for (int i = 0; i < 8; i++)
                {
                    Vector3 c = transform.TransformPoint(center + new Vector3(
                        (i & 1) == 0 ? -size.x : size.x, (i & 2) == 0 ? -size.y : size.y, (i & 4) == 0 ? -size.z : size.z) * 0.5f);
                    min = new Vector3(MathF.Min(min.x, c.x), MathF.Min(min.y, c.y), MathF.Min(min.z, c.z));
                    max = new Vector3(MathF.Max(max.x, c.x), MathF.Max(max.y, c.y), MathF.Max(max.z, c.z));
                }
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal Vector3 worldCenter => transform.TransformPoint(center);

        internal float worldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * MathF.Max(MathF.Abs(s.x), MathF.Max(MathF.Abs(s.y), MathF.Abs(s.z)));
            }
        }

        public override Bounds bounds => new Bounds(worldCenter, Vector3.one * (2 * worldRadius));

        internal override float Cast(Vector3 origin, Vector3 dir)
        {
            Vector3 m = origin - worldCenter;
            float r = worldRadius, b = Vector3.Dot(m, dir), c = m.sqrMagnitude - r * r;
            if (c <= 0)
                return -1;
            float disc = b * b - c;
            if (b > 0 || disc < 0)
                return -1;
            return -b - MathF.Sqrt(disc);
        }
    }

    /// <summary>
    /// Only the other collider is filled in; Unity's Collision also gives the contact points, the
    /// relative velocity and the other object's rigidbody and transform.
    /// </summary>
    public class Collision
    {
        public Collider collider;
    }

    /// <summary>
    /// There is no gravity, mass or drag here, and colliders never push bodies apart: the velocity
    /// stays as set and Physics.Step only adds it to the position. In Unity, a body falls under
    /// gravity by default.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;

        // Force mode: the push acts over one physics step on a body of mass 1, falling to zero at the radius.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f)
        {
            if (isKinematic)
                return;
            Vector3 dir = transform.position - explosionPosition;
            float dist = dir.magnitude;
            if (explosionRadius > 0 && dist > explosionRadius)
                return;
            float falloff = explosionRadius > 0 ? 1 - dist / explosionRadius : 1;
            dir.y += upwardsModifier;
            velocity += dir.normalized * (explosionForce * falloff * Engine.Step);
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public float distance;
        public Collider collider;
        public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
        // As Unity: the body's transform when there is one, else the collider's.
        public Transform transform => rigidbody != null ? rigidbody.transform : collider != null ? collider.transform : null;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        // Pairs overlapping at the last step, with whether the pair is a trigger pair.
        static Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool>();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit[] hits = RaycastAll(new Ray(origin, direction), maxDistance, layerMask);
            hitInfo = hits.Length > 0 ? hits[0] : default(RaycastHit);
            return hits.Length > 0;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        }

        // Hits nearest first.
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = new List<RaycastHit>();
            Vector3 dir = ray.direction.normalized;
            foreach (Collider c in SceneWalk.All<Collider>())
            {
                if (!c.live || (layerMask & (1 << c.gameObject.layer)) == 0)
                    continue;
                float t = c.Cast(ray.origin, dir);
                if (t >= 0 && t <= maxDistance)
                    hits.Add(new RaycastHit { distance = t, collider = c });
            }
            // Unity's RaycastAll gives its results in no set order, so sorting here is more than
            // Unity promises.
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = ~0)
        {
            return SceneWalk.All<Collider>().FindAll(c => c.live && (layerMask & (1 << c.gameObject.layer)) != 0 && c.Touches(position, radius)).ToArray();
        }

        // One frame: moves free bodies, then sends trigger enter/exit and collision enter from the overlaps.
        internal static void Step()
        {
            List<Collider> all = SceneWalk.All<Collider>().FindAll(c => c.live);
            foreach (Rigidbody rb in SceneWalk.All<Rigidbody>())
                if (!rb.isKinematic && rb.gameObject.activeInHierarchy && rb.velocity.sqrMagnitude > 0)
                    rb.transform.position += rb.velocity * Time.deltaTime;

            List<Bounds> boxes = all.ConvertAll(c => c.bounds);
            List<Rigidbody> bodies = all.ConvertAll(c => c.attachedRigidbody);
            var now = new Dictionary<(Collider, Collider), bool>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    Rigidbody ra = bodies[i], rb = bodies[j];
                    bool trigger = a.isTrigger || b.isTrigger;
                    // A solid pair here needs a Rigidbody on only one side, even a kinematic one,
                    // and a trigger pair needs none. Unity sends no collision messages between two
                    // kinematic bodies and no trigger messages when neither collider has a
                    // Rigidbody.
                    if (a.gameObject == b.gameObject || (ra != null && ra == rb) || (!trigger && ra == null && rb == null))
                        continue;
                    if (Collider.BoxesTouch(boxes[i], boxes[j]) && (!(a is SphereCollider || b is SphereCollider) || a.Overlaps(b)))
                        now[(a, b)] = trigger;
                }

            // Unity also sends OnTriggerStay, OnCollisionStay and OnCollisionExit; none of them is
            // sent here.
            var old = contacts;
            contacts = now;
            foreach (var pair in now)
                if (!has(old, pair.Key))
                {
                    if (pair.Value)
                        sendTrigger(pair.Key.Item1, pair.Key.Item2, "OnTriggerEnter");
                    else
                    {
                        sendTo(pair.Key.Item1, "OnCollisionEnter", new Collision { collider = pair.Key.Item2 });
                        sendTo(pair.Key.Item2, "OnCollisionEnter", new Collision { collider = pair.Key.Item1 });
                    }
                }
            // Pairs that came apart while both stay alive; a destroyed or disabled one leaves silently, as in Unity.
            foreach (var pair in old)
            {
                Collider a = pair.Key.Item1, b = pair.Key.Item2;
                if (pair.Value && !has(now, pair.Key) && a != null && b != null && a.live && b.live)
                    sendTrigger(a, b, "OnTriggerExit");
            }
        }

        // Either way round, as the hierarchy order may change.
        static bool has(Dictionary<(Collider, Collider), bool> pairs, (Collider, Collider) p) => pairs.ContainsKey(p) || pairs.ContainsKey((p.Item2, p.Item1));

        static void sendTrigger(Collider a, Collider b, string message)
        {
            sendTo(a, message, b);
            sendTo(b, message, a);
        }

        // The message goes to the collider's object and to its body's object when that is another one.
        static void sendTo(Collider target, string message, object arg)
        {
            if (target == null)
                return;
            GameObject go = target.gameObject;
            Rigidbody rb = target.attachedRigidbody;
            go.SendMessage(message, arg);
            if (rb != null && rb.gameObject != go)
                rb.gameObject.SendMessage(message, arg);
        }
    }

    // Components of the active scene in hierarchy order (depth first, roots in order).
    internal static class SceneWalk
    {
        internal static List<T> All<T>() where T : Component
        {
            var list = new List<T>();
            foreach (GameObject root in SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects())
                walk(root.transform, list);
            return list;
        }

        static void walk<T>(Transform t, List<T> list) where T : Component
        {
            list.AddRange(t.GetComponents<T>());
            for (int i = 0; i < t.childCount; i++)
                walk(t.GetChild(i), list);
        }
    }
}
