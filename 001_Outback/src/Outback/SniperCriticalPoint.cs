/*
 * Describes one hit zone of a sniper target: which SniperTarget zone it is, a display name key,
 * and multipliers for damage, accuracy, enemy damage and speed, all set in the Inspector and
 * exposed as properties. Only CalculateDamage computes anything, by scaling a base damage.
 */
using UnityEngine;
using UnityEngine.UI;
using Outback.Core;
namespace Outback {
    public class SniperCriticalPoint : MonoBehaviour
    {
        [SerializeField]
        SniperTarget m_target;
        /// <summary>
        /// m_EnemyDamage and m_Speed default to 0 unless set in the Inspector.
        /// </summary>
        [SerializeField]
        float m_EnemyDamage;   
        [SerializeField]
        float m_Speed;
        [SerializeField]
        string m_name = "Sniper Point";
        [SerializeField]
        float m_damageMultiplier = 1f;
        /// <summary>
        /// Exposed through the Accuracy property and defaults to 1.
        /// </summary>
        [SerializeField]
        float m_accuracyMultiplayer = 1f;
        //------------------------------------------------
        // GETTERS SETTERS
        //------------------------------------------------
        public string NameKey { get { return m_name; } set { m_name = value; } }
        public SniperTarget SniperTarget { get { return m_target; } set { m_target = value; } }
        //------------------------------------------------
        public float DamageMultiplayer
        {
            get { return m_damageMultiplier; }
            set { m_damageMultiplier = value; }
        }
        // Calculate damage from the given value and multi
        public float CalculateDamage(float baseDamage)
        {
            // A base of 40 with multiplier 2.5 gives 100.
            return baseDamage * m_damageMultiplier;
        }
        // Ackuracy of the critical point 
        //------------------------------------------------
        public float Accuracy
        {
            get { return m_accuracyMultiplayer; }
            set { m_accuracyMultiplayer = value; }
        }
        //------------------------------------------------
        public float EnemyDamageMultiplayer { get { return m_EnemyDamage; } set { m_EnemyDamage = value; } }
        public float SpeedMultiplayer { get { return m_Speed; } set { m_Speed = value; } }
    }
}
