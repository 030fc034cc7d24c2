using UnityEngine;
using Outback.Core;

namespace Outback.TestGamePlay
{
    /// <summary>
    /// A mate in the battle: registers with the game controller and aims its weapon at the enemy
    /// chosen in sniper mode (the current mate) or from the target list (every mate).
    /// </summary>
    public class TestCharacter : PlayerCharacterBase
    {
        [SerializeField]
        private string m_CharacterName;

        public string CharacterName
        {
            get { return m_CharacterName; }
        }

        /// <summary>
        /// The point the mate was last sent to, or where it stands when it was sent nowhere.
        /// </summary>
        public Transform CurrentPoint
        {
            get
            {
                var move = GetComponent<TestMoveNavMesh>();
                return move && move.Target ? move.Target : transform;
            }
        }

        public TestHealthBase HealthComponent
        {
            get { return GetComponent<TestHealthBase>(); }
        }

        public TestWeapon_Distans WeaponComponent
        {
            get { return GetComponent<TestWeapon_Distans>(); }
        }

        private void Start()
        {
            TestGameController.Instance.Characters.Add(this);
            TestGameInput.Action_SelectEnemy += selectEnemy;
        }

        private new void OnDestroy()
        {
            base.OnDestroy();
            TestGameInput.Action_SelectEnemy -= selectEnemy;
        }

        /// <summary>
        /// A selection that names its enemy (sniper mode) is the current character's alone; one
        /// without (the target list) aims every mate.
        /// </summary>
        private void selectEnemy(TestHealthBase health, TestEnemy enemy, SniperTarget target)
        {
            if (enemy && this != TestGameController.Instance.CurrentCharacter)
            {
                return;
            }
            weapon.CurrentTarget = health;
            weapon.currentSniperTarget = target;
            currentTarget = health.gameObject;
        }
    }
}
