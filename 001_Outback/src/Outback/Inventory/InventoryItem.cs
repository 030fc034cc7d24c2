/*
 * Serializable definition of one item: its name, category, weapon and character kind, graphics
 * key, the number of inventory cells it covers, description and combat stats. CloneItem builds a
 * separate instance by passing every one of the fifteen fields through the full constructor.
 * Changing the copy's fields therefore leaves the source unchanged.
 */
using System;
using Outback.Core;

namespace Outback.Inventory
{
    [Serializable]
    public class InventoryItem
    {
        public string ItemName = "Item";
        public ItemType Type;
        public WeaponType WeaponType;
        public CharacterType CharacterType;
        public string Graphics;
        /// <summary>
        /// Width in inventory cells. InventoryManager lays out only items whose value is 1 or 2.
        /// </summary>
        public int CellCount = 1;
        public string Description;
        public float Damage;
        public float Armor;
        public int MagazineSize;
        public float ReloadTime;
        public float ShootTime;
        public float Radius;
        public float Accuracy;
        public float Rate;

        /// <summary>
        /// The parameter order (weaponType, characterType, type) differs from the field order, so
        /// positional callers must follow this signature, as CloneItem does.
        /// </summary>
        public InventoryItem(string itemName, WeaponType weaponType, CharacterType characterType, ItemType type, 
                             string graphics, int cellCount, string description,
                             float damage, float armor, int magazineSize, float reloadTime, float shootTime,
                             float radius, float accuracy, float rate)
        {
            this.ItemName = itemName;
            this.Type = type;
            this.WeaponType = weaponType;
            this.CharacterType = characterType;
            this.Graphics = graphics;
            this.CellCount = cellCount;
            this.Description = description;
            this.Damage = damage;
            this.Armor = armor;
            this.MagazineSize = magazineSize;
            this.ReloadTime = reloadTime;
            this.ShootTime = shootTime;
            this.Radius = radius;
            this.Accuracy = accuracy;
            this.Rate = rate;
        }

        /// <summary>
        /// Leaves the field initializers in force (ItemName "Item", CellCount 1) for objects whose
        /// fields are filled afterwards.
        /// </summary>
        public InventoryItem() { }


        public static InventoryItem CloneItem(InventoryItem item)
        {
            // Throws NullReferenceException when item is null.
            return new InventoryItem(item.ItemName, item.WeaponType, item.CharacterType, item.Type, item.Graphics, item.CellCount, item.Description, item.Damage, item.Armor, item.MagazineSize, item.ReloadTime, item.ShootTime, item.Radius, item.Accuracy, item.Rate);
        }
    }
}
