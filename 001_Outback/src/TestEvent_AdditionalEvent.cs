/*
 * Fires optional animator triggers alongside another event; TestEvent_Tutorial calls
 * StartAdditionalEvent and StopAdditionalEvent as it starts and stops. An unset animator or
 * trigger skips the call.
 */
using UnityEngine;

public class TestEvent_AdditionalEvent : MonoBehaviour
{
    [SerializeField]
    private Animator m_Animator;

    [SerializeField]
    private string m_StartEventTrigger;
    [SerializeField]
    private string m_StopEventTrigger;

    public void StartAdditionalEvent()
    {
        if (m_Animator && !string.IsNullOrEmpty(m_StartEventTrigger))
        {
            m_Animator.SetTrigger(m_StartEventTrigger);
        }
    }

    public void StopAdditionalEvent()
    {
        if (m_Animator && !string.IsNullOrEmpty(m_StopEventTrigger))
        {
            m_Animator.SetTrigger(m_StopEventTrigger);
        }
    }
}
