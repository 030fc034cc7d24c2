/*
 * Popup for splitting a stack. Split finds the active item in a cell (or in the next sibling
 * cell), places the panel 90 units above it and stores the original count as the upper limit.
 * Increment and Decrement move Count within 1 to that limit and write each accepted value straight
 * to the item. A touch outside the panel closes it. If the count was lowered, the remainder
 * becomes a new item moved to main, and the inventory is saved and refreshed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Outback.Inventory
{
    public class InventorySplitCanvas : MonoBehaviour
    {
        [SerializeField] private Text m_CountText;
        [SerializeField] private RectTransform m_SplitPanel;

        private Camera cam;
        private DraggableInventoryItemObject currentItem;


        private int count;
        public int Count
        {
            get { return count; }
            set
            {
                // Out-of-range values are ignored. With a base of 5, both 6 and 0 are rejected and
                // the count stays as it was.
                if (value <= countBase && value > 0)
                {
                    count = value;
                    currentItem.Count = count;
                    m_CountText.text = count.ToString();
                }
            }
        }

        private int countBase;


        private void Start()
        {
            cam = Camera.main;
        }

        private void Update()
        {
            var inputModule = EventSystem.current.gameObject.GetComponent<StandaloneInputModuleCustom>();
            PointerEventData pointerData;

            inputModule.GetPointerDataPublic(StandaloneInputModuleCustom.kMouseLeftId, out pointerData, true);

            // Only touch input closes the panel. Mouse clicks outside it do not.
            if (Input.touchCount > 0)
            {
                var t = Input.GetTouch(0);
                var screenPoint = t.position;

                if (!RectTransformUtility.RectangleContainsScreenPoint(m_SplitPanel, screenPoint, cam))
                {
                    stopSplit();
                }
            }
        }

        private void stopSplit()
        {
            if (countBase != Count)
                splittingItem(countBase - Count);

            gameObject.SetActive(false);
        }

        public void Split(Transform cell)
        {
            currentItem = getDragItem(cell);
            // If the tapped cell holds no active item, the next sibling cell is searched, where a
            // two-cell item's object can sit.
            if (!currentItem)
                currentItem = getDragItem(cell.parent.GetChild(cell.GetSiblingIndex() + 1));

            m_SplitPanel.position = currentItem.transform.position + new Vector3(0, 90, 0);

            count = currentItem.Count;
            countBase = currentItem.Count;
            m_CountText.text = count.ToString();
        }

        private DraggableInventoryItemObject getDragItem(Transform cell)
        {
            if (cell.transform.childCount != 0)
            {
                foreach (Transform child in cell.transform)
                {
                    var item = child.GetComponent<DraggableInventoryItemObject>();
                    if (item && item.gameObject.activeSelf)
                        return item;
                }
            }

            return null;
        }

        private void splittingItem(int newItemCount)
        {
            // Created without a cell, then placed by moving it to main.
            DraggableInventoryItemObject item = InventoryDataController.CreateDraggableInventoryItem(null, currentItem.Item.ItemName, newItemCount);
            InventoryManager.Instance.MoveItemToMain(item);

            InventoryDataController.SaveAndRefreshInventory();
        }


        public void Increment(int value)
        {
            Count += value;
        }

        public void Decrement(int value)
        {
            Count -= value;
        }
    }
}
