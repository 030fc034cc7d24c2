/*
 * Once enabled in the inspector, waits five seconds after Start and then refills every character
 * in TestGameController.Instance.Characters to maximum health twice per second.
 */
using System.Collections;
using System.Collections.Generic;
using Outback.TestGamePlay;
using UnityEngine;

namespace Outback.TestGamePlay
{
    public class SetCharactersFullHealth : MonoBehaviour
    {
        [SerializeField] private bool m_IsActive;

        private void Start()
        {
            if (m_IsActive)
            {
                StartCoroutine(addHealthRoutine());
            }
        }

        private IEnumerator addHealthRoutine()
        {
            yield return new WaitForSeconds(5);
            // No exit condition. The loop ends only when the GameObject is deactivated or the
            // component is destroyed.
            while (true)
            {
                foreach (var player in TestGameController.Instance.Characters)
                {
                    player.HealthComponent.SetMaxHealth();
                }
                yield return new WaitForSeconds(0.5f);
            }
        }
    }
}
