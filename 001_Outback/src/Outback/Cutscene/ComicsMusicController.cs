/*
 * Fades the attached AudioSource in and then out on a fixed schedule. Volume starts at zero, and
 * each of two coroutines waits its own delay, then lerps volume from its current value to a target
 * over m_FadingTime seconds.
 */
using System.Collections;
using UnityEngine;

namespace Outback.Cutscene
{
    public class ComicsMusicController : MonoBehaviour
    {
        [SerializeField] private float m_FadingTime;
        [SerializeField] private float m_StartFirstFading;
        [SerializeField] private float m_StartSecondFading;

        private AudioSource audioSrc;

        private void Awake()
        {
            audioSrc = GetComponent<AudioSource>();
            audioSrc.volume = 0f;
        }

        private void Start()
        {
            StartCoroutine(fadingCoroutine(1, m_StartFirstFading));
            // Both coroutines start together, and each writes volume every frame while it fades;
            // for example, with a first delay of 0, a fading time of 2 and a second delay of 5,
            // volume reaches 1 at 2 s and falls to 0 between 5 s and 7 s.
            StartCoroutine(fadingCoroutine(0, m_StartSecondFading));
        }

        private IEnumerator fadingCoroutine(float end, float delayTime = 0f)
        {
            yield return new WaitForSeconds(delayTime);

            var start = audioSrc.volume;
            var startTime = Time.time;
            var endTime = Time.time + m_FadingTime;
            while (Time.time < endTime)
            {
                // The loop ends before t reaches 1, so the end value is set after it.
                audioSrc.volume = Mathf.Lerp(start, end, (Time.time - startTime) / (endTime - startTime));
                yield return null;
            }
            audioSrc.volume = end;
        }
    }
}
