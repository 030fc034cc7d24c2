/*
 * Reroutes spline enemies at a fork. Paths whose colliders enter the trigger are collected. Each
 * TestEnemy that enters is given one of those paths other than the one it arrived on, picked at
 * random or in turn. Awake builds the NavMesh of the NavMeshSurface found among the children.
 */
using SWS;
using System.Collections.Generic;
using UnityEngine;

namespace Outback.TestGamePlay
{
    public class EnemySplitPoint : MonoBehaviour
    {
        [SerializeField]
        private bool m_IsRandom;

        public bool IsRandom
        {
            get { return m_IsRandom; }
            set { m_IsRandom = value; }
        }

        List<PathManager> paths = new List<PathManager>();
        int pathIndex;

        private void Awake()
        {
            GetComponentInChildren<UnityEngine.AI.NavMeshSurface>().BuildNavMesh();
        }

        /// <summary>
        /// A collider under a PathManager counts only as a path, and the method returns before the
        /// enemy check.
        /// </summary>
        private void OnTriggerEnter(Collider other)
        {
            var path = other.GetComponentInParent<PathManager>();
            if (path)
            {
                paths.Add(path);
                return;
            }

            var enemy = other.GetComponent<TestEnemy>();
            if (enemy)
            {
                // The path the enemy arrived on is left out of this enemy's choice; the list keeps it
                // for the next ones.
                var path2 = enemy.GetComponent<splineMove>().pathContainer;
                var choice = copyPaths(path2);

                if (m_IsRandom)
                {
                    pathIndex = Random.Range(0, choice.Count);
                }
                else
                {
                    // pathIndex is shared by all enemies and moves before it is used. With paths
                    // A, B and C and enemies arriving on A, the choice is B and C: the first enemy
                    // gets C (index 1) and the next gets B (index wraps to 0).
                    pathIndex += 1;
                    if (pathIndex > choice.Count - 1)
                    {
                        pathIndex = 0;
                    }
                }

                if (choice.Count > 0)
                {
                    enemy.GetComponent<splineMove>().SetPath(choice[pathIndex]);
                }
            }
        }

        private List<PathManager> copyPaths(PathManager withoutPath)
        {
            List<PathManager> p = new List<PathManager>();
            foreach (var path in paths)
            {
                if(path != withoutPath)
                {
                    p.Add(path);
                }
            }

            return p;
        }

    }
}
