/*
 * Runs a countdown marker that empties a fill image over the given delay, then plays a "Disable"
 * animation and destroys itself a second later. StartWave can end the countdown early and start
 * the stored event's waves.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace Outback.TestGamePlay
{
    public class DelayEnemyWavePoint : MonoBehaviour
    {
        [SerializeField] private Image m_FillImage;
        [SerializeField] public Transform Position;
        public RectTransform Point;
        public TestEvent_EnableEnemiesWave Event { get; set; }

        Coroutine coroutine;

        void Start()
        {
            gameObject.SetActive(false);
        }

        public void StartCountdown(float delay, TestEvent_EnableEnemiesWave _event)
        {
            Event = _event;
            coroutine = StartCoroutine(delayRoutine(delay));
        }

        public void StartWave()
        {
            // Only a running countdown can start the waves. Once delayRoutine finishes, it clears
            // coroutine, so any later call does nothing.
            if (coroutine != null)
            {
                StopAllCoroutines();
                coroutine = null;
                Event.StartWaves();
                GetComponent<Animator>().SetTrigger("Disable");
                Destroy(gameObject, 1f);
            }
        }

        IEnumerator delayRoutine(float delay)
        {
            float startTime = Time.time;
            while (startTime + delay > Time.time)
            {
                // value falls from 1 to 0 as time passes. With a delay of 4, two seconds in gives
                // 0.5: the image is half full, with a colour midway between red and yellow.
                float value = 1f - (Time.time - startTime) / delay;
                m_FillImage.fillAmount = value;
                m_FillImage.color = Color.Lerp(Color.red, Color.yellow, value);
                yield return null;
            }
            GetComponent<Animator>().SetTrigger("Disable");
            coroutine = null;
            Destroy(gameObject, 1f);
        }
    }
}
