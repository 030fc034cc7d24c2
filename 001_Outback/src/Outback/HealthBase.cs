/*
 * Holds an object's health and applies changes gradually. ChangeHealth first lets critical points
 * that match the hit target rescale the damage and slow or strengthen the owner. It then starts a
 * half-second coroutine that moves HP, updates the optional health slider and calls Die once HP
 * reaches zero. Heal and SetDamage are thin wrappers over ChangeHealth.
 */
using System.Collections;
using UnityEngine;

using Outback.Core;
using Outback.TestGamePlay;
using Outback.Movement;
using Outback.NPC;

namespace Outback
{
	public class HealthBase : MonoBehaviour
	{
		[SerializeField]
		protected float m_MaxHealth;

		public float MaxHealth {
			get {
				return m_MaxHealth;
			}
			// Setting the maximum also refills current health to it.
			set {
				m_MaxHealth = value;
				hp = m_MaxHealth;
			}
		}

		[SerializeField]
		private GameObject m_ObjectDieEffect;
		[SerializeField]
		public GUIHealthSlider m_healthSlider;
		[SerializeField]
		private TestUIEffectPanel m_EffectPanel;
		[SerializeField]
		protected SniperCriticalPoint[] m_criticalPoints;

		public SniperCriticalPoint[] CriticalPoints {
			get {
				return m_criticalPoints;
			}
		}


		protected float hp;
		public float HP {
			get {
				return hp;
			}
			private set {
				hp = value;
			}
		}
		[SerializeField]
		private GameObject m_TargetMark;

		public bool TargetMark {
			set {
				if (m_TargetMark) {
					m_TargetMark.SetActive (value);
				}
			}
		}


		protected virtual void Start ()
		{
			Init ();
		}

		public virtual void Init ()
		{
			hp = m_MaxHealth;
		}

		public virtual void ChangeHealth (float val,SniperTarget target)
		{
			// Modifiers apply only to damage; every matching point rescales val in turn, so
			// several points for one target compound.
			if (val < 0 && m_criticalPoints != null) {
				foreach (SniperCriticalPoint p in this.m_criticalPoints) {
					if (p.SniperTarget == target) {
						val = p.CalculateDamage (val);

						MovementBase move = GetComponent<MovementBase> ();
						if (move) {
							// A zero multiplier means the point has no such effect, and it also
							// suppresses the effect panel notice.
							if (p.SpeedMultiplayer != 0f) {
								move.SetSpeedMultiplayer (p.SpeedMultiplayer);
							}

							if (m_EffectPanel && p.SpeedMultiplayer != 0f) {
								m_EffectPanel.SetSpeedEffect ();
							}
						}

						TestMeleeEnemy enemy = GetComponent<TestMeleeEnemy> ();
						if (enemy) {
							if(p.EnemyDamageMultiplayer!=0f)
								enemy.SetDamageMultiplayer (p.EnemyDamageMultiplayer);
							if (m_EffectPanel && p.EnemyDamageMultiplayer != 0f) {
								m_EffectPanel.SetDamageEffect ();
							}
						}

					}
				}

			}
			// Health changes over half a second rather than at once. Each call runs its own
			// interpolation starting from the current HP, and keeps what the others change meanwhile.
			StartCoroutine (damageRoutine (0.5f,val));
		}


		IEnumerator damageRoutine (float timer, float val)
		{
			float startHP = HP;
			float setHP = HP + val;
			float start = Time.time;
			// What other calls' routines changed since this one last set HP, so two hits within
			// half a second both count.
			float others = 0f;
			float last = startHP;

			while (start + timer > Time.time) {
				others += HP - last;
				HP = Mathf.Lerp (startHP, setHP, (Time.time - start) / timer) + others;
				last = HP;

				if (m_healthSlider) {
					// The flag is true for damage and for near-zero heals.
					m_healthSlider.SetValue (HP / MaxHealth, val < 0.001f);
				}
				

				if (HP <= 0f) {
					Die ();
					yield break;
				}
				yield return null;
			}

			others += HP - last;
			HP = setHP + others;
			if (m_healthSlider) {
				m_healthSlider.SetValue (HP / MaxHealth, val < 0.001f);
			}
			if (HP <= 0f) {
				Die ();
			}
		}

		public virtual void SetDamage (float val,SniperTarget target)
		{
			ChangeHealth (-val,target);

		}

		public virtual void Heal (float val)
		{
			// Caps the heal at the missing health: with max 100 and HP 90, a heal of 30 becomes
			// 10.
			if (val + HP > m_MaxHealth) {
				val = m_MaxHealth - HP;
			}
			ChangeHealth (val,SniperTarget.BaseBody);
		}

		public virtual void Die ()
		{
			TargetMark = false;
			// Die removes the slider's GameObject and detaches this object from its parent, but
			// does not destroy this object.
			m_ObjectDieEffect.SetActive (true);

			if(m_healthSlider){
				Destroy (m_healthSlider.gameObject);
			}
			transform.parent = null;

		}


		/// <summary>
		/// Returns the accuracy of the first matching critical point, or 1 when none matches.
		/// </summary>
		public virtual float GetAccuracyMultiplayer(SniperTarget target){
			foreach (SniperCriticalPoint p in this.CriticalPoints) {
				if (p.SniperTarget == target) {
					return p.Accuracy;
				}
			}
			return 1f;
		}

	}
}
