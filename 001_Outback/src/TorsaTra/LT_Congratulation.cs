using System.Collections;
using UnityEngine;

// This stage implementation show congratulation text what control by LT_TutorialCanvas cmponent and LT_TutorialText.
//
// Пример: "Поздравляю ты успешно продвинулся на 1 шаг дальше! Вот твоя первая награда -> сундук." 
// В данном случае вы нажимает на кнопку, поднимает кейс и переходит к следующему этапу обучения.

namespace TorsaTra
{
    public class LT_Congratulation : LT_TutorialStage
    {
        [SerializeField] private string m_Message = "Congratulation";
        [SerializeField] private float m_Timer = 2f;

        public override void StartStage()
        {
            StartCoroutine(stageRoutine());
        }

       IEnumerator stageRoutine()
       {
            // The stage object needs an LT_TutorialCanvas.
            m_stageObject.GetComponent<LT_TutorialCanvas>().PrintText(m_Message, m_Timer);
        
            // Waits 20% longer than the text time, so m_Timer 2 gives 2.4 seconds. This is scaled
            // time, unlike the controller's start delay.
            yield return new WaitForSeconds(m_Timer + m_Timer * 0.2f);

            StopStage();
       }
    }
}
