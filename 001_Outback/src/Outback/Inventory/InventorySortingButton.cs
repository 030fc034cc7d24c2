/*
 * Sort filter button. Sort writes the filter into InventoryManager and fires a refresh. It then
 * raises the shared Action_ShowLine, so every subscribed button shows its line, and finally hides
 * its own line. The quest type turns sorting off instead of filtering.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace Outback.Inventory
{
    public class InventorySortingButton : MonoBehaviour
    {
        /// <summary>
        /// Starts as an empty delegate, so invoking it never needs a null check.
        /// </summary>
        public static Action Action_ShowLine = delegate { };

        [SerializeField] private ItemType m_SortType;
        [SerializeField] private Image m_Line;


        private void Start()
        {
            Action_ShowLine += showLine;
        }

        private void OnDestroy()
        {
            Action_ShowLine -= showLine;
        }

        private void showLine()
        {
            m_Line.gameObject.SetActive(true);
        }


        public void Sort()
        {
            if (m_SortType == ItemType.quest)
                InventoryManager.Instance.IsSort = false;
            else
                InventoryManager.Instance.IsSort = true;

            InventoryManager.Instance.SortType = m_SortType;

            InventoryDataController.Action_RefreshInventory();

            Action_ShowLine();
            m_Line.gameObject.SetActive(false);
        }
    }
}
