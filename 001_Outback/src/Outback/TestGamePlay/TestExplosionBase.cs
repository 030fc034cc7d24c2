/*
 * Applies a one-time area hit. Every collider within m_Radius that has TestHealthBase takes damage
 * that falls off with distance, and destroyable level objects receive theirs through the delayed
 * path. The component then removes itself.
 */
using Outback.Core;
using UnityEngine;

namespace Outback.TestGamePlay
{
    public class TestExplosionBase : MonoBehaviour
    {
        [SerializeField]
        private float m_Radius;

        [SerializeField]
        private SniperTarget m_SniperTarget = SniperTarget.None;

        [SerializeField]
        private float m_MaxDamage = 10f;
        [SerializeField]
        private float m_MinDamage = 1f;

        protected virtual void Start()
        {
            Explode();
        }

        // Using for setting all damage when object spawned
        public void Explode()
        {
            var colliders = Physics.OverlapSphere(transform.position, m_Radius);
            foreach (var collider in colliders)
            {
                var health = collider.GetComponent<TestHealthBase>();
                if (health)
                {
                    float dist = Vector3.Distance(transform.position, health.transform.position);
                    // Mathf.Lerp clamps its factor to 0..1. With radius 10, min 1 and max 10, a
                    // distance of 5 gives 5.5 and a distance of 0 gives 10. A health object whose
                    // centre lies outside the radius gets 1.
                    float damage = Mathf.Lerp(m_MinDamage, m_MaxDamage, 1 - dist / m_Radius);

                    var objHealth = collider.GetComponent<TestDestroybleLevelObject>();
                    if (objHealth)
                    {
                        objHealth.SetDelayDamage(damage, m_SniperTarget);
                    }
                    else
                    {
                        health.SetDamage(damage, m_SniperTarget);
                    }
                }
            }

            // Destroying only this component keeps the object but stops it from exploding again.
            Destroy(this);
        }
    }
}
