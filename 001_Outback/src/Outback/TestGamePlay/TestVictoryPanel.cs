/*
 * Declares victory through the game menu whenever this object is enabled.
 */
using UnityEngine;

namespace Outback.TestGamePlay
{
    public class TestVictoryPanel : MonoBehaviour
    {
        [SerializeField]
        private TestGameMenu m_GameMenu;

        private void OnEnable()
        {
            m_GameMenu.Victory();
        }
    }

}
