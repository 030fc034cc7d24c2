/*
 * Inventory enums: the kind of cell, and the category of item.
 */
namespace Outback.Inventory
{
    public enum CellType
    {
        main = 0,
        character = 1,
    }

    public enum ItemType
    {
        none = 0,
        weapon = 1,
        armor = 2,
        ammo = 3,
        quest = 4,
    }
}
