/*
 * Base weapon component holding shot stats set in the Inspector or through write-only properties.
 * Assigning CurrentTarget moves the target mark from the old target to the new one and resets the
 * aimed zone to BaseBody, so currentSniperTarget has to be set after the target is chosen. Attack
 * deals m_Damage to the target and sets status to inRate; shootRateRoutine, once started as a
 * coroutine, sets it back to ready after m_Rate seconds. FindTarget is virtual and returns null in
 * this class.
 */
using UnityEngine;
using System.Collections;
using Outback.Core;
namespace Outback.Weapon
{
    public class WeaponBase : MonoBehaviour
    {
        /// <summary>
        /// Setters only; the stats are read from the protected fields.
        /// </summary>
        public WeaponType Type { set { m_Type=value; } }
        public float Range { set { m_Range=value; } }
        public float Accuracy { set { m_Accuracy=value; } }
        public float Rate { set { m_Rate=value; } }
        public float Damage { set { m_Damage=value; } }

        public HealthBase CurrentTarget
        {
            set
            {
                if(currentTarget!=null)
                {
                    currentTarget.TargetMark=false;
                }
                currentTarget=value;
                if(currentTarget!=null)
                {
                    currentTarget.TargetMark=true;
                }
                // Runs on every assignment, including null or the same target.
                sniperTarget=SniperTarget.BaseBody;
            }
            get { return currentTarget; }
        }
        public SniperTarget currentSniperTarget
        {
            set
            {
                sniperTarget=value;
            }
        }

        //----------------------------
        // Fields
        //----------------------------
        [SerializeField]
        protected TargetType m_TargetType;
        [SerializeField]
        protected WeaponType m_Type;
        [SerializeField]
        protected float m_Range;
        /// <summary>
        /// The Inspector slider stays within 0–100, but the Accuracy setter can go outside that
        /// range.
        /// </summary>
        [SerializeField,Range(0,100)]
        protected float m_Accuracy;
        [SerializeField]
        protected float m_Rate;
        [SerializeField]
        protected float m_Damage;
        [SerializeField]
        protected GameObject m_Effect;
        [SerializeField]
        protected AudioClip m_Sound;
        [SerializeField]
        protected AudioClip m_ReloadSound;
        [SerializeField]
        protected Transform m_ShootPoint;

        protected HealthBase currentTarget;
        protected SniperTarget sniperTarget;
        protected WeaponStatus status;

        //----------------------------
        // Methods
        //----------------------------
        // Getters-Setters
        public WeaponStatus Status { get { return status; } }

        // Attack by isReady value (in Rate)
        public virtual void Attack()
        {
            // Unity's bool conversion treats a destroyed target as none.
            if(CurrentTarget)
            {
                HealthBase health = CurrentTarget.GetComponent<HealthBase>();
                if(health)
                {
                    // Attack does not check Status itself; waiting for ready is left to the
                    // caller.
                    status = WeaponStatus.inRate;
                    health.SetDamage(m_Damage, sniperTarget);
                }
            }
        }

        public virtual HealthBase FindTarget()
        {
            return null;
        }

        /// <summary>
        /// Runs forever and checks once a frame: after an attack with Rate 0.5, status turns ready
        /// about half a second later.
        /// </summary>
        protected IEnumerator shootRateRoutine()
        {
            while(true)
            {
                if(status==WeaponStatus.inRate)
                {
                    yield return new WaitForSeconds(m_Rate);
                    status=WeaponStatus.ready;
                }
                // Yields every frame so the endless loop doesn't block the frame.
                yield return null;
            }
        }
    }
}
