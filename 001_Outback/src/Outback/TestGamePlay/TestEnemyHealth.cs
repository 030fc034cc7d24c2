/*
 * Enemy health built on TestHealthBase. Each hit plays a hit or critical reaction, reports the
 * damage through GameInput and spawns a short-lived hit effect. Die plays a death scenario and
 * strips the components that let the enemy act.
 */
using Outback.Core;
using Outback.FX;
using UnityEngine;

namespace Outback.TestGamePlay
{
    public class TestEnemyHealth : TestHealthBase
    {
        [SerializeField]
        private GameObject m_hitEffect;

        private Animator animator;

        protected override void Start()
        {
            base.Start();
            animator = GetComponent<Animator>();
        }

        public override void Init(SniperCriticalPointEditor[] sniperCriticalPoint)
        {
            base.Init(sniperCriticalPoint);
        }

        public override void SetDamage(float val, SniperTarget target)
        {
            // The base runs first, so HP already includes this hit. Reactions play only while the
            // enemy is still alive, but the damage report is sent either way.
            base.SetDamage(val, target);

            if (target == SniperTarget.CriticalPoint)
            {
                if (HP > 0)
                {
                    if (animator) animator.SetTrigger("Crit");
                }
                
                GameInput.Action_EnemiesCriticalDamage(val, true);
            }
            else
            {
                if (HP > 0)
                {
                    if (animator) animator.SetTrigger("Hit");
                }
                
                GameInput.Action_EnemiesCriticalDamage(val, false);
            }

            if (m_hitEffect)
            {
                var ps = Instantiate(m_hitEffect, transform.position, transform.rotation, transform);
                // The effect is parented to the enemy so it follows it, and it is removed after 2
                // seconds.
                Destroy(ps, 2);
            }
        }

        public override void Die()
        {
            var animations = GetComponents<DeathScenario_Base>();
            if (animations.Length > 0)
            {
                // Random.Range with integers excludes the upper bound, so any attached scenario
                // can be chosen. With no scenarios, the Die trigger plays instead.
                var anim = animations[Random.Range(0, animations.Length)];
                anim.StartScenario();
            }
            else
            {
                if (animator) animator.SetTrigger("Die");
            }

            if (GetComponent<AudioSource>()) Destroy(GetComponent<AudioSource>());

            if (GetComponent<TestMeleeEnemy>()) Destroy(GetComponent<TestMeleeEnemy>());
            GetComponent<TestEnemy>().Die();

            Destroy(GetComponent<TestEnemy>());
            Destroy(GetComponent<TestMoveNavMesh>());
            base.Die();
        }
    }
}
