/*
 * Tutorial step. StartEvent hands the message and this event to the TestTutorialCanvas on
 * m_TalkingHead, and starts any TestEvent_AdditionalEvent on the same object. StopEvent shows the
 * listed objects, stops that additional event and then runs the base stop.
 */
using Outback.GameEvents;
using UnityEngine;

namespace Outback.TestGamePlay
{
    public class TestEvent_Tutorial : GameEvent_Base
    {
        [SerializeField]
        private GameObject m_TalkingHead;

        [SerializeField]
        private string m_Message;

        [SerializeField]
        private GameObject[] m_EnableObjects;

        public override void StartEvent()
        {
            // StartEvent never ends the event itself; it stays open until StopEvent is called.
            m_TalkingHead.GetComponent<TestTutorialCanvas>().PrintText(m_Message, this);

            var add = GetComponent<TestEvent_AdditionalEvent>();
            if (add)
            {
                add.StartAdditionalEvent();
            }
        }

        public override void StopEvent()
        {
            if (m_EnableObjects.Length != 0)
            {
                foreach (var obj in m_EnableObjects)
                {
                    obj.SetActive(true);
                }
            }

            var add = GetComponent<TestEvent_AdditionalEvent>();
            if (add)
            {
                add.StopAdditionalEvent();
            }

            base.StopEvent();
        }
    }
}
