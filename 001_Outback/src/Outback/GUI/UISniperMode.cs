/*
 * Opens and closes the sniper-mode overlay for a selected enemy. Selecting an enemy pauses a
 * running game, fades in a click-blocking gradient panel, and gives each critical point of the
 * enemy's HealthBase to the button at the same index. It then starts two coroutines: one keeps a
 * render camera on the target, and the other refreshes hit chances and the HP bar every real
 * second. The overlay closes when the time scale returns to 1 or when a SniperButton calls
 * DeactivateUI.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Outback.Core;
using Outback.Weapon;
using Outback.TimeManagment;
using Outback.TestGamePlay;

namespace Outback.GUI
{
    [RequireComponent(typeof(TestDirectionEnemiesInUI))]
    public class UISniperMode : MonoBehaviour
    {
        [SerializeField]
        RectTransform m_SniperUITransform;
        [SerializeField]
        Image m_GradientPanel;
        [SerializeField]
        SniperButton[] m_buttons;
        [SerializeField]
        Text m_TargetName;
        [SerializeField]
        Transform m_RenderCameraTransform;
        [SerializeField]
        Image m_HpBar;
        [SerializeField]
        TestWeapon_Distans m_WeaponComponent;

        Camera cam;
        EnemyBase target;
        public Pause m_pause;
        void Start()
        {
            GameInput.Action_SelectEnemySniperMode += selectEnemy;
            GameInput.Action_TimeScale += deactivateUI;
            m_SniperUITransform.gameObject.SetActive(false);
            cam = Camera.main;
        }

        void OnDestroy()
        {
            GameInput.Action_SelectEnemySniperMode -= selectEnemy;
            GameInput.Action_TimeScale -= deactivateUI;
        }

        void selectEnemy(HealthBase health, EnemyBase enemy)
        {
            activateUI(health, enemy);
        }

        void activateUI(HealthBase health, EnemyBase enemy)
        {
            // Pauses only a game running at normal speed, so opening the overlay while already
            // paused leaves the pause alone.
            if (Time.timeScale == 1)
            {
                m_pause.PauseGame();
            }
            if (m_GradientPanel)
            {
                // As a raycast target, the panel catches clicks and keeps them from the UI behind
                // it while the overlay is up.
                m_GradientPanel.raycastTarget = true;
                StartCoroutine(gradientImageAlfaRoutine(1, 0.5f));
            }

            m_SniperUITransform.gameObject.SetActive(true);
            target = enemy;

            // Started by name so that both deactivateUI and DeactivateUI can stop it with
            // StopCoroutine(string).
            StartCoroutine("followTarget");
            if (m_TargetName)
            {
                m_TargetName.text = enemy.EnemyName;
            }

            // m_buttons needs at least as many entries as the enemy has critical points, or the
            // indexing throws.
            for (int a = 0; a < health.CriticalPoints.Length; a++)
            {
                m_buttons[a].SetMultiplayers(health.CriticalPoints[a].EnemyDamageMultiplayer,health.CriticalPoints[a].SpeedMultiplayer, health.CriticalPoints[a].SniperTarget);
                m_buttons[a].Target = health.CriticalPoints[a].SniperTarget;
                m_buttons[a].Enemy = enemy;
                m_buttons[a].Health = health;
            }
            
            StartCoroutine("updateChanceRoutine");
        }

        void deactivateUI(float timeScale)
        {
            // Only a return to normal speed closes the overlay; other time-scale changes leave it
            // open.
            if (timeScale == 1)
            {
                if (m_GradientPanel)
                {
                    StartCoroutine(gradientImageAlfaRoutine(0, 0.5f));
                    m_GradientPanel.raycastTarget = false;
                }

                m_SniperUITransform.gameObject.SetActive(false);
                StopCoroutine("followTarget");
                StopCoroutine("updateChanceRoutine");
            }
        }

        /// <summary>
        /// Starts with an empty delegate so Invoke works with no subscribers; each SniperButton
        /// subscribes in its Awake.
        /// </summary>
        public static System.Action<SniperButton> Action_DisableSniperButtons = delegate (SniperButton activeButton) { };
        public void DeactivateUI()
        {
            if (m_GradientPanel)
            {
                StartCoroutine(gradientImageAlfaRoutine(0, 0.5f));
                m_GradientPanel.raycastTarget = false;
            }

            m_SniperUITransform.gameObject.SetActive(false);
            StopCoroutine("followTarget");
            StopCoroutine("updateChanceRoutine");

            m_pause.PauseGame();
        }

        IEnumerator followTarget()
        {
            while (true)
            {
                // A destroyed enemy compares equal to null in Unity, so losing the target closes
                // the overlay.
                if (!target)
                {
                    DeactivateUI();
                    break;
                }
                
                m_RenderCameraTransform.position = target.transform.position;
                m_RenderCameraTransform.rotation = Quaternion.LookRotation(cam.transform.forward, cam.transform.up);
                // The camera sits on the target and faces along the main camera's direction. It
                // then steps 3 units back, so it sees the target from the player's side.
                m_RenderCameraTransform.Translate(m_RenderCameraTransform.forward * -3f, Space.World);
                yield return null;
            }
        }

        IEnumerator updateChanceRoutine()
        {
            // Looked up once when the routine starts, from the target that activateUI stored.
            HealthBase health = target.GetComponent<HealthBase>();

            while (true)
            {
                if (!target && !m_WeaponComponent)
                    break;

                for (int a = 0; a < health.CriticalPoints.Length; a++)
                {
                    if (!m_WeaponComponent)
                        break;
                    
                    // The cast truncates, so a chance of 72.9 shows as 72.
                    int chance = (int)m_WeaponComponent.GetWeaponChance(health, health.CriticalPoints[a].SniperTarget);
                    m_buttons[a].SetButtonText(health.CriticalPoints[a].NameKey, chance, health.CriticalPoints[a].DamageMultiplayer);
                }

                if (m_HpBar)
                {
                    // With val 0.5, the bar fills to 0.25 (half of its 0.5 maximum), and its
                    // colour sits halfway from red to green.
                    float val = health.HP / health.MaxHealth;

                    m_HpBar.fillAmount = Mathf.Lerp(0, 0.5f, val);
                    Color clr = Color.Lerp(Color.red, Color.green, val);

                    m_HpBar.color = clr;
                }

                yield return new WaitForSecondsRealtime(1);
            }
        }

        IEnumerator gradientImageAlfaRoutine(float to, float time)
        {
            Color color = m_GradientPanel.color;
            float startTime = Time.realtimeSinceStartup;
            // previosTime is never updated, so timer is the real time since the start. After 0.25
            // s, each step moves the alpha a quarter of the way to `to`, and the loop ends after
            // `time` seconds.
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
    }
}
