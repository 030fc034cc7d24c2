/*
 * Starts a level only when the first three characters in InventoryManager each have a weapon;
 * otherwise it shows an alert and turns off the button's outline. Loading waits one second of
 * scaled time and then sets OutbackLevelsManager.CurrentLevel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Outback.Core;
using Outback.Inventory;

namespace Outback.TestGamePlay
{
    public class ToBattleButton : MonoBehaviour
    {
        [SerializeField] private InventoryAllertWindow m_AllertWindow;

        public void LoadScene(int index)
        {
            if (!checkCharactersWeapon())
            {
                m_AllertWindow.Show("All your mates must be armed!");
                GetComponentInChildren<UnityEngine.UI.Outline>().enabled = false;
            }
            else
            {
                StartCoroutine(loadLevel(index));
            }
        }

        public bool checkCharactersWeapon()
        {
            bool[] haveWeapon = new bool[InventoryManager.Instance.CharactersItems.Count];
            // For each list, destroyed or empty slots are skipped, and a single weapon is enough
            // to mark that character as armed.
            for (int i = 0; i < InventoryManager.Instance.CharactersItems.Count; i++)
                foreach (DraggableInventoryItemObject d in InventoryManager.Instance.CharactersItems[i])
                    if (d && d.Item != null && d.Item.Type == ItemType.weapon)
                    {
                        haveWeapon[i] = true;
                        break;
                    }
            // Only lists 0, 1 and 2 are checked, so at least three lists are required.
            return haveWeapon[0] && haveWeapon[1] && haveWeapon[2];
        }

        private IEnumerator loadLevel(int nm)
        {
            yield return new WaitForSeconds(1.0f);
            OutbackLevelsManager.CurrentLevel = nm;
        }
    }
}
