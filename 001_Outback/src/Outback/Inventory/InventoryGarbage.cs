/*
 * Opens the garbage confirmation for a dragged item: it activates the confirm panel, then passes
 * the item to that panel's InventoryConfirmGarbagePanel.
 */
using UnityEngine;

namespace Outback.Inventory
{
    public class InventoryGarbage : MonoBehaviour
    {
        [SerializeField] private Transform m_ConfirmPanel;

        public void CollectGarbage(DraggableInventoryItemObject dragItem)
        {
            m_ConfirmPanel.gameObject.SetActive(true);
            m_ConfirmPanel.GetComponent<InventoryConfirmGarbagePanel>().Show(dragItem);
        }
    }
}
