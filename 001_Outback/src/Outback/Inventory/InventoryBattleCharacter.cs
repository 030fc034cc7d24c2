/*
 * A character entry in the battle inventory that owns an items panel, swaps between normal and
 * active images as that panel is shown or hidden, and on ActiveCharacter makes
 * InventoryBattleManager switch to its CharacterIndex.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Outback.Inventory
{
    public class InventoryBattleCharacter : MonoBehaviour
    {
        [SerializeField]
        private Image m_Normal;
        [SerializeField]
        private Image m_Active;
        [SerializeField]
        private Image m_HpFill;

        public int CharacterIndex { get; set; }
        public Transform ItemsPanel { get; set; }

        /// <summary>
        /// Lerp clamps its input to 0..1, so the fill runs from 0.125 to 0.5; an HP of 0.5 gives
        /// 0.3125.
        /// </summary>
        public float HP
        {
            set
            {
                m_HpFill.fillAmount = Mathf.Lerp(0.125F, 0.5F, value / 1F);
            }
        }

        private int characterIndex;
        private Transform itemsPanel;

        public void ShowItemsPanel(bool isShow = true)
        {
            changeGraphics(isShow);
            ItemsPanel.gameObject.SetActive(isShow);
        }

        public void ActiveCharacter()
        {
            InventoryBattleManager.Instanse.CurrentCharacter = CharacterIndex;
        }

        private void changeGraphics(bool isActive)
        {
            m_Active.gameObject.SetActive(isActive);
            m_Normal.gameObject.SetActive(!isActive);
        }
    }
}
