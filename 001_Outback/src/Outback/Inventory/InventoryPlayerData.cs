/*
 * Serializable save layout: parallel Name and Count lists for the main store, plus one
 * InventoryArray per character with its own parallel lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Outback.Inventory
{
    [System.Serializable]
    public class InventoryPlayerData
    {
        public List<string> Name;
        public List<int> Count;
        public List<InventoryArray> InventoryCharacters;
    }

    [System.Serializable]
    public class InventoryArray
    {
        public string CharacterName;
        public List<string> Name;
        public List<int> Count;
    }
}
