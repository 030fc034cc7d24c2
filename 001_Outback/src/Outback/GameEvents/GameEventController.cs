using System.Collections;
using UnityEngine;

namespace Outback.GameEvents
{
    /// <summary>
    /// Runs the level's events in array order, each starting when the one before it stops.
    /// </summary>
    public class GameEventController : MonoBehaviour
    {
        public static GameEventController Instanse;

        [SerializeField]
        private GameEvent_Base[] m_Events;

        private void Awake()
        {
            Instanse = this;
        }

        private void Start()
        {
            for (int i = 0; i < m_Events.Length; i++)
            {
                m_Events[i].ID = i;
            }
            StartCoroutine(startRoutine());
        }

        private IEnumerator startRoutine()
        {
            // Waits a frame so every event's objects have run their Start.
            yield return null;
            if (m_Events.Length != 0)
            {
                m_Events[0].StartEvent();
            }
        }

        public void SetNextIvent(int id)
        {
            if (id + 1 < m_Events.Length)
            {
                m_Events[id + 1].StartEvent();
            }
        }
    }
}
