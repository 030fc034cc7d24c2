/*
 * Shows one slot of a character's battle inventory: assigning Item picks the single or double
 * graphic and loads the item's "_small" sprite, and Count writes the stack size unless the item is
 * a weapon. In each graphic object, children 0 and 1 are toggled by Active and child 2 holds the
 * item image.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
namespace Outback.Inventory
{
    public class InventoryBattleItem : MonoBehaviour
    {
        [SerializeField]
        private Transform m_DoubleGraphics;
        [SerializeField]
        private Transform m_SingleGraphics;

        public InventoryItem Item
        {
            get
            {
                return item;
            }

            set
            {
                // An empty slot shows the single frame with its image and count hidden, and the
                // stored item stays as it was.
                if (value == null)// for null items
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
                    setGraphics(m_DoubleGraphics);
                    // A double item spans two slots, so it hides the graphics of the sibling just
                    // before it, which must already exist.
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
                // Weapons show no count and the value is not stored; Item must be set to a real
                // item first.
                if (item.Type == ItemType.weapon)// for weapone
                {
                    countText.gameObject.SetActive(false);
                    return;
                }
                count = value;
                countText.text = count.ToString();
            }
        }

        private Transform currentGraphics;
        private InventoryItem item;
        private Text countText;
        private int count;

        private void Awake()
        {
            countText = GetComponentInChildren<Text>();
        }

        private void setGraphics(Transform target)
        {
            currentGraphics = target;
            target.gameObject.SetActive(true);
            var image = target.GetChild(2).GetComponent<Image>();
            image.sprite = GetInventoryGraphics.Instance.GetSprite(item.Graphics + "_small");
        }

        public void DisableGraphics()
        {
            m_DoubleGraphics.gameObject.SetActive(false);
            m_SingleGraphics.gameObject.SetActive(false);
        }

        private void disableBesideItem()
        {
            int cellIndex = transform.GetSiblingIndex();
            var item = transform.parent.GetChild(cellIndex - 1).GetComponent<InventoryBattleItem>();
            item.DisableGraphics();
        }

        public void Active()
        {
            // Toggles children 0 and 1 of the current graphic; a slot whose Item was never set to
            // a real item does nothing.
            if (Item == null)// for null items
            {
                return;
            }
            currentGraphics.GetChild(0).gameObject.SetActive(!currentGraphics.GetChild(0).gameObject.activeSelf);
            currentGraphics.GetChild(1).gameObject.SetActive(!currentGraphics.GetChild(1).gameObject.activeSelf);
        }
    }
}
