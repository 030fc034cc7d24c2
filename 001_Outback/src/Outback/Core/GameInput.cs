using System;

namespace Outback.Core
{
    /// <summary>
    /// Static event hub of the original layer; the empty defaults keep Invoke from failing when
    /// nobody is subscribed.
    /// </summary>
    public static class GameInput
    {
        public static Action<HealthBase, EnemyBase, SniperTarget> Action_SelectEnemy = (HealthBase health, EnemyBase enemy, SniperTarget target) => { };

        public static Action<HealthBase, EnemyBase> Action_SelectEnemySniperMode = (HealthBase health, EnemyBase enemy) => { };

        public static Action<float> Action_TimeScale = (float scale) => { };

        public static Action Action_EscapeGame = () => { };

        public static Action<float, bool> Action_EnemiesCriticalDamage = (float damage, bool isCritical) => { };
    }
}
