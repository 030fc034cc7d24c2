namespace Outback.TestGamePlay
{
    /// <summary>
    /// Health whose critical points can come from preset data, and that can be refilled at once.
    /// </summary>
    public class TestHealthBase : HealthBase
    {
        /// <summary>
        /// Replaces the critical points with one per preset entry, carrying its multipliers.
        /// </summary>
        public virtual void Init(SniperCriticalPointEditor[] sniperCriticalPoints)
        {
            m_criticalPoints = new SniperCriticalPoint[sniperCriticalPoints.Length];
            for (int i = 0; i < sniperCriticalPoints.Length; i++)
            {
                var data = sniperCriticalPoints[i];
                var point = gameObject.AddComponent<SniperCriticalPoint>();
                point.SniperTarget = data.SniperTarget;
                point.NameKey = data.Name;
                point.DamageMultiplayer = data.DamageMultiplier;
                point.Accuracy = data.AccuracyMultiplier;
                point.EnemyDamageMultiplayer = data.EnemyDamage;
                point.SpeedMultiplayer = data.Speed;
                m_criticalPoints[i] = point;
            }
        }

        public void SetMaxHealth()
        {
            // Stops the running damage slides, which would pull HP back down.
            StopAllCoroutines();
            hp = m_MaxHealth;
            if (m_healthSlider)
            {
                m_healthSlider.SetValue(1f, false);
            }
        }

        public override void Die()
        {
            base.Die();
            // The dead lose their health, so weapons drop them and look for another target.
            Destroy(this);
        }
    }
}
