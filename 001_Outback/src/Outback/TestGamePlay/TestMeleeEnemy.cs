/*
 * Melee attack for an enemy. While a TestPlayerHealth is inside its trigger, it hits that target
 * every 2 seconds and turns to face it. SetDamageMultiplayer scales the damage from baseDamge.
 */
using Outback.Core;
using System.Collections;
using UnityEngine;

namespace Outback.TestGamePlay
{
    public class TestMeleeEnemy : MonoBehaviour
    {
        [SerializeField]
        private float m_Damage;

        /// <summary>
        /// Damage before any multiplier; the Damage setter and Awake both reset it to the current
        /// value.
        /// </summary>
        private float baseDamge;

        private TestPlayerHealth target;
        private Coroutine coroutine;
        private Animator animator;

        private float damageMultiplayer;

        public float Damage
        {
            get { return m_Damage; }
            set
            {
                m_Damage = value;
                baseDamge = Damage;
            }
        }

        private void Awake()
        {
            animator = GetComponent<Animator>();
            baseDamge = Damage;
        }

        private void Update()
        {
            // Turning runs only while an attack loop is alive. Slerp by 10 times deltaTime eases
            // toward the target instead of snapping to it.
            if (coroutine != null && target)
            {
                var lookRot = Quaternion.LookRotation(target.transform.position - transform.position);
                transform.rotation = Quaternion.Slerp(transform.rotation, lookRot, 10 * Time.deltaTime);
            }
        }

        private IEnumerator attackCoroutine(float delay)
        {
            while (true)
            {
                if (!target)
                    break;

                animator.SetTrigger("Attack");
                // The first hit lands as soon as the loop starts. After the target leaves, the
                // loop notices only when it next wakes, up to 2 s later.
                target.SetDamage(Damage, SniperTarget.BaseBody);

                yield return new WaitForSeconds(delay);
            }

            coroutine = null;
            yield break;
        }

        private void OnTriggerEnter(Collider other)
        {
            var ts = other.transform.GetComponent<TestPlayerHealth>();
            if (ts)
            {
                target = ts;
                // On re-entry the running loop is reused, so there is never a second stream of
                // hits.
                if (coroutine == null)
                    coroutine = StartCoroutine(attackCoroutine(2));
            }
        }

        private void OnTriggerExit(Collider other)
        {
            var ts = other.transform.GetComponent<TestPlayerHealth>();
            if (ts)
            {
                target = null;
            }
        }

        public void SetDamageMultiplayer(float multiplayer)
        {
            // The multiplier only grows. It starts at 0, so a first call with 1.5 gives base times
            // 1.5; a later call with 1.2 keeps 1.5 and recomputes the same damage. A value of 0 is
            // ignored.
            if (multiplayer == 0 || damageMultiplayer == multiplayer)
                return;

            if (damageMultiplayer < multiplayer)
            {
                damageMultiplayer = multiplayer;
            }

            m_Damage = baseDamge * damageMultiplayer;
        }
    }
}
