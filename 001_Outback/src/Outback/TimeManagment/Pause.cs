/*
 * Controls a slow-motion meter. A real-time loop charges it at normal speed, drains it while time
 * is slowed and restores normal speed once it is empty. Enemy damage events add charge, and five
 * critical hits within the crit window start a five-second gold boost that keeps the meter full.
 * PauseGame toggles between normal speed and the target timescale, and two coroutines draw the
 * meter and a trailing bonus bar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Outback.Player;
using Outback.Core;

namespace Outback.TimeManagment
{
	[RequireComponent(typeof(CritCounter))]
	public class Pause : MonoBehaviour
	{


		[SerializeField]
		private Image m_GAPBar;
		[SerializeField]
		private Image m_GAPBonusBar;
		[SerializeField]
		private float m_TargetTimescale = 0.1f;


		private GapChangeImages gapChangeImages;
		private CritCounter critCounter;

		private float chargeValue;
		private bool isGoldBoost;
		private float goldBoostDuration = 5;

		private void Awake()
		{
			critCounter = GetComponent<CritCounter>();

			gapChangeImages = GetComponent<GapChangeImages>();
		}

		private void OnDestroy()
		{
			// Restores normal speed so a slowed timescale does not outlast this object.
			Time.timeScale = 1;
		}

		private void OnEnable()
		{
			StartCoroutine(cooldown());

			if (m_GAPBar)
				StartCoroutine(mainBar());

			if (m_GAPBonusBar)
				StartCoroutine(bonusBar());

			GameInput.Action_EnemiesCriticalDamage += checkDamage;
		}

		private void OnDisable()
		{
			GameInput.Action_EnemiesCriticalDamage -= checkDamage;
		}

		public void PauseGame()
		{
			if (gapChangeImages)
				gapChangeImages.ChangeImages();

			// During the boost the timescale is left unchanged, but the event still reports the
			// current scale.
			if (!isGoldBoost)
			{
				if (Time.timeScale > m_TargetTimescale)
					Time.timeScale = m_TargetTimescale;
				else Time.timeScale = 1;
			}

			GameInput.Action_TimeScale(Time.timeScale);

		}

		private void checkDamage(float damage, bool isCritical)
		{
			if (isCritical)
			{
				// A crit that completes the streak starts the boost; any other crit, including
				// every crit during the boost, adds the full bonus charge.
				if (!isGoldBoost && critCounter.TakeCritDamage())
					StartCoroutine(goldBoost());
				else
					chargeValue += GameConstants.BonusCharge;
			}
			else
			{
				// A non-critical hit breaks the crit streak and adds 30% of the bonus charge.
				critCounter.ResetValues();
				chargeValue += GameConstants.BonusCharge * 0.3f;
			}


		}

		private IEnumerator cooldown()
		{
			while (true)
			{
				if (Time.timeScale == 1 )//spneed up time
					chargeValue += GameConstants.ChargeSpeed * 0.01f;
				else if (Time.timeScale == 0)// stop timeflow during animations
				{
					// At timescale 0 the meter neither charges, drains nor clamps.
					yield return null;
					continue;
				}
				else if (!isGoldBoost)// if slow motion, discharge slowly
					chargeValue -= GameConstants.DischargeSpeed * 0.01f;

				//clamping value
				chargeValue = Mathf.Clamp01(chargeValue);
				
				//stop slowmotion
				if (chargeValue <= 0 && Time.timeScale != 1)
				{
					Time.timeScale = 1;
					GameInput.Action_TimeScale(Time.timeScale);
				}

				// Real-time waits keep the tick independent of timescale, so charge moves by about
				// the speed constant per second (0.01 of it every 10 ms).
				yield return new WaitForSecondsRealtime(0.01f);

			}
		}

		private IEnumerator mainBar()
		{
			while (true)
			{
				m_GAPBar.fillAmount = lerpAmount(chargeValue);
				yield return null;
			}
		}

		private IEnumerator bonusBar()
		{
			while (true)
			{
				// Closes 20% of the gap each frame, so the bonus bar trails the main bar.
				m_GAPBonusBar.fillAmount = Mathf.Lerp(m_GAPBonusBar.fillAmount, m_GAPBar.fillAmount, 0.2f);
 				yield return null;
			}
		}

		private IEnumerator goldBoost()
		{
			isGoldBoost = true;
			float boostTime = Time.realtimeSinceStartup + goldBoostDuration;
			Color color = m_GAPBonusBar.color;
			m_GAPBonusBar.color = Color.magenta;

			while (boostTime > Time.realtimeSinceStartup)
			{
				// Re-pinned every frame so the drain in the cooldown loop cannot lower it during
				// the boost.
				chargeValue = 1;
				yield return null;
			}
			m_GAPBonusBar.color = color;
			isGoldBoost = false;
		}

		private float lerpAmount(float value)
		{
			// Maps charge 0 to 1 onto a fill of 0 to 0.76, so a charge of 0.5 gives a fill of
			// 0.38.
			return Mathf.Lerp(0, 0.76f, value);
		}

	}
}
