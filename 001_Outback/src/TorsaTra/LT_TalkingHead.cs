using UnityEngine;

// This stage implementation show talking head behavior.
//
// Пример: Говорящая голова, которая что то объясняет, при этом она исчезает/пропадает когда пользователь делает что то сам.

namespace TorsaTra
{
    public class LT_TalkingHead : LT_TutorialStage
    {
        [SerializeField] private string m_Message;
        
        public override void StartStage()
        {
            // Passes the stage itself to the canvas instead of a duration.
            m_stageObject.GetComponent<LT_TutorialCanvas>().PrintText(m_Message, this);
        } 
       
        public override void StopStage()
        {
            // With a positive m_WaitTimer, the first call only starts the wait. WaitAndStopStage
            // zeroes the timer, so the second call advances.
            if (m_WaitTimer > 0f)
            {
                StartCoroutine(WaitAndStopStage());
            }

            else base.StopStage();
        }
    }
}
