/*
 * Static helpers that create, move, merge and save inventory items held by InventoryManager, whose
 * MainItems list is a shared pool and whose CharactersItems holds one slot list per character.
 * Items are built from names looked up in InventoryManager's item data, cells are created in
 * linked pairs, and items leave character slots by being set to null so slot positions stay fixed.
 * Placement helpers such as CheckWeaponeItem and RemoveCellItem send displaced or surplus items
 * back to the main pool, merging stacks by name. Views react through the three static Action
 * hooks, and SaveAndRefreshInventory refreshes before writing state to disk.
 */
using Outback.Inventory;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
using UnityEngine.UI;

public class InventoryDataController : MonoBehaviour
{
    /// <summary>
    /// The hooks start as empty delegates so callers can invoke them without a null check before a
    /// view assigns its own handler.
    /// </summary>
    public static System.Action<Transform> Action_ShowSplitCanvas = cell =>
    {
    };
    public static System.Action<DraggableInventoryItemObject> Action_ShowItemDescriptionCanvas = dragItem =>
    {
    };
    public static System.Action Action_RefreshInventory = () =>
    {
    };

    private static List<string> charactersNames;

    /// <summary>
    /// Snapshots the character names from the loaded player data; saveInventoryPlayerData needs
    /// this before it replaces InventoryCharacters, since the new per-character lists take their
    /// names from this snapshot.
    /// </summary>
    private static void getCharactersName()
    {
        charactersNames = new List<string>();
        foreach (var characterArray in InventoryManager.Instance.InventoryPlayerData.InventoryCharacters)
        {
            charactersNames.Add(characterArray.CharacterName);
        }
    }

    /// <summary>
    /// Rewrites the player data as parallel Name/Count lists and saves it to
    /// InventoryManager.FilePath; main items are written in list order, and the i-th slot list
    /// takes the i-th saved character name, so CharactersItems must keep the saved character order.
    /// </summary>
    private static void saveInventoryPlayerData()
    {
        getCharactersName();

        var pd = InventoryManager.Instance.InventoryPlayerData;
        pd.Name = new List<string>();
        pd.Count = new List<int>();
        foreach (var item in InventoryManager.Instance.MainItems)
        {
            pd.Name.Add(item.Item.ItemName);
            pd.Count.Add(item.Count);
        }

        pd.InventoryCharacters = new List<InventoryArray>();

        for (int char_i = 0; char_i < InventoryManager.Instance.CharactersItems.Count; char_i++)
        {
            var characterArray = new InventoryArray();
            characterArray.Name = new List<string>();
            characterArray.Count = new List<int>();
            characterArray.CharacterName = charactersNames[char_i];
            foreach (var item in InventoryManager.Instance.CharactersItems[char_i])
            {
                // Empty slots are written as the name "null" with count 0, keeping every item at
                // its slot index; CreateDraggableInventoryItem turns that name back into null.
                if(item == null)
                {
                    characterArray.Name.Add("null");
                    characterArray.Count.Add(0);
                }
                else
                {
                    characterArray.Name.Add(item.Item.ItemName);
                    characterArray.Count.Add(item.Count);
                }
            }
            pd.InventoryCharacters.Add(characterArray);
        }
        DataLoader.SavePlayerInventoryData(InventoryManager.Instance.InventoryPlayerData, InventoryManager.Instance.FilePath);
    }

    /// <summary>
    /// Builds a draggable item from its name and count, or returns null for the "null" slot marker
    /// and for names not found in the item data.
    /// </summary>
    public static DraggableInventoryItemObject CreateDraggableInventoryItem(Cell parent, string name, int count)
    {
        if(name == "null")
        {
            return null;
        }

        var item = InventoryManager.Instance.InventoryData.Items.Find(x => x.ItemName == name);
        if (item != null)
        {
            // Items covering more than one cell use the double-width prefab.
            var itemPrefub = InventoryManager.Instance.SingleItem;
            if (item.CellCount > 1)
            {
                itemPrefub = InventoryManager.Instance.DoubleItem;
            }
            var dragItem = Instantiate(itemPrefub).GetComponent<DraggableInventoryItemObject>();

            dragItem.Item = item;
            // A null parent leaves CurrentCell unset, as when the item goes straight to the main
            // pool.
            if (parent != null)
            {
                dragItem.CurrentCell = parent;
            }
            dragItem.Count = count;

            var graphics = GetInventoryGraphics.Instance.GetSprite(item.Graphics);
            // Falls back to the "None" sprite when no graphic is found for the item.
            if (graphics)
            {
                dragItem.SetSprite = graphics;
            }
            else
            {
                dragItem.SetSprite = GetInventoryGraphics.Instance.GetSprite("None");
            }
            return dragItem;
        }
        Debug.Log("This Item name: " + name + " - don't found!");

        return null;
    }

    /// <summary>
    /// Instantiates capacity cells from the main or character prefab, named Cell 0, Cell 1 and so
    /// on, then links them in pairs: each even cell points forward to the following odd one and
    /// each odd cell back to its even partner, so with capacity 4 cells 0-1 and 2-3 form pairs.
    /// </summary>
    public static void CreateCells(out Cell[] cells, Transform parent, int capacity, CellType type)
    {
        cells = new Cell[capacity];
        
        int i = 0;
        // The loop only counts through the new array; the cells are stored by index.
        foreach (var item in cells)
        {
            Cell cell;
            if (type == CellType.main)
            {
                cell =  Instantiate(InventoryManager.Instance.MainCell, parent).GetComponent<Cell>();
            }
            else
            {
                cell =  Instantiate(InventoryManager.Instance.CharCell, parent).GetComponent<Cell>();
            }
            cell.name = string.Format("Cell {0}", i);
            cell.type = type;
            cells[i] = cell;
            i++;
        }

        for(int cell_i = 0; cell_i < cells.Length; cell_i++)
        {
            if(cell_i % 2 == 0)
            {
                cells[cell_i].NextCell = cells[cell_i + 1];
                cells[cell_i].PrevCell = null;
            }
            else
            {
                cells[cell_i].NextCell = null;
                cells[cell_i].PrevCell = cells[cell_i - 1];
            }
        }
    }

    /// <summary>
    /// Sorts the underlying items by name, then maps each back to a draggable by finding the first
    /// entry with that name.
    /// </summary>
    public static List<DraggableInventoryItemObject> SortItemsByName(List<DraggableInventoryItemObject> items)
    {
        List<InventoryItem> sortedItems = new List<InventoryItem>();
        foreach (var item in items)
        {
            sortedItems.Add(item.Item);
        }
        sortedItems.Sort((x, y) => x.ItemName.CompareTo(y.ItemName));

        List<DraggableInventoryItemObject> sortedItemsDrag = new List<DraggableInventoryItemObject>();
        foreach (var item in sortedItems)
        {
            sortedItemsDrag.Add(items.Find(x => x.Item.ItemName == item.ItemName));
        }
        return sortedItemsDrag;
    }

    /// <summary>
    /// Filters rather than sorts: returns the items of the given type in their original order.
    /// </summary>
    public static List<DraggableInventoryItemObject> SortItemsByType(List<DraggableInventoryItemObject> items, ItemType type)
    {
        List<DraggableInventoryItemObject> selectedItems = new List<DraggableInventoryItemObject>();
        foreach (var item in items)
        {
            if (item.Item.Type == type)
            {
                selectedItems.Add(item);
            }
        }
        return selectedItems;
    }

    /// <summary>
    /// Overwrites the slot at cellIndex; the previous occupant and the item's CurrentCell are left
    /// untouched.
    /// </summary>
    public static void MoveItem(DraggableInventoryItemObject dragItem, List<DraggableInventoryItemObject> toList, int cellIndex)
    {
        toList[cellIndex] = dragItem;
    }

    /// <summary>
    /// Takes the item out of the main pool if it is there; otherwise the first character slot
    /// holding it is set to null, keeping the list length and later slot indices unchanged. An item
    /// found in no list is ignored.
    /// </summary>
    public static void RemoveItem(DraggableInventoryItemObject item)
    {
        if(!InventoryManager.Instance.MainItems.Remove(item))
        {
            foreach (var charItems in InventoryManager.Instance.CharactersItems)
            {
                if (charItems.Contains(item))
                {
                    for (int i = 0; i < charItems.Count; i++)
                    {
                        if (charItems[i] == item)
                        {
                            charItems[i] = null;
                            return;
                        }
                    }
                }
            }
        }

    }

    /// <summary>
    /// Adds the item to the main pool, merging it into an existing stack with the same name. For
    /// example, moving 2 of an item onto a main stack of 3 makes that stack 5 and destroys the
    /// moved object; with no match the item is appended and hidden.
    /// </summary>
    public static void MoveItemToMain(DraggableInventoryItemObject item)
    {
        foreach (var mItem in InventoryManager.Instance.MainItems)
        {
            var sameItem = mItem.Item.ItemName == item.Item.ItemName;
            if (sameItem)
            {
                mItem.Count += item.Count;
                Destroy(item.gameObject);
                return;
            }
        }
        InventoryManager.Instance.MainItems.Add(item);
        item.gameObject.SetActive(false);
    }

    //For Weapone
    public static bool CheckWeaponeItem(DraggableInventoryItemObject dragItem, Cell bottomCell, Cell[] main, 
        int cellIndexTo, Cell besideCell = null)
    {
        // Weapons are placed one per slot. A stack is split: for a count of 3, a copy of 3 is
        // made, cut to 2 and sent to the main pool, and the dragged item keeps 1. The weapon then
        // goes into the current character's slot cellIndexTo, sitting in besideCell when given and
        // otherwise in bottomCell. Non-weapons return false with nothing changed.
        if (dragItem.Item.Type == ItemType.weapon)
        {
            if(dragItem.Count > 1)
            {
                var newDrag = CreateDraggableInventoryItem(main[0], dragItem.Item.ItemName, dragItem.Count);
                newDrag.Count--;
                dragItem.Count = 1;
                MoveItemToMain(newDrag);
            }

            MoveItem(dragItem, InventoryManager.Instance.CharactersItems[InventoryManager.Instance.CurrentCharacterIndex]
                , cellIndexTo);
            if (besideCell == null)
            {
                dragItem.CurrentCell = bottomCell;
            }
            else
            {
                dragItem.CurrentCell = besideCell;
            }
            return true;
        }
        return false;
    }

    //check for alien weapons
    public static bool CheckAlienWeapon(InventoryItem item)
    {
        // Returns true when an Alien-only weapon is offered to a current character whose type,
        // looked up by name in InventoryCharactersInfo, is not Alien; non-weapons always give
        // false.
        if (item.Type != ItemType.weapon)
        {
            return false;
        }

        int selectedCharIndex = InventoryManager.Instance.CurrentCharacterIndex;
        string characterName = InventoryManager.Instance.InventoryPlayerData.InventoryCharacters[selectedCharIndex].CharacterName;
        if (item.CharacterType == CharacterType.Alien && InventoryCharactersInfo.Instance.GetCharacterType(characterName) != CharacterType.Alien)
        {
            return true;
        }
        return false;
    }

    //check for human weapons
    public static bool CheckHumanWeapon(InventoryItem item)
    {
        // Mirrors CheckAlienWeapon for Human-only weapons.
        if (item.Type != ItemType.weapon)
        {
            return false;
        }

        int selectedCharIndex = InventoryManager.Instance.CurrentCharacterIndex;
        string characterName = InventoryManager.Instance.InventoryPlayerData.InventoryCharacters[selectedCharIndex].CharacterName;
        if (item.CharacterType == CharacterType.Human && InventoryCharactersInfo.Instance.GetCharacterType(characterName) != CharacterType.Human)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Finds the pair partner of bottomCell (NextCell if set, otherwise PrevCell), moves whatever
    /// it holds to the main pool, and returns that cell, clearing room for a double-width item.
    /// </summary>
    public static Cell RemoveBesideItem(Cell bottomCell)
    {
        var besideCell = bottomCell.PrevCell;
        if (bottomCell.NextCell != null)
        {
            besideCell = bottomCell.NextCell;
        }
        RemoveCellItem(besideCell);
        return besideCell;
    }
    /// <summary>
    /// Returns the first non-null entry sharing dragItem's name, or null; null slots fail the Unity
    /// object check, which also treats destroyed objects as false.
    /// </summary>
    public static DraggableInventoryItemObject CheckSameItem(DraggableInventoryItemObject dragItem, List<DraggableInventoryItemObject> items)
    {
        foreach (var item in items)
        {
            if (item && item.Item.ItemName == dragItem.Item.ItemName)
            {
                return item;
            }
        }
        return null;
    }
    
    /// <summary>
    /// Each active draggable child is taken out of its list, returned to the main pool (merged or
    /// hidden), and detached from the cell; inactive children are skipped.
    /// </summary>
    public static void RemoveCellItem(Cell cell)
    {
        if (cell.transform.childCount > 0)
        {
            foreach (Transform child in cell.transform)
            {
                var item = child.GetComponent<DraggableInventoryItemObject>();
                if (item && child.gameObject.activeSelf)
                {
                    RemoveItem(item);
                    MoveItemToMain(item);

                    item.CurrentCell = null;
                }
            }
        }
    }

    /// <summary>
    /// Only stacks of more than one open the split view, anchored at the target cell.
    /// </summary>
    public static void Split(DraggableInventoryItemObject dragItem, Cell targetCell)
    {
        if (dragItem.Count > 1)
        {
            Action_ShowSplitCanvas(targetCell.transform);
        }
    }

    /// <summary>
    /// Invokes the refresh hook first, then writes the current lists to disk through
    /// saveInventoryPlayerData.
    /// </summary>
    public static void SaveAndRefreshInventory()
    {
        Action_RefreshInventory();
        saveInventoryPlayerData();
    }      
}
