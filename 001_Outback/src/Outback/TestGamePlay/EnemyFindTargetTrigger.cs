/*
 * Clears the CharacterTarget of any EnemyMoveNavMesh whose collider enters this trigger; colliders
 * without one are ignored.
 */
using UnityEngine;

namespace Outback.TestGamePlay
{
    public class EnemyFindTargetTrigger : MonoBehaviour
    {
        private void OnTriggerEnter(Collider other)
        {
            var mov = other.GetComponent<EnemyMoveNavMesh>();
            if (mov)
            {
                mov.CharacterTarget = null;
            }
        }
    }
}
