using SWS;
using System.Collections.Generic;
using UnityEngine;

namespace Outback.TestGamePlay
{
    /// <summary>
    /// Collects the paths that touch this point and sends enemies on one of them.
    /// </summary>
    public class PointBase : MonoBehaviour
    {
        protected List<PathManager> paths = new List<PathManager>();

        protected virtual void OnTriggerEnter(Collider other)
        {
            var path = other.GetComponentInParent<PathManager>();
            if (path)
            {
                paths.Add(path);
            }
        }

        /// <summary>
        /// Sends the enemy on a random path of the point other than the one it came by.
        /// </summary>
        protected void enemyFindPath(TestEnemy enemy, PointBase point)
        {
            var move = enemy.GetComponent<splineMove>();
            var others = point.paths.FindAll(x => x != move.pathContainer);
            if (others.Count > 0)
            {
                move.SetPath(others[Random.Range(0, others.Count)]);
            }
        }
    }
}
