/*
 * An inventory slot that shows a single-width frame, a double-width frame or neither, depending on
 * the active draggable item it holds or, when empty, on what its paired NextCell holds. NextCell
 * and PrevCell are the pair links set by InventoryDataController.CreateCells, and releasing Space
 * calls SetGraphics again.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Outback.Inventory
{
    public class Cell : MonoBehaviour
    {
        [SerializeField]
        private Image m_Single;
        [SerializeField]
        private Image m_Double;

        public CellType type;
        public Cell NextCell;
        public Cell PrevCell;

        public void SetGraphics()
        {
            foreach (Transform child in transform)
            {
                var item = child.GetComponent<DraggableInventoryItemObject>();
                if (item && item.gameObject.activeSelf)
                {
                    changeGraphics(item.Item.CellCount);
                    return;
                }
            }

            // An empty cell whose next cell holds a double-width item shows no frame, leaving the
            // pair to the next cell's double frame; otherwise it falls back to the single frame.
            if (NextCell)
            {
                foreach (Transform child in NextCell.transform)
                {
                    var item = child.GetComponent<DraggableInventoryItemObject>();
                    if (item && item.gameObject.activeSelf)// next item it's double?
                    {
                        if(item.Item.CellCount == 2)
                        {
                            changeGraphics(0);
                        }
                        else
                        {
                            changeGraphics(1);
                        }
                        return;
                    }
                }
            }

            changeGraphics(1);
        }

        /// <summary>
        /// A count of 1 shows the single frame, 2 the double frame, and any other value, such as 0,
        /// hides both.
        /// </summary>
        private void changeGraphics(int cellCount)
        {
            if(cellCount == 1)
            {
                m_Double.gameObject.SetActive(false);
                m_Single.gameObject.SetActive(true);
            }
            else if(cellCount == 2)
            {
                m_Double.gameObject.SetActive(true);
                m_Single.gameObject.SetActive(false);
            }
            else
            {
                m_Double.gameObject.SetActive(false);
                m_Single.gameObject.SetActive(false);
            }
        }

        private void Update()
        {
            if (Input.GetKeyUp(KeyCode.Space))
            {
                SetGraphics();
            }
        }
    }
}
