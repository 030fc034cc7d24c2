/*
 * Health for a level object that can be blown apart. Die destroys the listed map objects, fires
 * the optional animator trigger and shows m_EnableObj. It then unregisters and removes any
 * TestEnemy and removes this component, without calling the base Die.
 */
using Outback.Core;
using System.Collections;
using UnityEngine;

namespace Outback.TestGamePlay
{
    public class TestDestroybleLevelObject : TestEnemyHealth
    {
        [SerializeField]
        private GameObject[] m_MapObjects;

        [SerializeField]
        private GameObject m_EnableObj;

        [SerializeField]
        private Animator m_Animator;
        [SerializeField]
        private string m_Trigger;

        private Coroutine damageRoutine;

        public override void Die()
        {
            foreach (var item in m_MapObjects)
            {
                Destroy(item);
            }

            if (m_Animator && !string.IsNullOrEmpty(m_Trigger))
            {
                m_Animator.SetTrigger(m_Trigger);
            }
            
            m_EnableObj.SetActive(true);

            if (GetComponent<TestEnemy>()) GetComponent<TestEnemy>().Die();
            Destroy(GetComponent<TestEnemy>());
            Destroy(this);
        }

        /// <summary>
        /// Only one delayed hit can be pending. While it waits its 0.4 s, further calls are
        /// dropped, so the pending hit keeps the value it was queued with.
        /// </summary>
        public void SetDelayDamage(float val, SniperTarget target)
        {
            if(damageRoutine == null)
                damageRoutine = StartCoroutine(delaySetDamageRoutine(val, target));
        }

        private IEnumerator delaySetDamageRoutine(float val, SniperTarget target)
        {
            yield return new WaitForSeconds(.4f);
            // Cleared before SetDamage runs, so that the next call can queue a hit again.
            damageRoutine = null;
            SetDamage(val, target);
        }
    }
}
