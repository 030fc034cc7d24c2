/*
 * Builds the battle inventory UI from saved player data, with one character slot per saved
 * character and a hidden item panel for each. Player data is read lazily from
 * InventoryPlayerData.json under the persistent data path, and item definitions come from
 * DataLoader; both are cached after first use. Init builds the UI, and setSceneCharacter then runs
 * through Invoke after 0.01 s to bind the slots to scene characters by name and show the first
 * panel. From Awake until OnDestroy, Action_ChangeCharacter keeps only the selected character's
 * panel visible.
 */
using UnityEngine;
using System.IO;
using Outback.Inventory;

namespace Outback.TestGamePlay
{
    public class TestInventoryBattleManager : MonoBehaviour
    {
        public static TestInventoryBattleManager Instanse;

        private InventoryPlayerData inventoryPlayerData;
        public InventoryPlayerData InventoryPlayerData
        {
            get
            {
                if (inventoryPlayerData == null)
                    inventoryPlayerData = DataLoader.LoadPlayerInventoryData(inventoryPlayerData, FilePath);
                return inventoryPlayerData;
            }
        }

        private InventoryItemData inventoryData;
        public InventoryItemData InventoryData
        {
            get
            {
                if (inventoryData == null)
                    inventoryData = DataLoader.LoadInventoryData(inventoryData);
                return inventoryData;
            }
        }

        private string filePath;
        public string FilePath
        {
            get
            {
                if (filePath == null)
                    filePath = Path.Combine(Application.persistentDataPath, "InventoryPlayerData.json");
                return filePath;
            }
        }

        

        [SerializeField] private GameObject m_BattleItem;
        [SerializeField] private GameObject m_Character;
        [SerializeField] private Transform m_CharactersPanel;
        [SerializeField] private Transform m_ItemsPanel;
        [SerializeField] private Transform m_ItemsPanelParent;

        private TestInventoryBattleCharacter[] characters;
       

        private void Awake()
        {
            Instanse = this;

            TestGameController.Action_ChangeCharacter += changeCharacter;
        }

        public void Init()
        {
            initCharacters();
            Invoke("setSceneCharacter", 0.01f);
        }

        private void OnDestroy()
        {
            TestGameController.Action_ChangeCharacter -= changeCharacter;
        }

        private void initCharacters()
        {
            // One UI slot per saved character, in the saved order.
            characters = new TestInventoryBattleCharacter[InventoryPlayerData.InventoryCharacters.Count];
            for(int i =0;i< characters.Length;i++)
            {
                characters[i] = Instantiate(m_Character, m_CharactersPanel.transform).GetComponent<TestInventoryBattleCharacter>();
                initItemsPanel(characters[i], i);
            }
        }

        private void initItemsPanel(TestInventoryBattleCharacter character, int charIndex)
        {
            Transform battleItemsPanel = Instantiate(m_ItemsPanel, m_ItemsPanelParent);

            // Name and Count are parallel lists read by the same index, so Count needs at least as
            // many entries as Name.
            for (int i = 0; i < InventoryPlayerData.InventoryCharacters[charIndex].Name.Count; i++)
            {
                string itemName = InventoryPlayerData.InventoryCharacters[charIndex].Name[i];
                int itemCount = InventoryPlayerData.InventoryCharacters[charIndex].Count[i];
                createBattleItem(itemName, itemCount, battleItemsPanel);
            }
            battleItemsPanel.gameObject.SetActive(false);
            // CharacterName is set before ItemsPanel, and before setSceneCharacter matches it to a
            // scene character.
            character.CharacterName = InventoryPlayerData.InventoryCharacters[charIndex].CharacterName;
            character.ItemsPanel = battleItemsPanel;
        }

        private void createBattleItem(string name, int count, Transform parent)
        {
            // Items are looked up by name in the definitions. A name with no definition still gets
            // a slot, which is left empty.
            InventoryItem item = InventoryData.Items.Find(x => x.ItemName == name);
            if (item != null)
            {
                TestInventoryBattleItem battleItem = Instantiate(m_BattleItem, parent).GetComponent<TestInventoryBattleItem>();
                battleItem.Item = item;
                // Weapons start with a full magazine and ignore the saved count; other items keep
                // the saved count. Item is assigned before Count because the Count setter reads
                // the item's type.
                if (item.Type == ItemType.weapon)
                    battleItem.Count = item.MagazineSize;
                else
                    battleItem.Count = count;
            }
            else
            {
                TestInventoryBattleItem battleItem = Instantiate(m_BattleItem, parent).GetComponent<TestInventoryBattleItem>();
                battleItem.Item = null;
            }
        }

        private void changeCharacter(TestCharacter targetCharacter)
        {
            // Each panel is shown only for the slot whose character matches; all the others are
            // hidden.
            foreach (TestInventoryBattleCharacter c in characters)
                c.ShowItemsPanel(c.Character == targetCharacter);
        }

        private void setSceneCharacter()
        {
            for(int i =0; i < characters.Length;i++)
            {
                characters[i].InitCharacter(TestGameController.Instance.Characters.Find(x => x.CharacterName == characters[i].CharacterName));
            }
            // The first saved character's panel is shown at start, so at least one character is
            // needed.
            characters[0].ShowItemsPanel(true);
        }

    }
}
