/*
 * Health object whose death destroys its linked map objects, fires an optional animator trigger,
 * enables a replacement object, and then removes this component and the EnemyBase component,
 * leaving the GameObject itself in place.
 */
using UnityEngine;
using Outback.TestGamePlay;

namespace Outback.NPC
{
    public class DestoyableLevelObject : TestEnemyHealth
    {
        [SerializeField] private GameObject[] m_MapObjects;
        [SerializeField] private GameObject m_EnableObj;
        [SerializeField] private Animator m_Animator;
        [SerializeField] private string m_Trigger;


        public override void Die()
        {
            foreach (var item in m_MapObjects)
            {
                Destroy(item);
            }

            if (m_Animator && !string.IsNullOrEmpty(m_Trigger))
                m_Animator.SetTrigger(m_Trigger);

            m_EnableObj.SetActive(true);
            Destroy(this);
            Destroy(GetComponent<EnemyBase>());
        }
    }
}
