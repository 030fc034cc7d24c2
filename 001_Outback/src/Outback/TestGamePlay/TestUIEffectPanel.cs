/*
 * Switches on status effect icons. The speed and damage icons stay on once set. The dizzy icon, if
 * assigned, hides again two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Outback.TestGamePlay 
{
    public class TestUIEffectPanel : MonoBehaviour
    {
        [SerializeField] private Image m_SpeedEffect;
        [SerializeField] private Image m_DamageEffect;
        [SerializeField] private Image m_DizzyEffect;

        public void SetSpeedEffect()
        {
            m_SpeedEffect.gameObject.SetActive(true);
        }

        public void SetDamageEffect()
        {
            m_DamageEffect.gameObject.SetActive(true);
        }

        public void SetDizzyEffect()
        {
            // The dizzy image is optional. When none is assigned the call does nothing and no
            // timer starts.
            if (!m_DizzyEffect) return;
            m_DizzyEffect.gameObject.SetActive(true);

            StartCoroutine(disableDizzyEffectRoutine());
        }

        private IEnumerator disableDizzyEffectRoutine()
        {
            // WaitForSeconds follows Time.timeScale, so the delay stretches while time is slowed.
            // Each call starts its own timer, and the first to finish hides the icon.
            yield return new WaitForSeconds(2.0f);
            m_DizzyEffect.gameObject.SetActive(false);
        }

        
    }
}
