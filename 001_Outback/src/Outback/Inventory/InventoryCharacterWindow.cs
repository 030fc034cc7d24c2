/*
 * On Start, adds one select button under the avatar panel for each character in InventoryManager's
 * saved player data, passing the button its list index and setting its avatar from that
 * character's name.
 */
using UnityEngine;

namespace Outback.Inventory
{
    public class InventoryCharacterWindow : MonoBehaviour
    {
        [SerializeField]
        private Transform m_CharacterAvatarPanel;
        [SerializeField]
        private GameObject m_CharacterSelectButton;

        private void Start()
        {
            createCharacterSelectButtons();
        }

        private void createCharacterSelectButtons()
        {
            for (int i = 0; i < InventoryManager.Instance.InventoryPlayerData.InventoryCharacters.Count; i++)
            {
                var charSelectButton = Instantiate(m_CharacterSelectButton, m_CharacterAvatarPanel).GetComponent<CharacterSelectButton>();
                charSelectButton.CharacterIndex = i;
                charSelectButton.SetCharacterAvatar(InventoryManager.Instance.InventoryPlayerData.InventoryCharacters[i].CharacterName);
            }
        }
    }
}
