/*
 * Animates one target button of the sniper overlay and reports the chosen target. On a press, it
 * raises UISniperMode.Action_DisableSniperButtons with itself, so every other button shrinks into
 * m_Centr while the pressed one pulses. It then invokes GameInput.Action_SelectEnemy with its
 * Health, Enemy and Target and closes the overlay. Each time it is enabled, it flies out from
 * m_Centr to its recorded position. All timing uses real time, so the animations run while the
 * game is paused.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Outback.Core;

namespace Outback.GUI
{
    public class SniperButton : MonoBehaviour
    {
        [SerializeField]
        UISniperMode m_UiSniperMode;
        [SerializeField]
        private Text m_TargetName;
        [SerializeField]
        private Text m_TargetChance;
        [SerializeField]
        private Text m_DamageMultiplayerText;

        [SerializeField]
        ChangeActiveImage m_PistolImage;
        [SerializeField]
        ChangeActiveImage m_ChanceImage;

        [SerializeField]
        ChangeActiveImage m_SpeedEffect;
        [SerializeField]
        ChangeActiveImage m_DamageEffect;
        [SerializeField]
        ChangeActiveImage m_DizzyEffect;

        [SerializeField]
        Transform m_Centr;

        [SerializeField]
        Image m_NormalFrame;
        [SerializeField]
        Image m_ActiveFrame;

        /// <summary>
        /// Recorded in Awake, which runs before the first OnEnable. That gives enableRoutine a
        /// resting position and scale to return to, even though it starts by moving the button to
        /// the centre.
        /// </summary>
        Vector3 startPos; 
        Vector3 baseScale; 
        Image image;

        /// <summary>
        /// Set by UISniperMode when the overlay opens and passed on unchanged when this button is
        /// chosen.
        /// </summary>
        [HideInInspector]
        public SniperTarget Target;
        [HideInInspector]
        public HealthBase Health;
        [HideInInspector]
        public EnemyBase Enemy;
        
        void Awake()
        {
            image = GetComponent<Image>();
            UISniperMode.Action_DisableSniperButtons += disableButton;

            startPos = transform.position;
            baseScale = transform.localScale;
        }
        void OnDestroy()
        {
            UISniperMode.Action_DisableSniperButtons -= disableButton;
        }

        public void SetButtonText(string text, float chance, float damageMultiplayer)
        {
            m_TargetName.text = text;
            // A chance of 75 and a damageMultiplayer of 1.5 show as "75%" and "x1.5".
            m_TargetChance.text = chance + "%";
            m_DamageMultiplayerText.text = "x" + damageMultiplayer;
        }

        public void SetMultiplayers(float damage, float speed, SniperTarget target)
        {
            // Each effect icon shows only when its multiplier is nonzero; the dizzy icon shows
            // only for a CriticalPoint target.
            m_SpeedEffect.gameObject.SetActive(speed != 0);
            m_DamageEffect.gameObject.SetActive(damage != 0);
            m_DizzyEffect.gameObject.SetActive(target == SniperTarget.CriticalPoint);
        }

        public void ShootEnemy()
        {
            // Broadcast before this button's own animation starts; disableButton skips the sender,
            // so only the other buttons collapse.
            UISniperMode.Action_DisableSniperButtons.Invoke(this);
            setActiveGraphics(true);
            StartCoroutine(activeButtonRoutine(0.15f));
        }

        void setActiveGraphics(bool isActive)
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

        void changeFrame(bool isActive)
        {
            m_ActiveFrame.gameObject.SetActive(isActive);
            m_NormalFrame.gameObject.SetActive(!isActive);
        }

        void disableButton(SniperButton activeButon)
        {
            if (activeButon == this)
                return;

            StartCoroutine(disableRoutine());
        }

        IEnumerator activeButtonRoutine(float time)
        {
            float startTime = Time.realtimeSinceStartup;
            Vector3 scale = transform.localScale + new Vector3(0.2f, 0.2f, 0.2f);
            // A mirrored button has a base x of -1, so x gets -0.2 to enlarge it: (-1,1,1) aims at
            // (-1.2,1.2,1.2).
            if (baseScale.x == -1)
                scale = transform.localScale + new Vector3(-0.2f, 0.2f, 0.2f);

            while (startTime + time > Time.realtimeSinceStartup)
            {
                // Lerps from the current scale with t rising from 0 to 1, so each step closes a
                // growing share of the gap. With time 0.15, the grow and shrink phases each last
                // about 0.15 real seconds.
                transform.localScale = Vector3.Lerp(transform.localScale, scale, (Time.realtimeSinceStartup - startTime) / time);
                yield return new WaitForSecondsRealtime(0.01f);
            }

            startTime = Time.realtimeSinceStartup;
            while (startTime + time > Time.realtimeSinceStartup)
            {
                transform.localScale = Vector3.Lerp(transform.localScale, baseScale, (Time.realtimeSinceStartup - startTime) / time);
                yield return new WaitForSecondsRealtime(0.01f);
            }

            // Snaps to the exact base scale, since either loop can end a step short of it.
            transform.localScale = baseScale;
            GameInput.Action_SelectEnemy.Invoke(Health, Enemy, Target);
            m_UiSniperMode.DeactivateUI();
        }

        IEnumerator disableRoutine()
        {
            // Each 0.01-second real-time step halves the remaining distance and the scale,
            // stopping once within 0.1 units of the centre.
            while (Vector3.Distance(transform.position, m_Centr.position) > 0.1f)
            {
                transform.position = Vector3.Lerp(transform.position, m_Centr.position, 0.5f);
                transform.localScale = Vector3.Lerp(transform.localScale, Vector3.zero, 0.5f);
                yield return new WaitForSecondsRealtime(0.01f);
            }
        }

        IEnumerator enableRoutine()
        {
            transform.position = m_Centr.position;
            transform.localScale = Vector3.zero;

            // Drawn once per enable, so buttons move outward at different rates.
            float speed = Random.Range(0.3f, 0.6f);

            while (Vector3.Distance(transform.position, startPos) > 0.1f)
            {
                transform.position = Vector3.Lerp(transform.position, startPos, speed);
                transform.localScale = Vector3.Lerp(transform.localScale, baseScale, speed);
                yield return new WaitForSecondsRealtime(0.01f);
            }

            transform.position = startPos;
            transform.localScale = baseScale;
        }

        void OnEnable()
        {
            StartCoroutine(enableRoutine());
        }

        void OnDisable()
        {
            setActiveGraphics(false);
        }
    }
}
