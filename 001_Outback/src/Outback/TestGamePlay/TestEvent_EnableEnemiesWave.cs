/*
 * Game event that releases NavMesh enemy waves and ends once they are all dead. StartEvent shows
 * an optional countdown point and, after m_WavesDelay, calls StartWaves unless StartWaves has
 * already run. StartWaves starts every wave, and waitRoutine waits out the longest spawn sequence,
 * then polls WavesController.Enemies until it is empty. It then switches the music back, waits
 * m_WaitTimeForActivate, shows an object, fires an animator trigger and stops the event.
 */
using Outback.Core;
using Outback.GameEvents;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Outback.TestGamePlay
{
    public class TestEvent_EnableEnemiesWave : GameEvent_Base
    {
        [SerializeField]
        private NavMesh_EnemiesStartPoint[] EneniesWaves;

        [SerializeField]
        private float m_WavesDelay;

        [SerializeField]
        private DelayEnemyWavePoint m_DelayPoint;
        [SerializeField]
        private float m_WaitTimeForActivate;
        [SerializeField]
        private GameObject m_EnabledObject;
        [SerializeField]
        private Animator m_Animator;
        [SerializeField]
        private string m_Trigger = "Stop";

        private Coroutine waveCoroutine;

        public override void StartEvent()
        {
            // With no waves there is nothing to wait for, so the event ends at once.
            if (EneniesWaves.Length == 0)
            {
                StopEvent();
                return;
            }

            if (m_DelayPoint)
            {
                m_DelayPoint.gameObject.SetActive(true);
                m_DelayPoint.StartCountdown(m_WavesDelay, this);
            }

            StartCoroutine(delayRoutine(m_WavesDelay));
        }

        public void StartWaves()
        {
            TestGameMusicController.Instance.ChangeMusic(true);

            foreach (var wave in EneniesWaves)
            {
                wave.StartWave();
            }

            List<float> sequenceDelays = new List<float>();

            foreach (var wave in EneniesWaves)
            {
                float delay = 0;

                foreach (var item in wave.Enemies)
                {
                    delay += item.DelayTime;
                }

                sequenceDelays.Add(delay);
            }
            sequenceDelays.Sort((float x, float y) => { return x.CompareTo(y); });
            // After the ascending sort, the last entry is the longest total delay: waves summing
            // to 3 s and 4 s give a 4 s wait. Enemies join Enemies only when revealed, so checking
            // earlier could find the list empty between spawns.
            waveCoroutine = StartCoroutine(waitRoutine(sequenceDelays[sequenceDelays.Count - 1]));
        }

        private IEnumerator delayRoutine(float delay)
        {
            yield return new WaitForSeconds(delay);
            // StartWaves sets waveCoroutine, so if the waves were already started, the timer does
            // not start them a second time.
            if (waveCoroutine == null)
            {
                StartWaves();
            }
        }

        public override void StopEvent()
        {
            GameEventController.Instanse.SetNextIvent(ID);
            Destroy(this.gameObject);
        }

        private IEnumerator waitRoutine(float delay)
        {
            yield return new WaitForSeconds(delay);

            while (true)
            {
                if (WavesController.Instanse.Enemies.Count == 0)
                {
                    break;
                }

                yield return new WaitForSeconds(.5f);
            }

            TestGameMusicController.Instance.ChangeMusic(false);

            yield return new WaitForSeconds(m_WaitTimeForActivate);

            if (m_EnabledObject)
            {
                m_EnabledObject.SetActive(true);
            }

            if(m_Animator && !string.IsNullOrEmpty(m_Trigger))
            {
                m_Animator.SetTrigger(m_Trigger);
            }

            StopEvent();
        }
    }
}
