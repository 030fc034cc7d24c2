/*
 * Runs the sniper aiming overlay. TestGameInput.Action_SelectEnemySniperMode opens it: activateUI
 * calls m_pause.PauseGame when time runs at normal speed, shows the overlay, fades in the gradient
 * panel and binds one TestSniperButton per critical point of the enemy's health. Two coroutines,
 * started by name, then run: followTarget keeps a render camera three units behind the enemy along
 * the main camera's view, and updateChanceRoutine refreshes hit chances and the HP bar once per
 * real second. DeactivateUI closes it from a button, or when the target or character is lost or
 * time returns to 1. deactivateUI closes it when the time scale is set back to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Outback.Core;
using Outback.TimeManagment;

namespace Outback.TestGamePlay 
{
    public class TestUISniperMode : MonoBehaviour
    {
        [SerializeField] private RectTransform m_SniperUITransform;
        [SerializeField] private Image m_GradientPanel;
        [SerializeField] private TestSniperButton[] m_buttons;
        [SerializeField] private Transform m_RenderCameraTransform;
        [SerializeField] private Image m_HpBar;

        private Camera cam;
        private TestEnemy target;
        public Pause m_pause;
        /// <summary>
        /// True when the overlay opened while the time scale was already not 1. DeactivateUI then
        /// skips its PauseGame call.
        /// </summary>
        private bool isStopPause = false;

        public bool IsActive { get; set; }

        void Start()
        {
            TestGameInput.Action_SelectEnemySniperMode += selectEnemy;
            GameInput.Action_TimeScale += deactivateUI;
            // The overlay starts hidden. Subscription happens in Start, so a selection raised
            // before Start is not seen.
            m_SniperUITransform.gameObject.SetActive(false);
            cam = Camera.main;
        }

        private void OnDestroy()
        {
            TestGameInput.Action_SelectEnemySniperMode -= selectEnemy;
            GameInput.Action_TimeScale -= deactivateUI;
        }

        private void selectEnemy(TestHealthBase health, TestEnemy enemy)
        {
            // Read before activateUI may call PauseGame, so it records the time scale from before
            // the overlay opened.
            isStopPause = Time.timeScale != 1;
            activateUI(health, enemy);
        }

        private void activateUI(TestHealthBase health, TestEnemy enemy)
        {
            IsActive = true;
            
            if (Time.timeScale == 1)
            {
                m_pause.PauseGame();
			}
            m_SniperUITransform.gameObject.SetActive(true);
            m_GradientPanel.raycastTarget = true;

            StartCoroutine(gradientImageAlfaRoutine(1, 0.5f));
            target = enemy;
            // Started by name so that StopCoroutine with the same string can stop it. A coroutine
            // started from an IEnumerator cannot be stopped by name.
            StartCoroutine("followTarget");

            // m_buttons needs at least as many entries as the enemy has critical points. Buttons
            // past that count keep their previous binding.
            for (int i = 0; i < health.CriticalPoints.Length; i++)
            {
                m_buttons[i].SetMultiplayers(health.CriticalPoints[i].EnemyDamageMultiplayer, health.CriticalPoints[i].SpeedMultiplayer, health.CriticalPoints[i].SniperTarget);
                m_buttons[i].Target = health.CriticalPoints[i].SniperTarget;
                m_buttons[i].Enemy = enemy;
                m_buttons[i].Health = health;
            }

            StartCoroutine("updateChanceRoutine");
        }

        private void deactivateUI(float timeScale)
        {
            // Only a return to a time scale of 1 closes the overlay here. Unlike DeactivateUI,
            // this path neither calls PauseGame nor resets isStopPause.
            if (timeScale == 1)
            {
                m_SniperUITransform.gameObject.SetActive(false);
                m_GradientPanel.raycastTarget = false;
                StartCoroutine(gradientImageAlfaRoutine(0, 0.5f));
                StopCoroutine("followTarget");
                StopCoroutine("updateChanceRoutine");
                IsActive = false;
			}
        }

        public void DeactivateUI()
        {
            m_SniperUITransform.gameObject.SetActive(false);
            m_GradientPanel.raycastTarget = false;
            StartCoroutine(gradientImageAlfaRoutine(0, 0.5f));
            StopCoroutine("followTarget");
            StopCoroutine("updateChanceRoutine");

            //if old stop pause do nothing
            if (!isStopPause)
            {
                m_pause.PauseGame();

            }
            // Reset so the next opening decides afresh from the current time scale.
            isStopPause = false;
            IsActive = false;
        }

        private IEnumerator followTarget()
        {
            // Captured once at start. If this character, the target or the paused state is lost,
            // the overlay closes itself and the loop ends.
            TestCharacter character = TestGameController.Instance.CurrentCharacter;
            while(true)
            {
                if(!target || Time.timeScale == 1 || !character)
                {
                    DeactivateUI();
                    break;
                }

                m_RenderCameraTransform.position = target.transform.position;
                // Aligns with the main camera, then backs off 3 units along that forward
                // direction, so the target is framed from the viewer's side.
                m_RenderCameraTransform.rotation = Quaternion.LookRotation(cam.transform.forward, cam.transform.up);
                m_RenderCameraTransform.Translate(m_RenderCameraTransform.forward * -3, Space.World);
                yield return null;
            }
        }

        private IEnumerator updateChanceRoutine()
        {
            TestCharacter character = TestGameController.Instance.CurrentCharacter;
            // The target must carry TestHealthBase. It is fetched once and reused on every
            // refresh.
            TestHealthBase health = target.GetComponent<TestHealthBase>();
            while(true)
            {
                // Exits only when both target and character are gone. When just one is lost,
                // followTarget calls DeactivateUI, which stops this routine by name.
                if(!target && !character) break;

                for (int i = 0; i < health.CriticalPoints.Length; i++)
                {
                    if (!character) break;
                    // Truncated to an int, so a chance of 72.9 is shown as 72%.
                    int chance = (int)character.WeaponComponent.GetWeaponChance(health, health.CriticalPoints[i].SniperTarget);
                    m_buttons[i].SetButtonText(health.CriticalPoints[i].NameKey, chance, health.CriticalPoints[i].DamageMultiplayer);
                }

                if (m_HpBar)
                {
                    // Mathf.Lerp clamps the ratio to 0..1, so the fill stays within 0..0.5. A
                    // ratio of 0.5 gives a fill of 0.25 and a colour midway between red and green.
                    float m = health.HP / health.MaxHealth;
                    m_HpBar.fillAmount = Mathf.Lerp(0, 0.5f, m);
                    Color newColor = Color.Lerp(Color.red, Color.green, m);
                    m_HpBar.color = newColor;
                }
                yield return new WaitForSecondsRealtime(1.0f);
            }
        }

        /// <summary>
        /// Fades the panel alpha toward to over time seconds of real time. previosTime is never
        /// advanced, so t is the time since the start and each step takes a growing share of the
        /// remaining gap.
        /// </summary>
        private IEnumerator gradientImageAlfaRoutine(float to, float time)
        {
            Color color = m_GradientPanel.color;
            float startTime = Time.realtimeSinceStartup;
            float previosTime = Time.realtimeSinceStartup;
            float timer = 0;
            while (startTime + time > Time.realtimeSinceStartup)
            {
                timer = Time.realtimeSinceStartup - previosTime;
                color.a = Mathf.Lerp(color.a, to, timer);
                m_GradientPanel.color = color;

                color = m_GradientPanel.color;
                yield return new WaitForSecondsRealtime(0.01f);
            }
        }

        /// <summary>
        /// Initialised with an empty delegate, so invoking it with no subscribers does nothing
        /// instead of throwing.
        /// </summary>
        public static System.Action<TestSniperButton> Action_DisableSniperButtons = delegate (TestSniperButton activeButton) { };
    }
}
