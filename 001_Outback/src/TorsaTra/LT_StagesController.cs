/*
 * Runs tutorial stages in list order through one shared instance. Awake registers itself, and
 * Start waits m_StartDelay real-time seconds, then starts the first stage. Each finishing stage
 * calls StartNextStage, which drops the head and starts the new head. The Instance getter creates
 * a fresh controller object if none is registered.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Singletone class - contol stages of tutorial.

namespace TorsaTra
{
    public class LT_StagesController : MonoBehaviour
    {
        [SerializeField] private float m_StartDelay = 3.0f;
        
        [SerializeField] private List<LT_TutorialStage> Stages = new List<LT_TutorialStage>();

        private static LT_StagesController s_instance = null;

        public static LT_StagesController Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new GameObject("Tutorial Controller").AddComponent<LT_StagesController>();
                }

                return s_instance;
            }
        }

        public void AddStage(LT_TutorialStage stage)
        {
            Stages.Add(stage);
        }

        public void StartNextStage()
        {
            // With one stage left, that stage is the one just finished, so the controller destroys
            // itself after 2 seconds instead.
            if (Stages.Count > 1)
            {
                Stages.Remove(Stages[0]);
                Stages[0].StartStage();
            }

            else Destroy(this.gameObject, 2f);
        }

        public void SkipTutorial()
        {
            LT_TutorialStage hw = Stages[0];
            Stages.Clear(); 
            
            Destroy(this.gameObject);
        } 

        void Awake()
        {
            s_instance = this;
        }

        void Start()
        {
            StartCoroutine(delayRoutine());
        }

        IEnumerator delayRoutine()
        {
            yield return new WaitForSecondsRealtime(m_StartDelay);
            Stages[0].StartStage();
        }
    }
}
