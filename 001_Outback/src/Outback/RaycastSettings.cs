/*
 * Scene singleton holding layer masks for enemy raycasts; Instance is set in Awake, so readers
 * must run after it.
 */
using UnityEngine;

namespace Outback
{
    public class RaycastSettings : MonoBehaviour
    {
        public static RaycastSettings Instance;

        public LayerMask EnemyRaycastGround;
        public LayerMask EnemyRaycastMask;

        private void Awake()
        {
            Instance = this; 
        }
    }
}
