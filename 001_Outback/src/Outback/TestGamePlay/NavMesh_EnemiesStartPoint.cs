/*
 * Spawns a wave of NavMesh enemies one unit above this point. Start registers the point with
 * WavesController. StartWave creates every enemy at once and hides it, and a coroutine reveals
 * each one after its own delay, gives it a target and adds it to WavesController.Enemies. The
 * delays add up in order, as in EnemiesStartPoint.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Outback.TestGamePlay
{
    public class NavMesh_EnemiesStartPoint : MonoBehaviour
    {
        [SerializeField]
        private Transform[] m_Target;
        public int SequenceIndex;
        public List<EnemyParam> Enemies;

        private List<TestEnemy> testEnemies;

        private void Start()
        {
            WavesController.Instanse.NavMeshEnemiesStartPoints.Add(this);
        }

        public void StartWave()
        {
            testEnemies = new List<TestEnemy>();

            foreach (var enemy in Enemies)
            {
                var e = DataController.CreateNavMeshEnemy(enemy.EnemyName, transform.position + Vector3.up);
                testEnemies.Add(e);
                e.gameObject.SetActive(false);
            }

            StartCoroutine(enemyStartRoutine());
        }

        private IEnumerator enemyStartRoutine()
        {
            int index = 0;
            int targetIndex = 0;
            foreach (var enemyParam in Enemies)
            {
                yield return new WaitForSeconds(enemyParam.DelayTime);
                testEnemies[index].gameObject.SetActive(true);

                // Targets go round robin, so 4 enemies over 2 targets get targets 0, 1, 0 and 1.
                // With no targets assigned, each enemy calls FindTarget instead.
                if (m_Target.Length != 0)
                {
                    testEnemies[index].MovementComponent.Target = m_Target[targetIndex];
                    targetIndex++;
                    if (targetIndex >= m_Target.Length)
                    {
                        targetIndex = 0;
                    }
                }
                else
                {
                    testEnemies[index].MovementComponent.FindTarget();
                }

                WavesController.Instanse.Enemies.Add(testEnemies[index]);

                index++;
            }
        }
    }

}
