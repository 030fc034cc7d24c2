/*
 * One selectable hit zone in the sniper aiming overlay. TestUISniperMode fills Target, Health and
 * Enemy and refreshes its texts and effect icons. When pressed, ShootEnemy broadcasts
 * Action_DisableSniperButtons so the other subscribed buttons shrink into m_Centr. Meanwhile this
 * button highlights, pulses its scale, then raises TestGameInput.Action_SelectEnemy with its zone
 * and closes the overlay. On enable the button flies out from m_Centr to where it stood at Awake.
 * All animation waits use real time, so they keep running while the game is paused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Outback.TestGamePlay 
{
    public class TestSniperButton : MonoBehaviour
    {
        [SerializeField] private TestUISniperMode m_UiSniperMode;
        [SerializeField] private Text m_TargetName;
        [SerializeField] private Text m_TargetChance;
        [SerializeField] private Text m_DamageMultiplayerText;
        [SerializeField] private ChangeActiveImage m_PistolImage;
        [SerializeField] private ChangeActiveImage m_ChanceImage;
        [SerializeField] private ChangeActiveImage m_SpeedEffect;
        [SerializeField] private ChangeActiveImage m_DamageEffect;
        [SerializeField] private ChangeActiveImage m_DizzyEffect;
        [SerializeField] private Transform m_Centr;
        /// <summary>
        /// World position and scale recorded in Awake. enableRoutine always returns the button to
        /// this pose.
        /// </summary>
        private Vector3 startPos;
        private Vector3 baseScale;

        [SerializeField] private Image m_NormalFrame;
        [SerializeField] private Image m_ActiveFrame;
        [HideInInspector]
        public Outback.Core.SniperTarget Target;
        [HideInInspector]
        public TestHealthBase Health;
        [HideInInspector]
        public TestEnemy Enemy;
        private Image image;

        private void Awake()
        {
            image = GetComponent<Image>();
            // Subscribed for the object's whole lifetime and removed in OnDestroy, not toggled on
            // enable or disable.
            TestUISniperMode.Action_DisableSniperButtons += disableButton;
            startPos = transform.position;
            baseScale = transform.localScale;
        }

        private void OnDestroy()
        {
            TestUISniperMode.Action_DisableSniperButtons -= disableButton;
        }

        public void SetButtonText(string text, float chance, float damageMultiplayer)
        {
            m_TargetName.text = text;
            // chance is printed as given, so 73 shows as "73%". The sniper UI passes whole
            // numbers.
            m_TargetChance.text = chance + "%";
            m_DamageMultiplayerText.text = "x" + damageMultiplayer;
        }

        public void SetMultiplayers(float damage, float speed, Outback.Core.SniperTarget target)
        {
            // Icons only show that a modifier exists. Any non-zero speed or damage value shows its
            // icon, and the dizzy icon shows only for the CriticalPoint zone.
            m_SpeedEffect.gameObject.SetActive(speed != 0 ? true : false);
            m_DamageEffect.gameObject.SetActive(damage != 0 ? true : false);
            m_DizzyEffect.gameObject.SetActive(target == Outback.Core.SniperTarget.CriticalPoint ? true : false);
        }

        public void ShootEnemy()
        {
            // Broadcast first so the other buttons start collapsing. Each listener ignores the
            // call when it is the sender.
            TestUISniperMode.Action_DisableSniperButtons(this);
            setActiveGraphics(true);
            StartCoroutine(activeButtonRoutine(0.15f));
        }

        private void setActiveGraphics(bool isActive)
        {
            m_TargetName.GetComponent<Outline>().enabled = isActive;
            m_TargetChance.GetComponent<Outline>().enabled = isActive;
            m_DamageMultiplayerText.GetComponent<Outline>().enabled = isActive;

            m_PistolImage.ChangeImage(isActive);
            m_ChanceImage.ChangeImage(isActive);
            m_DamageEffect.ChangeImage(isActive);
            m_SpeedEffect.ChangeImage(isActive);
            m_DizzyEffect.ChangeImage(isActive);

            changeFrame(isActive);
        }

        private void changeFrame(bool isActive) 
        {
            m_ActiveFrame.gameObject.SetActive(isActive);
            m_NormalFrame.gameObject.SetActive(!isActive);
        }

        private void disableButton(TestSniperButton activeButon)
        {
            if (activeButon == this) return;

            StartCoroutine(disableRoutine());
        }

        private IEnumerator activeButtonRoutine(float time)
        {            
            float startTime = Time.realtimeSinceStartup;
            // The pulse target is 0.2 bigger on every axis. When the rest scale is mirrored on x
            // (x = -1), 0.2 is subtracted from x instead: -1 becomes -1.2 rather than -0.8, so a
            // flipped button grows too.
            Vector3 scale = transform.localScale + new Vector3(0.2f, 0.2f, 0.2f);
            if (baseScale.x == -1)
            {
                scale = transform.localScale + new Vector3(-0.2f, 0.2f, 0.2f);
            }

            while (startTime + time > Time.realtimeSinceStartup)
            {
                // t = elapsed / time, so with time 0.15 the scale moves toward the target over
                // 0.15 s of real time.
                transform.localScale = Vector3.Lerp(transform.localScale, scale, (Time.realtimeSinceStartup - startTime) / time);
                yield return new WaitForSecondsRealtime(0.01f);
            }

            startTime = Time.realtimeSinceStartup;
            while (startTime + time > Time.realtimeSinceStartup)
            {
                transform.localScale = Vector3.Lerp(transform.localScale, baseScale, (Time.realtimeSinceStartup - startTime) / time);
                yield return new WaitForSecondsRealtime(0.01f);
            }
            // Snaps to the exact rest scale, since the loop ends before t reaches 1.
            transform.localScale = baseScale;

            // The selection is sent only after both pulse halves, about 0.3 s of real time, and
            // the overlay closes right after.
            TestGameInput.Action_SelectEnemy(Health, Enemy, Target);
            m_UiSniperMode.DeactivateUI();
        }

        private IEnumerator disableRoutine()
        {
            // Each step closes half the remaining distance and scale, leaving 0.5^n of the start
            // gap after n steps. A 10-unit gap falls below 0.1 after 7 steps (10*0.5^7 = 0.078).
            // Scale ends near zero rather than exactly zero.
            while (Vector3.Distance(transform.position, m_Centr.position) > 0.1f)
            {
                transform.position = Vector3.Lerp(transform.position, m_Centr.position, 0.5f);
                transform.localScale = Vector3.Lerp(transform.localScale, Vector3.zero, 0.5f);
                yield return new WaitForSecondsRealtime(0.01f);
            }
        }

        private IEnumerator enableRoutine()
        {
            transform.position = m_Centr.position;
            transform.localScale = Vector3.zero;
            // Each fly-out picks its own rate between 0.3 and 0.6, so the buttons arrive at
            // slightly different moments.
            float randomSpeed = Random.Range(0.3f, 0.6f);
            while (Vector3.Distance(transform.position, startPos) > 0.1f)
            {
                transform.position = Vector3.Lerp(transform.position, startPos, randomSpeed);
                transform.localScale = Vector3.Lerp(transform.localScale, baseScale, randomSpeed);
                yield return new WaitForSecondsRealtime(0.01f);
            }

            transform.position = startPos;
            transform.localScale = baseScale;
        }

        /// <summary>
        /// Runs each time the object is enabled, including the first time. Awake has already stored
        /// startPos and baseScale by then.
        /// </summary>
        private void OnEnable()
        {
            StartCoroutine(enableRoutine());
        }

        /// <summary>
        /// Drops the highlight so the button starts in its normal frame when shown again.
        /// </summary>
        private void OnDisable()
        {
            setActiveGraphics(false);
        }
    }
}
