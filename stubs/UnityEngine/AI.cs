// Stand-in for the Unity engine (UnityEngine.AI): agents walk straight to their destination; no nav mesh is solved.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public bool isStopped;
        public bool hasPath { get; private set; }
        public bool isOnNavMesh => true;
        public Vector3 velocity { get; private set; }

        private Vector3 target;

        // Straight-line distance left, 0 without a path; within a hair of the stopping distance counts as there.
        public float remainingDistance
        {
            get
            {
                float d = hasPath ? Vector3.Distance(transform.position, target) : 0f;
                return d <= stoppingDistance + 1e-4f ? Mathf.Min(d, stoppingDistance) : d;
            }
        }

        public bool SetDestination(Vector3 target)
        {
            this.target = target;
            hasPath = true;
            return true;
        }

        // Walks at speed in scaled time, stops at the stopping distance, turns (on the ground plane) to face the way it goes.
        private void Update()
        {
            velocity = Vector3.zero;
            float left = remainingDistance - stoppingDistance;
            if (isStopped || !hasPath || left <= 0f || Time.deltaTime <= 0f)
                return;
            Vector3 dir = (target - transform.position).normalized;
            float step = Mathf.Min(speed * Time.deltaTime, left);
            transform.position += dir * step;
            velocity = dir * (step / Time.deltaTime);
            Vector3 flat = new Vector3(dir.x, 0, dir.z);
            if (flat.sqrMagnitude > 1e-6f)
                transform.rotation = Quaternion.LookRotation(flat);
        }
    }

    public class NavMeshSurface : Behaviour
    {
        // Times the mesh was built; there is nothing to solve.
        public int BuildCount { get; private set; }

        public void BuildNavMesh()
        {
            BuildCount++;
        }
    }
}
