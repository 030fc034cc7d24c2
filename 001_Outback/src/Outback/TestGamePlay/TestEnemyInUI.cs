/*
 * Holds the enemy one UI arrow stands for, written and read by TestDirectionEnemiesInUI.
 */
using UnityEngine;

namespace Outback.TestGamePlay 
{
    public class TestEnemyInUI : MonoBehaviour
    {
        private TestEnemy enemy;
        public TestEnemy Enemy { 
            get { return enemy; } 
            set { enemy = value; } 
        }   
    }
}
