/*
 * Spawns a wave of spline-following enemies at this point and puts each one on a path. Start
 * registers the point with WavesController, and trigger contacts collect the PathManager paths
 * that touch it. StartWave creates every enemy at once and hides it. A coroutine then reveals the
 * enemies one by one after their delays, adds each to WavesController.Enemies and hands out the
 * collected paths in turn.
 */
using SWS;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Outback.TestGamePlay
{
    public class EnemiesStartPoint : MonoBehaviour
    {
        public int SequenceIndex;
        public List<EnemyParam> Enemies;

        private List<PathManager> paths;
        private List<TestEnemy> testEnemies;

        private void Start()
        {
            paths = new List<PathManager>();
            WavesController.Instanse.EnemiesStartPoints.Add(this);
        }

        public void StartWave()
        {
            testEnemies = new List<TestEnemy>();
            foreach (var enemy in Enemies)
            {
                var e = DataController.CreateEnemy(enemy.EnemyName, transform.position, null);
                testEnemies.Add(e);
                e.gameObject.SetActive(false);
            }

            // The coroutine waits on each delay in order, so the delays add up: delays of 1 and 2
            // reveal enemies at 1 s and 3 s.
            StartCoroutine(enemyStartRoutine());
        }

        private IEnumerator enemyStartRoutine()
        {
            int pathIndex = 0;
            int index = 0;
            foreach (var enemyParam in Enemies)
            {
                yield return new WaitForSeconds(enemyParam.DelayTime);
                testEnemies[index].gameObject.SetActive(true);

                WavesController.Instanse.Enemies.Add(testEnemies[index]);
                // Each enemy takes the next path that touches this point.
                if (paths.Count > 0)
                {
                    testEnemies[index].GetComponent<splineMove>().SetPath(paths[pathIndex++]);
                }

                index++;

                // Wrapping the index gives round robin, so 3 enemies over 2 paths take paths 0, 1
                // and 0.
                if (pathIndex >= paths.Count)
                {
                    pathIndex = 0;
                }
            }
        }

        private void OnTriggerEnter(Collider other)
        {
            var path = other.GetComponentInParent<PathManager>();
            if (path)
            {
                paths.Add(path);
            }
        }


    }

    [System.Serializable]
    public class EnemyParam
    {
        public string EnemyName;
        public float DelayTime;
    }

}
