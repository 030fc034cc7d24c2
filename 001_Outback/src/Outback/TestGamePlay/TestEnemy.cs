/*
 * Ties an enemy object to its preset. Init copies the preset's health, critical points, damage and
 * speed onto whichever health, melee, NavMeshAgent and splineMove components are present. Die
 * removes the enemy from WavesController.Enemies, the list the wave events wait to see empty.
 */
using Outback.FX;
using SWS;
using UnityEngine;

namespace Outback.TestGamePlay
{
    public class TestEnemy : MonoBehaviour
    {
        [HideInInspector]
        public EnemyEditor Enemy;
        private TestMoveNavMesh movementComponent;
        /// <summary>
        /// Looks up TestMoveNavMesh on first use and caches it; it looks again whenever the cached
        /// reference is missing.
        /// </summary>
        public TestMoveNavMesh MovementComponent
        {
            get
            {
                if (!movementComponent)
                {
                    movementComponent = GetComponent<TestMoveNavMesh>();
                }
                return movementComponent;
            }
        }

        private void Start()
        {

        }

        public void Die()
        {
            WavesController.Instanse.Enemies.Remove(this);
        }

        public void Init(EnemyEditor enemy, PathManager path)
        {
            Enemy = enemy;
            var health = GetComponent<TestHealthBase>();
            health.MaxHealth = enemy.Health;
            health.Init(enemy.SniperCriticalPoints.ToArray());
            var melee = GetComponent<TestMeleeEnemy>();
            if (melee)
                melee.Damage = enemy.Damage;
            // The preset speed goes to whichever mover the enemy has.
            var agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
            if (agent)
                agent.speed = enemy.Speed;
            var move = GetComponent<splineMove>();
            if (move)
            {
                move.speed = enemy.Speed;
                if (path)
                    move.SetPath(path);
            }
        }
    }
}
