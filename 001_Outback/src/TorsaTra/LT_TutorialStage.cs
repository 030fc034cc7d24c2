/*
 * Base for one tutorial stage. Subclasses override StartStage, and StopStage advances the shared
 * controller, then schedules this object's destruction after m_destroyTimer seconds. It then runs
 * every LT_AdditionalStage component on the same object, after the next stage has already started.
 */
using System.Collections;
using UnityEngine;

// This class implement single tutorial stage.
//
// Attantion! This class use LT_StagesController class

namespace TorsaTra
{
    public class LT_TutorialStage : MonoBehaviour
    {
        [SerializeField] protected GameObject m_stageObject; 
        [SerializeField] protected int m_destroyTimer;
        [SerializeField] protected float m_WaitTimer;

        public GameObject StageObject
        {
            get { return m_stageObject; }
        }

        public virtual void StartStage() {}

        public virtual void StopStage() 
        {
            LT_StagesController.Instance.StartNextStage();
            Destroy(gameObject, m_destroyTimer);

            LT_AdditionalStage[] addStages = GetComponents<LT_AdditionalStage>();

            foreach (LT_AdditionalStage stage in addStages)
            {
                stage.DoAdditionalStage();
            }
        }

        protected IEnumerator WaitAndStopStage()
        {
            yield return new WaitForSeconds(m_WaitTimer);
            // Clearing the timer first lets an override that waits while m_WaitTimer is positive
            // fall through to the base stop on this second call.
            m_WaitTimer = 0f;
            StopStage();
        }
    }
}
