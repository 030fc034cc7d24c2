/*
 * Shows tutorial text on a canvas, either for a fixed real-time span or typed out one character at
 * a time for a stage. The Animator's "Start" and "Stop" triggers open and close the panel, and the
 * raycast image blocks input while it is shown. StopStage acts as the tap handler: while text is
 * typing it shows the rest at once, otherwise it closes the panel and tells the stage. Start must
 * have run first, since both PrintText overloads do nothing while animator is null.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TorsaTra
{
    public class LT_TutorialCanvas : MonoBehaviour
    {
        [SerializeField]
        UnityEngine.UI.Text m_PrintTextComponent;
        [SerializeField]
        UnityEngine.UI.Image m_RaycastImage;

        Animator animator;
        LT_TutorialStage stage;
        Coroutine printCoroutine;

        bool printAll = false;
        bool isStop;

        private void Start()
        {
            animator = GetComponent<Animator>();
        }

        public void PrintText(string text, float timer)
        {
            if(m_PrintTextComponent != null && animator != null)
            {
                animator.SetTrigger("Start");
                m_RaycastImage.raycastTarget = true;

                m_PrintTextComponent.text = text;
                // Real time, so the close happens even when timeScale is zero; printCoroutine is
                // not set here, so a StopStage meanwhile closes at once.
                StartCoroutine(waitRoutine(timer));
            }
        }

        public void PrintText(string text, LT_TutorialStage _stage)
        {
            if (m_PrintTextComponent != null && animator != null)
            {
                m_RaycastImage.raycastTarget = true;
                animator.SetTrigger("Start");
                stage = _stage;
                isStop = false;
                printCoroutine = StartCoroutine(printTextRoutine(text));
            }
        }

        public void StopStage()
        {
            // isStop is cleared by the next print with a stage, so once closed, later calls do nothing
            // until then.
            if (isStop)
                return;

            if(printCoroutine != null)
            {
                // The typing loop sees this before its next character, shows the full text and
                // ends; the panel stays open for a later call.
                printAll = true;
            }
            else
            {
                isStop = true;
                animator.SetTrigger("Stop");
                // No stage when only a timed print was shown; the tap then just closes it.
                if (stage != null) stage.StopStage();
                Invoke("disableRaycastImage", 1);
            }
        }

        void disableRaycastImage()
        {
            m_RaycastImage.raycastTarget = false;
        }

        private IEnumerator waitRoutine(float timer)
        {
            yield return new WaitForSecondsRealtime(timer);
            animator.SetTrigger("Stop");
            disableRaycastImage();
        }

        private IEnumerator printTextRoutine(string text)
        {
            m_PrintTextComponent.text = string.Empty;
            // Scaled time; a printAll set during this wait takes effect on the first loop pass.
            yield return new WaitForSeconds(1);

            List<char> chars = new List<char>();
            int index = 0;
            while (chars.Count < text.Length)
            {
                if (printAll)
                {
                    m_PrintTextComponent.text = text;
                    printAll = false;
                    break;
                }

                chars.Add(text[index]);
                m_PrintTextComponent.text = new string(chars.ToArray());

                index++;
                // At 0.02 s per character, 50 characters take about one second after the first
                // wait.
                yield return new WaitForSeconds(0.02f);
            }
            // Once cleared, the next StopStage closes the panel instead of finishing the text.
            printCoroutine = null;
        }
    }
}
