/*
 * Binds one battle UI character slot to a scene character and to its panel of item slots. The
 * manager sets CharacterName and then ItemsPanel, which gives each item slot a back-reference to
 * this slot. InitCharacter later attaches the scene character, hands it the health slider, equips
 * the first weapon and loads the avatar. ShowItemsPanel toggles the panel together with the slot's
 * normal and active graphics.
 */
using UnityEngine;
using UnityEngine.UI;
using Outback.Inventory;
using System;

namespace Outback.TestGamePlay
{
    public class TestInventoryBattleCharacter : MonoBehaviour
    {
        [SerializeField] private Image[] m_CharacterAvatar;
        [SerializeField] private GameObject m_Normal;
        [SerializeField] private GameObject m_Active;
        [SerializeField] private GUIHealthSlider m_Health;

        private TestCharacter character;
        private Transform itemsPanel;
        private InventoryItem activeWeapon;

        public string CharacterName { get; set; }
        public InventoryItem ActiveWeapon
        {
            get
            {
                return activeWeapon;
            }

            set
            {
                // Non-weapon items are ignored. A weapon becomes active, and each weapon slot in
                // the panel marks itself active only if it holds this item.
                if (value.Type == ItemType.weapon)
                {
                    activeWeapon = value;
                    foreach (Transform t in ItemsPanel)
                    {
                        TestInventoryBattleItem ib = t.GetComponent<TestInventoryBattleItem>();
                        if (ib.Item == null)
                            continue;
                        if (ib.Item.Type != ItemType.weapon)
                            continue;
                        ib.ActiveWeapone(activeWeapon);
                    }
                }
            }
        }
        public TestCharacter Character { get; set; }
        public Transform ItemsPanel
        {
            get
            {
                return itemsPanel;
            }

            set
            {
                itemsPanel = value;
                // Every child of the panel must carry a TestInventoryBattleItem.
                foreach (Transform t in itemsPanel)
                    t.GetComponent<TestInventoryBattleItem>().BattleCharacter = this;
            }
        }

        public void ShowItemsPanel(bool isShow = true)
        {
            changeGraphics(isShow);
            ItemsPanel.gameObject.SetActive(isShow);
        }

        public void ActiveCharacter()
        {
            if (Character != null)
            {
                // Selecting the character that is already current also recentres the camera on it.
                if (TestGameController.Instance.CurrentCharacter == Character)
                {
                    TestGameController.Instance.Camera.LookAtCharacter(Character);
                }
                TestGameController.Action_ChangeCharacter(Character);
            }
        }

        private void changeGraphics(bool isActive)
        {
            m_Active.SetActive(isActive);
            m_Normal.SetActive(!isActive);
        }

        public void InitCharacter(TestCharacter character)
        {
            Character = character;
            // Character and ItemsPanel must be set before this point, because the first weapon's
            // InitItem reaches the scene character through BattleCharacter.Character.
            Character.GetComponent<TestHealthBase>().m_healthSlider = m_Health;
            setFirstWeaponActive();
            // The avatar sprite name is built from CharacterName; an unknown name gets the "None"
            // sprite.
            foreach (Image i in m_CharacterAvatar)
                i.sprite = GetInventoryGraphics.Instance.GetSprite("GUI_Avatar_" + CharacterName);
        }

        private void setFirstWeaponActive()
        {
            // Only the first slot holding a weapon is initialised; later weapons are left as they
            // are.
            foreach(Transform t in ItemsPanel)
            {
                TestInventoryBattleItem item = t.GetComponent<TestInventoryBattleItem>();
                if (item.Item == null)
                    continue;
                if (item.Item.Type != ItemType.weapon)
                    continue;
                item.InitItem();
                return;
            }
        }
    }
}
