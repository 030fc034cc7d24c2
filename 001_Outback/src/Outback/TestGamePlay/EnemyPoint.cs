/*
 * Keeps the PointBase trigger handling, then passes any entering TestEnemy, together with this
 * point, to the inherited enemyFindPath.
 */
using UnityEngine;

namespace Outback.TestGamePlay
{
    public class EnemyPoint : PointBase
    {
        protected override void OnTriggerEnter(Collider other)
        {
            base.OnTriggerEnter(other);

            //На случай, если враг залетит в триггер
            var enemy = other.GetComponent<TestEnemy>();
            if (enemy)
            {
                enemyFindPath(enemy, this);
            }
        }
    }
}
