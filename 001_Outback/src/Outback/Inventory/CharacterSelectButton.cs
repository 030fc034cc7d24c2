using UnityEngine;
using UnityEngine.UI;

namespace Outback.Inventory
{
    /// <summary>
    /// Avatar button of one saved character; a press shows that character's items and description.
    /// </summary>
    public class CharacterSelectButton : MonoBehaviour
    {
        [SerializeField]
        private Image m_Avatar;

        public int CharacterIndex { get; set; }

        private void Awake()
        {
            GetComponent<Button>().onClick.AddListener(selectCharacter);
        }

        public void SetCharacterAvatar(string characterName)
        {
            m_Avatar.sprite = GetInventoryGraphics.Instance.GetSprite("GUI_Avatar_" + characterName);
        }

        private void selectCharacter()
        {
            InventoryManager.Instance.CurrentCharacterIndex = CharacterIndex;
            FindObjectOfType<InventoryCharacterDescriptionCanvas>().ShowDisctiption(CharacterIndex);
        }
    }
}
