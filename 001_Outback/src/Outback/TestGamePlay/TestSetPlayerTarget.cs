/*
 * UI handlers. SetTarget raises the select-enemy action with the given health, no enemy and the
 * BaseBody aim point. ReBuildNavMesh asks the navmesh controller to rebuild.
 */
using UnityEngine;

namespace Outback.TestGamePlay 
{
    public class TestSetPlayerTarget : MonoBehaviour
    {
        /// <summary>
        /// Set Character target by Dropdown  
        /// </summary>
        /// <param name="target"></param>
        public void SetTarget(TestEnemyHealth target)
        {
            TestGameInput.Action_SelectEnemy.Invoke(target, null, Outback.Core.SniperTarget.BaseBody);
        }

        public void ReBuildNavMesh()
        {
            NavMeshSurfaceController.Instance.BuildNavMesh();
        }
    }
}
