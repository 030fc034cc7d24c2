using UnityEngine;

// This class contain additional stage logic, witch can use with LT_TutorialStage class for extend logic.

namespace TorsaTra
{
    /// <summary>
    /// Base for extra actions. LT_TutorialStage.StopStage runs every one on its own GameObject.
    /// </summary>
    public class LT_AdditionalStage : MonoBehaviour
    {
        public virtual void DoAdditionalStage(){}
    }
}
