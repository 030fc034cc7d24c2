using Outback.Core;
using Outback.Inventory;
using Outback.Weapon;

namespace Outback.TestGamePlay
{
    /// <summary>
    /// Weapon whose stats come from an inventory item.
    /// </summary>
    public abstract class TestWeaponBase : WeaponBase
    {
        public WeaponType WeaponType
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        public abstract void InitWeapon(InventoryItem item);
    }
}
