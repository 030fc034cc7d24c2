/*
 * Holds the enemy assigned to this point in Enemy, and clears it once that same enemy's collider
 * leaves the trigger; any other collider that leaves is ignored.
 */
using SWS;
using UnityEngine;

namespace Outback.TestGamePlay
{
    public class AttackPoint : MonoBehaviour
    {
        private PathManager path;
        private TestEnemy enemy;

        public TestEnemy Enemy { get; set; }

        private void OnTriggerExit(Collider other)
        {
            if (Enemy == null)
            {
                return;
            }

            var enemy = other.GetComponent<TestEnemy>();
            if (enemy == Enemy)
            {
                Enemy = null;
            }
        }

    }
}
