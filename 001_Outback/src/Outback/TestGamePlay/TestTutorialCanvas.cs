/*
 * Shows tutorial text in an animated panel whose raycast image blocks input while it is open. One
 * overload shows the whole text and closes by itself after a timer. The other types the text one
 * character at a time for a stage, and waits for StopStage calls to finish it. A first StopStage
 * call during typing jumps to the full text. A later call closes the panel and stops the stage.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;
using Outback.GameEvents;

namespace Outback.TestGamePlay
{
    public class TestTutorialCanvas : MonoBehaviour
    {
        [SerializeField] private Text m_PrintTextComponent;
        [SerializeField] private Image m_RaycastImage;
        Animator animator;

        GameEvent_Base stage;
        Coroutine printCoroutine;
        bool printAll;
        bool isStop;

        private void Start()
        {
            animator = GetComponent<Animator>();
        }

        public void PrintText(string text, float timer)
        {
            if (m_PrintTextComponent && animator)
            {
                animator.SetTrigger("Start");
                m_RaycastImage.raycastTarget = true;
                m_PrintTextComponent.text = text;
                // WaitForSecondsRealtime ignores Time.timeScale, so the panel still closes while
                // the game is paused. The typing routine uses scaled WaitForSeconds instead.
                StartCoroutine(waitRoutine(timer));             
            }
        }

        public void PrintText(string text, GameEvent_Base _stage)
        {
            if (m_PrintTextComponent && animator)
            {
                m_RaycastImage.raycastTarget = true;
                animator.SetTrigger("Start");
                stage = _stage;   
                // Resetting isStop here lets this new print be closed once more.
                isStop = false;
                printCoroutine = StartCoroutine(printTextRoutine(text));
            }
        }

        /// <summary>
        /// While typing, a tap only asks for the full text; afterwards it closes. Only the first close
        /// of each print acts.
        /// </summary>
        public void StopStage()
        {
            if (isStop)
            {
                return;
            }
            if (printCoroutine != null)
            {
                printAll = true;
            }
            else
            {
                isStop = true;
                animator.SetTrigger("Stop");
                if (stage) stage.StopEvent();
                // The raycast image keeps blocking input for one more second after the Stop
                // trigger.
                Invoke("disableRaycastImage", 1f);
            }
        }

        void disableRaycastImage()
        {
            m_RaycastImage.raycastTarget = false;
        }

        IEnumerator waitRoutine(float timer)
        {
            yield return new WaitForSecondsRealtime(timer);
            animator.SetTrigger("Stop");
            disableRaycastImage();
        }

        IEnumerator printTextRoutine(string text)
        {
            // The text starts blank and stays empty for one second before typing begins.
            m_PrintTextComponent.text = string.Empty;
            yield return new WaitForSeconds(1f);
            List<char> chars = new List<char>();
            // i and chars.Count grow together, so the loop ends after the last character. Empty
            // text adds nothing, and only clears printCoroutine after the first second.
            for (int i = 0; chars.Count < text.Length; i++)
            {
                if (printAll)
                {
                    m_PrintTextComponent.text = text;
                    // printAll is reset, so the next print types normally again.
                    printAll = false;
                    break;
                }
                chars.Add(text[i]);
                m_PrintTextComponent.text = new string(chars.ToArray());
                yield return new WaitForSeconds(0.02f);
            }
            // Clearing printCoroutine is what lets the next StopStage close the panel instead of
            // asking for the full text again.
            printCoroutine = null;
        }
    }
}
