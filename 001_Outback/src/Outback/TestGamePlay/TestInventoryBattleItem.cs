/*
 * Shows one inventory item in a battle panel slot and applies it to the owning character when
 * used. Item picks single- or double-cell graphics, and Count updates the number label or greys
 * out used-up consumables. InitItem equips weapons, spends armour to restore health, and toggles
 * matching ammo on the character's weapon component. Children 0 and 1 of the current graphics are
 * the active and inactive markers, and child 2 holds the item image.
 */
using UnityEngine;
using UnityEngine.UI;
using Outback.Inventory;

namespace Outback.TestGamePlay
{
    public class TestInventoryBattleItem : MonoBehaviour
    {
        [SerializeField] private Transform m_DoubleGraphics;
        [SerializeField] private Transform m_SingleGraphics;

        private Transform currentGraphics;

        private InventoryItem item;

        private Text countText;
        private int count;
        private TestInventoryBattleCharacter battleCharacter;


        public TestInventoryBattleCharacter BattleCharacter { get; set; }
        public InventoryItem Item
        {
            get
            {
                return item;
            }

            set
            {
                // An empty slot shows the single graphics with the image and count hidden, and
                // leaves the stored item unchanged.
                if (value == null)
                {
                    m_SingleGraphics.gameObject.SetActive(true);
                    m_SingleGraphics.GetChild(2).GetComponent<Image>().enabled = false;
                    countText.gameObject.SetActive(false);
                    return;
                }
                item = value;
                if (item.CellCount == 1)
                {
                    setGraphics(m_SingleGraphics);
                }
                else
                {
                    // A two-cell item also hides the graphics of the slot just before it, so it
                    // spans both slots.
                    setGraphics(m_DoubleGraphics);
                    disableBesideItem();
                }
            }
        }
        public int Count
        {
            get
            {
                return count;
            }
            set
            {
                count = value;
                // Item must be set first, because its type is read here. Weapons always show their
                // number, even 1 or 0. Other items hide the label at 1 and hide the image and
                // marker at 0.
                if (count == 1 && Item.Type != ItemType.weapon)
                {
                    countText.gameObject.SetActive(false);
                }
                else if (count == 0 && Item.Type != ItemType.weapon)
                {
                    disableItemImage();
                    ActiveItem(false);
                }
                else
                {
                    countText.gameObject.SetActive(true);
                    countText.text = count.ToString();
                }
            }
        }

        private void Awake()
        {
            // Both graphics start hidden; the Item setter shows whichever one fits.
            countText = GetComponentInChildren<Text>();
            DisableGraphics();
        }

        private void setGraphics(Transform target)
        {
            currentGraphics = target;
            target.gameObject.SetActive(true);
            Image img = target.GetChild(2).GetComponent<Image>();
            // Sprite names are the item's Graphics value followed by "_small".
            img.sprite = GetInventoryGraphics.Instance.GetSprite(item.Graphics+"_small");
            img.SetNativeSize();
        }

        public void DisableGraphics()
        {
            m_DoubleGraphics.gameObject.SetActive(false);
            m_SingleGraphics.gameObject.SetActive(false);
        }

        private void disableBesideItem()
        {
            int index = transform.GetSiblingIndex();
            TestInventoryBattleItem besideItem = transform.parent.GetChild(index - 1).GetComponent<TestInventoryBattleItem>();
            besideItem.DisableGraphics();
        }

        public void Active()
        {
            if (Item == null)
                return;
            if (Item.Type == ItemType.weapon)
            {
                return;
            }
        }

        public void InitItem()
        {
            // Empty slots and slots with a count of 0 cannot be used.
            if (Item == null || Count == 0)
                return;
            if (Item.Type == ItemType.weapon)
            {
                BattleCharacter.Character.WeaponComponent.WeaponItem = this;
                BattleCharacter.ActiveWeapon = Item;
            }
            else if (Item.Type == ItemType.armor)
            {
                // Each use restores full health and spends one armour.
                BattleCharacter.Character.HealthComponent.SetMaxHealth();
                Count--;
            }
            else if (Item.Type == ItemType.ammo)
            {
                // Ammo applies only when it matches both the weapon type and the character type of
                // the equipped weapon item.
                if (BattleCharacter.Character.WeaponComponent.WeaponType != Item.WeaponType ||
                    BattleCharacter.Character.WeaponComponent.WeaponItem.Item.CharacterType != Item.CharacterType)
                    return;
                // Using the ammo that is already loaded unloads it; any other matching ammo
                // replaces it.
                if (BattleCharacter.Character.WeaponComponent.AmmoItem == this)
                {
                    ActiveItem(false);
                    BattleCharacter.Character.WeaponComponent.AmmoItem = null;
                }
                else
                {
                    ActiveItem(true);
                    BattleCharacter.Character.WeaponComponent.AmmoItem = this;
                }
            }
        }

        public void ActiveWeapone(InventoryItem item)
        {
            // Marks this slot active only if it holds the given item.
            currentGraphics.GetChild(0).gameObject.SetActive(item == Item);
            currentGraphics.GetChild(1).gameObject.SetActive(!(item == Item));
        }

        public void ActiveItem(bool isActive)
        {
            currentGraphics.GetChild(0).gameObject.SetActive(isActive);
            currentGraphics.GetChild(1).gameObject.SetActive(!isActive);
        }

        private void disableItemImage()
        {
            if (Item.CellCount == 1)
                m_SingleGraphics.GetChild(2).GetComponent<Image>().enabled = false;
            else
                m_DoubleGraphics.GetChild(2).GetComponent<Image>().enabled = false;
        }
    }
}
