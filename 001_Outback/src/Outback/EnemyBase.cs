/*
 * Enemy component that adds itself to the shared enemy list on Start and records its serialized
 * damage as the base for later multipliers.
 */
using UnityEngine;
using Outback.Core;
using Outback.Weapon;

namespace Outback {
	public class EnemyBase :MonoBehaviour {
		[SerializeField]
		private string m_EnemyName;

		protected HealthBase health;
		protected HealthBase target;
		protected WeaponBase weapon;

		public string EnemyName {
			get {
				return m_EnemyName;
			}
		}


		[SerializeField]
		protected float m_Damage;
		protected float baseDamage;

		private float damageMultiplayer;

		public HealthBase Target {
			get {
				return target;
			}
			set {
				target = value;
			}
		}

		protected void Start ()
		{
			registerEnemy ();
			baseDamage = m_Damage;
		}

		protected void registerEnemy ()
		{
			Core.EnemiesInfo.Enemies.Add (this);
		}

		public void SetDamageMultiplayer(float multiplayer){
			if(multiplayer==0){
				return;
			}
			// Only the largest multiplier so far is kept: with base 10, calls with 1.5 and then
			// 1.2 leave the damage at 15. Zero is ignored.
			if(damageMultiplayer<multiplayer){
				damageMultiplayer = multiplayer;
				m_Damage = baseDamage*damageMultiplayer;
			}
		}

		public virtual System.Collections.IEnumerator AtackCoroutine(float delay){
			yield break;
		}

	}
}
