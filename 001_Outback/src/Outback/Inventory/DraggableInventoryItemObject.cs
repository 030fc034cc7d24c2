/*
 * Lets the player press, drag and drop an inventory item icon in a UI grid. A press enlarges the
 * icon and starts a delay, and dragging only takes effect once that delay has passed. At that
 * point the item is removed through the inventory manager, reparented to the root and made to
 * follow the pointer. On release, the item description opens if no drag began. Otherwise the
 * manager is asked to move the item to the object under the pointer. Assigning a cell reparents
 * and recenters the icon.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Outback.Inventory
{
    public class DraggableInventoryItemObject : MonoBehaviour, IDragHandler, IEndDragHandler, IPointerUpHandler, IPointerDownHandler
    {
        public InventoryItem Item;
        
        private Text countText;
        private RectTransform recTransform;
        private Image image;
        private Cell currentCell;
        /// <summary>
        /// Time.time after which a held pointer may start dragging; set on each pointer down.
        /// </summary>
        private float timer;
        /// <summary>
        /// Set on the first drag step after the delay and cleared on pointer up; it decides between
        /// a move and showing the description.
        /// </summary>
        private bool isDrag;
        private int count;
        
        public Sprite SetSprite
        {
            set
            {
                // The icon Image is the first child, separate from this object's own Image.
                var iconImage = transform.GetChild(0).GetComponent<Image>();
                iconImage.sprite = value;
                iconImage.SetNativeSize();
            }
        }

        public Cell CurrentCell
        {
            get => currentCell;
            set
            {
                // A null cell parks the object under the root instead of leaving it under its old
                // cell.
                if (value == null)
                {
                    transform.SetParent(transform.root);
                }
                else
                {
                    transform.SetParent(value.transform);
                }
                
                currentCell = value;

                if (!recTransform)
                {
                    recTransform = GetComponent<RectTransform>();
                }

                recTransform.localPosition = Vector3.zero;
                transform.localScale = Vector3.one;

                // Items taking two cells are shifted 40 units left of the cell's origin.
                if (Item.CellCount == 2)
                {
                    recTransform.localPosition += new Vector3(-40, 0, 0);
                }
            }
        }

        public int Count
        {
            get => count;
            set
            {
                count = value;
                if (!countText)
                {
                    countText = GetComponentInChildren<Text>();
                }

                // A count of 0 or 1 shows no text; a count of 5 shows "5".
                countText.text = count > 1 ? count.ToString() : string.Empty;
            }
        }

        private void Start()
        {
            // The pointer handlers use image, so they rely on Start having run first.
            image = GetComponent<Image>();
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            timer = Time.time + Core.GameConstants.InventoryDelayDragTime;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            transform.localScale = Vector3.one;

            if (!isDrag) 
            {
                InventoryDataController.Action_ShowItemDescriptionCanvas(this);
                return;
            }

            isDrag = false;
            InventoryManager.Instance.MoveItem(this, eventData.pointerEnter);
            image.raycastTarget = true;
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (Time.time >= timer) 
            {
                if (!isDrag)
                {
                    isDrag = true;
                    // With raycasts passing through the icon, eventData.pointerEnter at release
                    // can be the object beneath it.
                    image.raycastTarget = false;
                    InventoryManager.Instance.RemoveItem(this);
                    transform.SetParent(transform.root);
                    transform.localScale = new Vector3(2f, 2f, 2f);
                }

                transform.position = eventData.position;
            }
        }

        /// <summary>
        /// Empty; ending a drag is handled in OnPointerUp.
        /// </summary>
        public void OnEndDrag(PointerEventData eventData)
        {
        }
    }
}
