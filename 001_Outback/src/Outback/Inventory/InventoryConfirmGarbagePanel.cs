/*
 * Confirmation panel for discarding an item: Show fills in the item's image and remembers the
 * item, ConfirmDelete removes it from the inventory, saves, and destroys its object, and a touch
 * outside the panel just hides it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
namespace Outback.Inventory
{
    public class InventoryConfirmGarbagePanel : MonoBehaviour
    {
        [SerializeField]
        private Image m_ItemImage;

        private DraggableInventoryItemObject currentDragItem;
        private Camera cam;
        private RectTransform rect;

        private void Start()
        {
            cam = Camera.main;
            rect = GetComponent<RectTransform>();
        }

        private void Update()
        {
            var inputModule = EventSystem.current.gameObject.GetComponent<StandaloneInputModuleCustom>();
            PointerEventData pointerData;
            inputModule.GetPointerDataPublic(StandaloneInputModuleCustom.kMouseLeftId, out pointerData, true);


            // Only the first touch is checked; touching outside the panel's rect counts as
            // declining, which hides the panel and keeps the item.
            if (Input.touchCount > 0)
            {
                Vector2 pos = Input.GetTouch(0).position;
                if (!RectTransformUtility.RectangleContainsScreenPoint(rect, pos, cam))
                {
                    notConfirmDelete();
                }
            }
        }

        private void notConfirmDelete()
        {
            gameObject.SetActive(false);
        }

        public void Show(DraggableInventoryItemObject dragItem)
        {
            // The sprite is loaded from the Resources folder "Inventory GUI" by the item's
            // Graphics name and shown at native size.
            m_ItemImage.sprite = Resources.Load<Sprite>("Inventory GUI/" + dragItem.Item.Graphics);
            m_ItemImage.SetNativeSize();
            currentDragItem = dragItem;
        }

        public void ConfirmDelete()
        {
            // Hides the panel and its root object, then removes the item and saves before
            // destroying its object, so the saved data no longer contains it.
            gameObject.SetActive(false);
            transform.root.gameObject.SetActive(false);
            InventoryManager.Instance.RemoveItem(currentDragItem);
            InventoryDataController.SaveAndRefreshInventory();
            Destroy(currentDragItem.gameObject);
        }
    }
}
