/*
 * Game event that turns on one object and fires an optional animator trigger, then ends itself
 * after m_Delay seconds.
 */
using Outback.GameEvents;
using UnityEngine;

namespace Outback.TestGamePlay
{
    public class TestEvent_EnableObjects : GameEvent_Base
    {
        [SerializeField]
        private float m_Delay;

        [SerializeField]
        private GameObject m_EnableObject;

        [SerializeField]
        private Animator m_Animator;
        [SerializeField]
        private string m_Trigger;

        public override void StartEvent()
        {
            if (m_EnableObject)
            {
                m_EnableObject.SetActive(true);
            }

            if (m_Animator && !string.IsNullOrEmpty(m_Trigger))
            {
                m_Animator.SetTrigger(m_Trigger);
            }

            // Invoke finds StopEvent by name, so renaming that method stops this call from
            // reaching it. The delay is counted in scaled time.
            Invoke("StopEvent", m_Delay);
        }
    }
}
