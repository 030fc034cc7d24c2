using System.Collections;
using UnityEngine;

// This stage implementation produce delay beetween stages.
//
// Example: "Как только пользователь закончил с предыдущих этапом, нужно подождать 2 секунды и позволить пользователю самому пройти caseOpenProcess туториал, т.е ждать пока он сам не выполнит ничего"

namespace TorsaTra
{
    public class LT_TutorialWait : LT_TutorialStage
    {
        [SerializeField] private float m_WaitTime = 1;

        public override void StartStage()
        {
            // Defaults to 1 second.
            StartCoroutine(waitRoutine(m_WaitTime));
        }

        IEnumerator waitRoutine(float timer)
        {
            // Real-time wait, so pausing with timeScale 0 does not hold this stage.
            yield return new WaitForSecondsRealtime(timer);
            StopStage();
        }
    }
}
