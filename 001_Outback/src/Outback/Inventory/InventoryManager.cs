/*
 * Singleton that runs the inventory screen. It builds one cell grid for the shared main store and
 * one for character slots, turns the saved player data into draggable item objects, lays them out
 * and handles drops. Awake must run first: it sets Instance, creates the split and description
 * canvases, subscribes to InventoryDataController's events and creates the cells, which Start then
 * fills. Main items are cleared and laid out again on every refresh. Character items keep the
 * cells they were loaded into, and only the current character's set is active. Drops enter through
 * MoveItem, which passes cell targets to putItem and in most cases saves and refreshes afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Outback.Core;

namespace Outback.Inventory
{
    public class InventoryManager : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake. InventorySortingButton and InventorySplitCanvas reach the manager
        /// through it.
        /// </summary>
        public static InventoryManager Instance;

        private InventoryPlayerData inventoryPlayerData;
        private InventoryItemData inventoryData;
        private string filePath;

        [SerializeField] private Transform m_MainItemView;
        [SerializeField] private Transform m_CharacterItemView;
        [SerializeField] private InventoryAllertWindow m_AllertWindow;

        public GameObject MainCell;
        public GameObject CharCell;

        public GameObject SingleItem;
        public GameObject DoubleItem;

        private InventorySplitCanvas splitCanvas;
        private InventoryItemDescriptionCanvas itemDescriptionCanvas;

        private List<DraggableInventoryItemObject> mainItems;
        public List<DraggableInventoryItemObject> MainItems
        {
            get { return mainItems; }
            set { mainItems = value; }
        }

        private List<List<DraggableInventoryItemObject>> charactersItems;
        public List<List<DraggableInventoryItemObject>> CharactersItems
        {
            get { return charactersItems; }
            set { charactersItems = value; }
        }

        private Cell[] mainInventoryCells;
        private Cell[] characterInventoryCells;

        /// <summary>
        /// Built once from Application.persistentDataPath and cached for later reads.
        /// </summary>
        public string FilePath
        {
            get
            {
                if (filePath == null)
                    filePath = System.IO.Path.Combine(Application.persistentDataPath, "InventoryPlayerData.json");

                return filePath;
            }
        }

        /// <summary>
        /// On first read it is loaded through DataLoader from FilePath and kept. Later reads return
        /// the same object.
        /// </summary>
        public InventoryPlayerData InventoryPlayerData
        {
            get
            {
                if (inventoryPlayerData == null)
                    inventoryPlayerData = DataLoader.LoadPlayerInventoryData(inventoryPlayerData, FilePath);

                return inventoryPlayerData;
            }
        }

        /// <summary>
        /// Loaded through DataLoader on first read and cached, like InventoryPlayerData.
        /// </summary>
        public InventoryItemData InventoryData
        {
            get
            {
                if (inventoryData == null)
                    inventoryData = DataLoader.LoadInventoryData(inventoryData);

                return inventoryData;
            }
        }

        private int currentCharacterIndex;
        /// <summary>
        /// Every assignment, even of the same value, runs changeCharacter. The value must index
        /// into charactersItems, and it must not be set before initDraggableItems has built that
        /// list.
        /// </summary>
        public int CurrentCharacterIndex
        {
            get { return currentCharacterIndex; }
            set
            {
                currentCharacterIndex = value;
                changeCharacter();
            }
        }
        
        /// <summary>
        /// Set by InventorySortingButton and read by sortingMainItems on each refresh.
        /// </summary>
        [HideInInspector] public bool IsSort;
        [HideInInspector] public ItemType SortType;


        #region MONO
        private void Awake()
        {
            Instance = this;
            // Single-touch input only while this manager exists. OnDestroy turns multitouch back
            // on.
            Input.multiTouchEnabled = false;

            // Each canvas is loaded from Resources and instantiated once, then reused every time
            // it is shown.
            splitCanvas = Instantiate<InventorySplitCanvas>(Resources.Load<InventorySplitCanvas>("InventoryPref/SplitCanvas"));
            itemDescriptionCanvas = Instantiate<InventoryItemDescriptionCanvas>(Resources.Load<InventoryItemDescriptionCanvas>("InventoryPref/ItemDescriptionCanvas"));

            // These subscriptions to static events are removed in OnDestroy, so a destroyed
            // manager is no longer called.
            InventoryDataController.Action_RefreshInventory += refreshInventory;
            InventoryDataController.Action_ShowSplitCanvas += showSplitCanvas;
            InventoryDataController.Action_ShowItemDescriptionCanvas += showItemDescriptionCanvas;

            // One set of character cells serves all characters. Switching characters only changes
            // which item objects are active in those cells.
            InventoryDataController.CreateCells(out mainInventoryCells, m_MainItemView, GameConstants.InventoryMainCapasity, CellType.main);
            InventoryDataController.CreateCells(out characterInventoryCells, m_CharacterItemView, GameConstants.InventoryCharacterCapasity, CellType.character);
        }

        /// <summary>
        /// Order matters: item objects must exist before refreshInventory lays them out, and
        /// setting the index to 0 then activates the first character's items.
        /// </summary>
        public void Start()
        {
            initDraggableItems();
            refreshInventory();
            CurrentCharacterIndex = 0;
        }

        private void OnDestroy()
        {
            Input.multiTouchEnabled = true;

            InventoryDataController.Action_RefreshInventory -= refreshInventory;
            InventoryDataController.Action_ShowSplitCanvas -= showSplitCanvas;
            InventoryDataController.Action_ShowItemDescriptionCanvas -= showItemDescriptionCanvas;
        }
        #endregion


        /// <summary>
        /// Name and Count are read as parallel lists. Saved main entry i starts in main cell i, and
        /// entry j of each character starts in character cell j. For example, a character with
        /// three entries fills cells 0, 1 and 2. More entries than cells causes an index error.
        /// </summary>
        private void initDraggableItems()
        {
            mainItems = new List<DraggableInventoryItemObject>();
            for (int i = 0; i < InventoryPlayerData.Name.Count; i++)
            {
                string name = InventoryPlayerData.Name[i];
                int count = InventoryPlayerData.Count[i];

                mainItems.Add(InventoryDataController.CreateDraggableInventoryItem(mainInventoryCells[i], name, count));
            }

            charactersItems = new List<List<DraggableInventoryItemObject>>();
            for (int i = 0; i < InventoryPlayerData.InventoryCharacters.Count; i++)
            {
                charactersItems.Add(new List<DraggableInventoryItemObject>());
                for (int j = 0; j < InventoryPlayerData.InventoryCharacters[i].Name.Count; j++)
                {
                    string name = InventoryPlayerData.InventoryCharacters[i].Name[j];
                    int count = InventoryPlayerData.InventoryCharacters[i].Count[j];

                    charactersItems[i].Add(InventoryDataController.CreateDraggableInventoryItem(characterInventoryCells[j], name, count));
                }
            }
        }

        /// <summary>
        /// The canvas is activated before Split so that it is live when positioned.
        /// </summary>
        private void showSplitCanvas(Transform cell)
        {
            splitCanvas.gameObject.SetActive(true);
            splitCanvas.Split(cell);
        }

        private void showItemDescriptionCanvas(DraggableInventoryItemObject dragItem)
        {
            itemDescriptionCanvas.gameObject.SetActive(true);
            itemDescriptionCanvas.ShowDescription(dragItem);
        }

        /// <summary>
        /// Only the main cells are emptied and refilled. Character cells just redraw their
        /// graphics.
        /// </summary>
        private void refreshInventory()
        {
            cleanCells(mainInventoryCells);

            sortingMainItems(mainInventoryCells, mainItems);

            refrechCellGraphics(mainInventoryCells);
            refrechCellGraphics(characterInventoryCells);
        }

        private void refrechCellGraphics(Cell[] cells)
        {
            foreach (var cell in cells)
            {
                cell.SetGraphics();
            }
        }

        /// <summary>
        /// Items are sorted by name, then by type when IsSort is set. Two-cell items come first:
        /// the pre-increment puts each one in an odd cell and skips the even cell before it. For
        /// example, two doubles and three singles go to cells 1 and 3, cells 0 and 2 get no item,
        /// and the singles fill 4, 5 and 6. Items with any other CellCount are not placed.
        /// </summary>
        private void sortingMainItems(Cell[] cells, List<DraggableInventoryItemObject> items)
        {
            int index = 0;

            List<DraggableInventoryItemObject> sortItems = InventoryDataController.SortItemsByName(items);

            if (IsSort)
                sortItems = InventoryDataController.SortItemsByType(sortItems, SortType);

            var items2 = sortItems.FindAll(x => x.Item.CellCount == 2);
            var items1 = sortItems.FindAll(x => x.Item.CellCount == 1);

            foreach (var item in items2)
            {
                initDragItem(cells, ++index, item);
                index++;
            }

            foreach (var item in items1)
            {
                initDragItem(cells, index, item);
                index++;
            }
        }

        private void initDragItem(Cell[] cells, int cellIndex, DraggableInventoryItemObject dragItem)
        {
            dragItem.gameObject.SetActive(true);
            dragItem.CurrentCell = cells[cellIndex];
        }

        /// <summary>
        /// All characters' items share the same cells, so every set is hidden before the current
        /// one is shown. Null checks skip entries whose objects have been destroyed.
        /// </summary>
        private void changeCharacter()
        {
            turnOffAllCharactersItems();

            foreach (var item in charactersItems[CurrentCharacterIndex])
            {
                if (item != null)
                    item.gameObject.SetActive(true);
            }

            refrechCellGraphics(characterInventoryCells);
        }

        private void turnOffAllCharactersItems()
        {
            foreach (var itemList in charactersItems)
            {
                foreach (var item in itemList)
                {
                    if (item != null)
                        item.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Moves every item object out of the main cells to the scene root, inactive, so that
        /// sortingMainItems can reassign them. A missing cell ends the whole pass, leaving later
        /// cells as they were.
        /// </summary>
        private void cleanCells(Cell[] cells)
        {
            foreach (var cell in cells)
            {
                if (!cell)
                    return;

                if (cell.transform.childCount != 0)
                {
                    foreach (Transform child in cell.transform)
                    {
                        var item = child.GetComponent<DraggableInventoryItemObject>();
                        if (item)
                        {
                            child.gameObject.SetActive(false);
                            child.SetParent(transform.root);
                        }
                    }
                }
            }
        }


        public void RemoveItem(DraggableInventoryItemObject dragItem)
        {
            InventoryDataController.RemoveItem(dragItem);
        }

        public void MoveItemToMain(DraggableInventoryItemObject dragItem)
        {
            InventoryDataController.MoveItemToMain(dragItem);
        }

        /// <summary>
        /// bottomObj is whatever lies under the pointer on drop. With nothing there, an item from a
        /// character goes back to main. An item from main rejoins the main list (the drag took it out)
        /// and is reassigned to its own cell so it snaps back.
        /// </summary>
        public void MoveItem(DraggableInventoryItemObject dragItem, GameObject bottomObj)
        {
            if (!bottomObj)
            {
                if (dragItem.CurrentCell.type != CellType.main)
                {
                    MoveItemToMain(dragItem);
                    InventoryDataController.SaveAndRefreshInventory();
                }
                else
                {
                    mainItems.Add(dragItem);
                    dragItem.CurrentCell = dragItem.CurrentCell;
                }

                return;
            }


            // Dropped onto another item: that item's cell becomes the target.
            var dragBottom = bottomObj.GetComponent<DraggableInventoryItemObject>();
            if (dragBottom)
            {
                putItem(dragItem, dragBottom.CurrentCell);
                InventoryDataController.SaveAndRefreshInventory();
                return;
            }


            // Dropped directly onto a cell.
            var bottomCell = bottomObj.GetComponent<Cell>();
            if (bottomCell)
            {
                putItem(dragItem, bottomCell);
                InventoryDataController.SaveAndRefreshInventory();
                return;
            }
            // Dropped onto something that is neither an item nor a cell, so the item goes back to
            // main.
            MoveItemToMain(dragItem);
            InventoryDataController.SaveAndRefreshInventory();
        }

        private void putItem(DraggableInventoryItemObject dragItem, Cell bottomCell)
        {
            // A main cell as target just returns the item to the main store. MoveItem saves
            // afterwards.
            if (bottomCell.type == CellType.main)
            {
                MoveItemToMain(dragItem);
                return;
            }

            // When either weapon check matches the item, an alert is shown and the item returns to
            // main instead of being equipped.
            if (InventoryDataController.CheckAlienWeapon(dragItem.Item))
            {
                m_AllertWindow.Show("This weapon is only for three-fingered.");
                MoveItemToMain(dragItem);
                return;
            }
            else if (InventoryDataController.CheckHumanWeapon(dragItem.Item))
            {
                m_AllertWindow.Show("This weapon is only for five-fingered.");
                MoveItemToMain(dragItem);
                return;
            }

            // The current character already holds the same item. Weapons never stack, so they go
            // back to main. Anything else is merged: for example, a held 5 plus a dragged 3 gives
            // 8, and the dragged object is destroyed.
            DraggableInventoryItemObject sameItem = InventoryDataController.CheckSameItem(dragItem, charactersItems[CurrentCharacterIndex]);
            if (sameItem)
            {
                if (dragItem.Item.Type == ItemType.weapon)
                {
                    MoveItemToMain(dragItem);
                    return;
                }

                sameItem.Count += dragItem.Count;
                Destroy(dragItem.gameObject);
                InventoryDataController.Split(sameItem, sameItem.CurrentCell);
                return;
            }

            // The target cell's position is read before its occupant is cleared and the main
            // layout refreshed, and it is reused as the slot index afterwards.
            int sibIndex = bottomCell.transform.GetSiblingIndex();

            InventoryDataController.RemoveCellItem(bottomCell);
            refreshInventory();

            if (dragItem.Item.CellCount == 1)
            {
                // A true result from CheckWeaponeItem ends the placement here.
                if (InventoryDataController.CheckWeaponeItem(dragItem, bottomCell, mainInventoryCells, sibIndex, null))
                    return;

                InventoryDataController.MoveItem(dragItem, charactersItems[CurrentCharacterIndex], sibIndex);

                dragItem.CurrentCell = bottomCell;
                InventoryDataController.Split(dragItem, dragItem.CurrentCell);
            }
            // 2 CELL INVENTORY ITEM
            else
            {
                Cell besideCell = InventoryDataController.RemoveBesideItem(bottomCell);

                refreshInventory();

                // A two-cell item dropped on cell 0 or 2 moves its index to 1 or 3 and lands on
                // the neighbouring cell. This matches the odd cells sortingMainItems uses. On any
                // other cell besideCell is dropped and the item stays on bottomCell.
                if (sibIndex == 0 || sibIndex == 2)
                    sibIndex += 1;
                else
                    besideCell = null;

                if (InventoryDataController.CheckWeaponeItem(dragItem, bottomCell, mainInventoryCells, sibIndex, besideCell))
                    return;

                InventoryDataController.MoveItem(dragItem, charactersItems[CurrentCharacterIndex], sibIndex);

                if (besideCell == null)
                    dragItem.CurrentCell = bottomCell;
                else
                    dragItem.CurrentCell = besideCell;

                InventoryDataController.Split(dragItem, dragItem.CurrentCell);
            }
        }
    }
}
