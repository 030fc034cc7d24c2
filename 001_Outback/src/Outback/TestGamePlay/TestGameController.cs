using System;
using System.Collections.Generic;
using UnityEngine;

namespace Outback.TestGamePlay
{
    /// <summary>
    /// The battle's mates, the current one and the camera; finds the nearest mate or enemy.
    /// </summary>
    public class TestGameController : MonoBehaviour
    {
        public static TestGameController Instance;

        /// <summary>
        /// Makes the given mate the current one; the battle bar listens too.
        /// </summary>
        public static Action<TestCharacter> Action_ChangeCharacter = (TestCharacter character) =>
        {
            Instance.currentCharacter = character;
        };

        [SerializeField]
        private TestCameraControl m_Camera;

        public List<TestCharacter> Characters = new List<TestCharacter>();

        private TestCharacter currentCharacter;

        /// <summary>
        /// Until a mate is chosen, or when the chosen one is dead, the first living mate.
        /// </summary>
        public TestCharacter CurrentCharacter
        {
            get
            {
                if (!currentCharacter && Characters.Count > 0)
                    return Characters[0];
                return currentCharacter;
            }
        }

        public TestCameraControl Camera
        {
            get { return m_Camera; }
        }

        private void Awake()
        {
            Instance = this;
        }

        public void StartGame()
        {
            TestInventoryBattleManager.Instanse.Init();
        }

        public TestCharacter GetNearCharacter(Vector3 position, TestCharacter except = null)
        {
            TestCharacter near = null;
            float nearDist = float.MaxValue;
            foreach (var character in Characters)
            {
                if (!character || character == except)
                    continue;
                float dist = Vector3.Distance(position, character.transform.position);
                if (dist < nearDist)
                {
                    near = character;
                    nearDist = dist;
                }
            }
            return near;
        }

        /// <summary>
        /// The nearest living enemy of the waves within range, or null.
        /// </summary>
        public TestHealthBase GetNearEnemy(Vector3 position, float range)
        {
            TestHealthBase near = null;
            float nearDist = range;
            foreach (var enemy in WavesController.Instanse.Enemies)
            {
                if (!enemy)
                    continue;
                var health = enemy.GetComponent<TestHealthBase>();
                float dist = Vector3.Distance(position, enemy.transform.position);
                if (health && dist < nearDist)
                {
                    near = health;
                    nearDist = dist;
                }
            }
            return near;
        }
    }
}
