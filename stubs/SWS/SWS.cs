// Stand-in for Simple Waypoint System (SWS): paths of child waypoints, and walkers that follow them.
using DG.Tweening;
using UnityEngine;
using UnityEngine.AI;

namespace SWS
{
    // The waypoints are the children, in sibling order.
    public class PathManager : MonoBehaviour
    {
        public Vector3[] GetPathPoints()
        {
            Vector3[] points = new Vector3[transform.childCount];
            for (int i = 0; i < points.Length; i++)
            {
                points[i] = transform.GetChild(i).position;
            }
            return points;
        }
    }

    // Walks its path in straight segments at speed (units a second), facing the way it goes.
    public class splineMove : MonoBehaviour
    {
        public PathManager pathContainer;
        public float speed = 5f;
        public Tween tween;

        // Starts from the first waypoint; a running move starts over.
        public void StartMove()
        {
            if (tween != null) tween.killed = true;
            Vector3[] points = pathContainer.GetPathPoints();
            float[] dist = new float[points.Length];
            for (int i = 1; i < points.Length; i++)
            {
                dist[i] = dist[i - 1] + Vector3.Distance(points[i - 1], points[i]);
            }
            float length = dist[points.Length - 1];
            tween = new Tween(this, length / speed, p => place(points, dist, p * length));
            tween.fullPosition = 0f;
        }

        public void SetPath(PathManager newPath)
        {
            pathContainer = newPath;
            StartMove();
        }

        // Resumes by itself after seconds, if more than 0.
        public void Pause(float seconds = 0f)
        {
            if (tween == null) return;
            tween.Pause();
            if (seconds > 0f) Invoke("Resume", seconds);
        }

        public void Resume()
        {
            if (tween != null) tween.Play();
        }

        private void place(Vector3[] points, float[] dist, float d)
        {
            int i = 1;
            while (i < points.Length - 1 && dist[i] < d)
            {
                i++;
            }
            Vector3 a = points[i - 1];
            Vector3 b = points[i];
            float segment = dist[i] - dist[i - 1];
            transform.position = segment > 0f ? Vector3.Lerp(a, b, (d - dist[i - 1]) / segment) : b;
            if (segment > 0f) transform.rotation = Quaternion.LookRotation(b - a);
        }
    }

    // Walks its path from Start with the object's NavMeshAgent, waypoint after waypoint.
    public class navMove : MonoBehaviour
    {
        public PathManager pathContainer;
        private NavMeshAgent agent;
        private Vector3[] points;
        private int index = -1;   // the waypoint walked to, -1 when not walking

        private void Start()
        {
            agent = GetComponent<NavMeshAgent>();
            points = pathContainer.GetPathPoints();
            index = 0;
            agent.SetDestination(points[0]);
        }

        private void Update()
        {
            if (index < 0 || agent.remainingDistance > agent.stoppingDistance) return;
            index++;
            if (index < points.Length) agent.SetDestination(points[index]);
            else index = -1;
        }

        public void Stop()
        {
            index = -1;
            if (agent.enabled) agent.isStopped = true;
        }
    }
}
