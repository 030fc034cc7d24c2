/*
 * One-shot game event. It turns on the assigned camera and input controllers where set, starts the
 * game through TestGameController, and then ends itself straight away with StopEvent.
 */
using Outback.GameEvents;
using UnityEngine;

namespace Outback.TestGamePlay
{
    public class TestEvent_EnableCameraController : GameEvent_Base
    {
        [SerializeField]
        private TestCameraControl m_CameraControl;
        [SerializeField]
        private TestInputController m_InputController;

        public override void StartEvent()
        {
            if (m_CameraControl)
            {
                m_CameraControl.enabled = true;
            }

            if (m_InputController)
            {
                 m_InputController.enabled = true;
            }

            TestGameController.Instance.StartGame();

            StopEvent();
        }
    }
}
