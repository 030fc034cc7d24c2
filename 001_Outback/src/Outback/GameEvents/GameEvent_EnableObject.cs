using UnityEngine;

namespace Outback.GameEvents
{
    /// <summary>
    /// Enables its object and waits until that object's owner calls StopEvent, as QuestCanvas does
    /// when the quest exits.
    /// </summary>
    public class GameEvent_EnableObject : GameEvent_Base
    {
        [SerializeField]
        private GameObject m_EnableObject;

        public override void StartEvent()
        {
            m_EnableObject.SetActive(true);
        }
    }
}
