/*
 * Builds the path demo scene from two local helpers: Path makes a PathManager whose waypoints are
 * child objects, and Walker puts a splineMove on a new object with a path and a speed. The
 * CameraInputDemo on the first walker is kept so the trigger's listener can show its message
 * through it.
 */
using SWS;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;

namespace OutbackHost
{
    public static partial class Scenes
    {
        // The path demos: a walker paused until Up, a walker scrubbed by the arrows, a turning door part,
        // and a nav walker whose path crosses a trigger wired to an explosion among bodies.
        static void Paths()
        {
            MainCamera(0, 20, -20);

            // A path whose waypoints (x, y, z triples) are its children.
            PathManager Path(string name, params float[] p)
            {
                var path = Obj(name).AddComponent<PathManager>();
                // p must hold a multiple of three numbers. i / 3 numbers the waypoints 0, 1, 2, so
                // Path1's nine numbers give three waypoints.
                for (int i = 0; i < p.Length; i += 3)
                    Obj("Waypoint" + i / 3, path.transform, p[i], p[i + 1], p[i + 2]);
                return path;
            }

            GameObject Walker(string name, PathManager path, float speed)
            {
                var move = Obj(name).AddComponent<splineMove>();
                move.pathContainer = path;
                move.speed = speed;
                return move.gameObject;
            }

            var info = Walker("CameraWalker", Path("Path1", 0, 0, 0, 0, 0, 10, 10, 0, 10), 5).AddComponent<CameraInputDemo>();
            Walker("InputWalker", Path("Path2", 20, 0, 0, 20, 0, 10, 30, 0, 10), 2).AddComponent<PathInputDemo>().gameObject.AddComponent<Animator>();

            var part = Obj("DoorPart", Obj("Door", null, -20).transform).AddComponent<RotationHelper>();
            part.duration = 2;
            part.rotation = 360;
            Obj("Handle", part.transform, 0, 1);

            var agent = Obj("Agent", null, 0, 0, -30);
            agent.AddComponent<NavMeshAgent>();
            agent.AddComponent<BoxCollider>().isTrigger = true;
            agent.AddComponent<Rigidbody>();
            // Path3 starts at (10, 0, -30), where the trigger sits, and runs to (10, 0, -40).
            agent.AddComponent<navMove>().pathContainer = Path("Path3", 10, 0, -30, 10, 0, -40);

            var trigger = Obj("Trigger", null, 10, 0, -30);
            var box = trigger.AddComponent<BoxCollider>();
            box.isTrigger = true;
            box.size = new Vector3(2, 2, 2);
            var events = trigger.AddComponent<EventCollisionTrigger>();
            // myEvent gets a fresh UnityEvent before listeners are added. The listeners run in the
            // order added: the message first, then ApplyForce(500).
            events.myEvent = new UnityEvent();
            events.myEvent.AddListener(() => info.ShowInformation("Something entered the trigger"));
            events.myEvent.AddListener(() => events.ApplyForce(500));
            foreach (var (name, x, z) in new[] { ("Crate1", 12f, -30f), ("Crate2", 10f, -33f) })
            {
                var crate = Obj(name, null, x, 0, z);
                crate.AddComponent<BoxCollider>();
                crate.AddComponent<Rigidbody>();
            }
        }
    }
}
