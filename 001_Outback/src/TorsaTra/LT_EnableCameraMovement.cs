using Outback.TestGamePlay;
using UnityEngine;

// This additional stage to LT_TutorialStage class enable camera movements.

namespace TorsaTra
{
    public class LT_EnableCameraMovement : LT_AdditionalStage
    {
        [SerializeField] private TestCameraControl m_TargetCameraController;

        /// <summary>
        /// Runs when the host stage stops, so camera control returns only after that stage ends.
        /// </summary>
        public override void DoAdditionalStage()
        {
            m_TargetCameraController.enabled = true;
        }
    }
}
