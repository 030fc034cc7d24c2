using UnityEngine;

// This stage implementation activate object of LT_TutorialStage class and allow to set animator trigger to this object.

namespace TorsaTra
{
    public class LT_ActivateObject : LT_TutorialStage
    {
        [SerializeField] private string m_AnimatorTrigger = string.Empty;

        /// <summary>
        /// Shows the stage object, optionally fires a trigger, and ends the stage in the same call.
        /// </summary>
        public override void StartStage()
        {
            m_stageObject.SetActive(true);

            // An empty name skips the Animator lookup. Otherwise the object needs an Animator.
            if (m_AnimatorTrigger != string.Empty)
            {
                m_stageObject.GetComponent<Animator>().SetTrigger(m_AnimatorTrigger);
            }

            StopStage();
        }
    }
}
