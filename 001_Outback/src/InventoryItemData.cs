/*
 * Serializable list of InventoryItem definitions, loaded through InventoryManager.InventoryData.
 */
using System.Collections.Generic;
using UnityEngine;

using Outback.Inventory;

[System.Serializable]
public class InventoryItemData
{
    public List<InventoryItem> Items;
}
