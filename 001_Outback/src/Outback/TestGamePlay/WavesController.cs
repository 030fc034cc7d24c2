using System.Collections.Generic;
using UnityEngine;

namespace Outback.TestGamePlay
{
    /// <summary>
    /// The level's spawners and its living enemies; an enemy is listed from its release until it
    /// dies.
    /// </summary>
    public class WavesController : MonoBehaviour
    {
        public static WavesController Instanse;

        public List<TestEnemy> Enemies = new List<TestEnemy>();
        public List<EnemiesStartPoint> EnemiesStartPoints = new List<EnemiesStartPoint>();
        public List<NavMesh_EnemiesStartPoint> NavMeshEnemiesStartPoints = new List<NavMesh_EnemiesStartPoint>();

        private void Awake()
        {
            Instanse = this;
        }
    }
}
