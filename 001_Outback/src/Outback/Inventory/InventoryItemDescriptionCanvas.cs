/*
 * Item info popup. ShowDescription closes any open garbage confirmation, remembers the dragged
 * item, and fills the name and description. It then converts the raw stats into Low/Medium/High or
 * Slow/Medium/Fast labels through fixed thresholds. The stat titles and values are shown only for
 * weapons. CollectGarbage reuses the item remembered by the last ShowDescription call to open the
 * confirmation panel, so ShowDescription must have run first.
 */
using Outback.Core;
using UnityEngine;
using UnityEngine.UI;

namespace Outback.Inventory
{
    public class InventoryItemDescriptionCanvas : MonoBehaviour
    {
        [SerializeField] private RectTransform m_DescriptionPanel;
        [SerializeField] private Text m_NameText;
        [SerializeField] private Text m_RateText;
        [SerializeField] private Text m_DescriptionText;
        [SerializeField] private Text m_DamageText;
        [SerializeField] private Text m_RangeText;
        [SerializeField] private Text m_AccuracyText;
        [SerializeField] private GameObject[] m_HideTitles;
        [SerializeField] private Transform m_ConfirmPanel;

        private DraggableInventoryItemObject dragItem;


        public void ShowDescription(DraggableInventoryItemObject dragItem)
        {
            // Closes a confirmation left open for a previously shown item before the new item
            // replaces dragItem.
            m_ConfirmPanel.gameObject.SetActive(false);
            this.dragItem = dragItem;
            m_NameText.text = dragItem.Item.ItemName;
            m_DescriptionText.text = dragItem.Item.Description;
            // Stat texts are still filled for non-weapons, but their objects stay hidden.
            activeTitles(dragItem.Item.Type == ItemType.weapon);

            m_DamageText.text = getDamage(dragItem.Item.Damage);
            m_RangeText.text = getRange(dragItem.Item.Radius);
            m_AccuracyText.text = getAccuracy(dragItem.Item.Accuracy);
            // The speed label comes from ShootTime, not from the Rate field.
            m_RateText.text = getRate(dragItem.Item.ShootTime);
        }

        /// <summary>
        /// Both bounds are inclusive on the upper side: 0.3 gives "Low", 0.5 gives "Medium", 0.71
        /// gives "High".
        /// </summary>
        private string getDamage(float value)
        {
            string result = string.Empty;

            if (value <= 0.3f)
            {
                result = "Low";
            }
            else if (value <= 0.7f)
            {
                result = "Medium";
            }
            else
            {
                result = "High";
            }

            return result;
        }

        /// <summary>
        /// 20 gives "Low", 25 and 29 give "Medium", 29.5 gives "High".
        /// </summary>
        private string getRange(float value)
        {
            string result = string.Empty;

            if (value <= 20f)
            {
                result = "Low";
            }
            else if (value <= 29f)
            {
                result = "Medium";
            }
            else
            {
                result = "High";
            }

            return result;
        }

        /// <summary>
        /// 35 gives "Low", 59 gives "Medium", 59.5 gives "High".
        /// </summary>
        private string getAccuracy(float value)
        {
            string result = string.Empty;

            if (value <= 35f)
            {
                result = "Low";
            }
            else if (value <= 59f)
            {
                result = "Medium";
            }
            else
            {
                result = "High";
            }

            return result;
        }

        /// <summary>
        /// The scale is inverted because a longer shot time means slower fire: 1.6 gives "Slow",
        /// 1.2 or 1.0 gives "Medium", 0.9 gives "Fast".
        /// </summary>
        private string getRate(float value)
        {
            string result = string.Empty;

            if (value >= 1.6)
            {
                result = "Slow";
            }
            else if (value >= 1f)
            {
                result = "Medium";
            }
            else
            {
                result = "Fast";
            }

            return result;
        }

        /// <summary>
        /// Toggles the stat titles together with the damage, range and accuracy values. The rate
        /// text is not toggled here.
        /// </summary>
        private void activeTitles(bool isActive)
        {
            foreach (var item in m_HideTitles)
            {
                item.SetActive(isActive);
            }

            m_DamageText.gameObject.SetActive(isActive);
            m_RangeText.gameObject.SetActive(isActive);
            m_AccuracyText.gameObject.SetActive(isActive);
        }

        /// <summary>
        /// Weapons get magazine, reload, shoot time and radius on separate lines. Armor gets its
        /// armor value. Ammo and all other types get the plain description.
        /// </summary>
        private string getDescriptionText(InventoryItem item)
        {
            string result = string.Empty;

            if (item.Type == ItemType.weapon)
            {
                result =  item.Description + "; Magazine Size: " + item.MagazineSize + "\nReload Time: " +
                                                    item.ReloadTime + "\nShoot Time: " + item.ShootTime + "\nRadius: " + item.Radius;
            }
            else if(item.Type == ItemType.armor)
            {
                result = item.Description + "; Armor: " + item.Armor;
            }
            else if (item.Type == ItemType.ammo)
            {
                result = item.Description;
            }
            else
            {
                result = item.Description;
            }

            return result;
        }


        public void CollectGarbage()
        {
            // Quest items cannot be thrown away; the call does nothing for them.
            if (dragItem.Item.Type == ItemType.quest)
                return;
            
            m_ConfirmPanel.gameObject.SetActive(true);
            m_ConfirmPanel.GetComponent<InventoryConfirmGarbagePanel>().Show(dragItem);
        }
    }
}
