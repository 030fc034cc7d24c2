/*
 * Builds the battle inventory from saved player data: on Awake it registers itself as Instanse,
 * creates one character entry and one hidden items panel per saved character, then selects
 * character 0. Player data and item definitions are loaded on first access, the player data from
 * InventoryPlayerData.json under the persistent data path. Each panel gets one battle item per
 * saved slot, and setting CurrentCharacter shows only the matching panel.
 */
using System.IO;
using UnityEngine;

namespace Outback.Inventory
{
    public class InventoryBattleManager : MonoBehaviour
    {
        public static InventoryBattleManager Instanse;

        public int CurrentCharacter
        {
            get
            {
                return currentCharacter;
            }
            set
            {
                currentCharacter = value;
                changeCharacter(currentCharacter);
            }
        }

        /// <summary>
        /// The path is built once and cached.
        /// </summary>
        public string FilePath { get
            {
                if (filePath == null)
                {
                    filePath = Path.Combine(Application.persistentDataPath, "InventoryPlayerData.json");
                }
                return filePath;
            } }

        public InventoryPlayerData InventoryPlayerData
        {
            get
            {
                if (inventoryPlayerData == null)
                {
                    // Loaded on first access and cached; later reads return the same object.
                    inventoryPlayerData = DataLoader.LoadPlayerInventoryData(inventoryPlayerData, FilePath);
                }
                return inventoryPlayerData;
            }
        }

        public InventoryItemData InventoryData
        {
            get
            {
                if (inventoryData == null)
                {
                    inventoryData = DataLoader.LoadInventoryData(inventoryData);
                }
                return inventoryData;
            }
        }

        private InventoryPlayerData inventoryPlayerData;
        private InventoryItemData inventoryData;
        private string filePath;

        [SerializeField]
        private GameObject m_BattleItem;
        [SerializeField]
        private GameObject m_Character;
        [SerializeField]
        private Transform m_CharactersPanel;
        [SerializeField]
        private Transform m_ItemsPanel;

        private InventoryBattleCharacter[] characters;

        private int currentCharacter;

        private void Awake()
        {
            Instanse = this;
            initCharacters();
            // Setting the property rather than the field runs changeCharacter, so panel 0 starts
            // visible and the rest hidden; the characters must already exist.
            CurrentCharacter = 0;
        }

        private void initCharacters()
        {
            characters = new InventoryBattleCharacter[InventoryPlayerData.InventoryCharacters.Count];
            for (int i = 0; i < characters.Length; i++)
            {
                characters[i] = Instantiate(m_Character, m_CharactersPanel).GetComponent<InventoryBattleCharacter>();
                characters[i].CharacterIndex = i;

                initItemsPanel(characters[i], i);
            }
        }

        /// <summary>
        /// The panel is created under the scene root, not under the character, and filled by
        /// walking the saved Name and Count lists in parallel, so they must have equal length. It
        /// stays hidden until its character is selected.
        /// </summary>
        private void initItemsPanel(InventoryBattleCharacter character, int charIndex)
        {
            var itemPanel = Instantiate(m_ItemsPanel, transform.root);
            for (int itemIndex = 0, count = InventoryPlayerData.InventoryCharacters[charIndex].Name.Count; itemIndex < count; itemIndex++)
            {
                string itemName = InventoryPlayerData.InventoryCharacters[charIndex].Name[itemIndex];
                int itemCount = InventoryPlayerData.InventoryCharacters[charIndex].Count[itemIndex];

                createBattleItem(itemName, itemCount, itemPanel);
            }
            itemPanel.gameObject.SetActive(false);
            character.ItemsPanel = itemPanel;
        }

        private void createBattleItem(string name, int count, Transform parent)
        {
            var item = InventoryData.Items.Find(x => x.ItemName == name);
            if (item != null)
            {
                var battleItem = Instantiate(m_BattleItem, parent).GetComponent<InventoryBattleItem>();
                battleItem.Item = item;
                battleItem.Count = count;
            }
            else // null items
            {
                // Names with no matching definition still create an empty slot, so later items
                // keep their positions; the "null" marker written for empty slots ends up here
                // unless an item carries that name.
                var battleItem = Instantiate(m_BattleItem, parent).GetComponent<InventoryBattleItem>();
                battleItem.Item = null;
            }
        }

        /// <summary>
        /// Shows the panel and active image of the character at index and hides every other one.
        /// </summary>
        private void changeCharacter(int index)
        {
            foreach (var character in characters)
            {
                character.ShowItemsPanel(character.CharacterIndex == index);
            }
        }
    }
}
