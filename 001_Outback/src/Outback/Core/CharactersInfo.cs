/*
 * Keeps static references to the current player character and to all player characters, and counts
 * the ones that still exist.
 */
using System.Collections.Generic;
using UnityEngine;
using Outback.Weapon;
// Scene contol info   
namespace Outback.Core {
    public static class CharactersInfo
    {
        public static PlayerCharacterBase CurrentPlayer;
        public static List<PlayerCharacterBase> Players=new List<PlayerCharacterBase>();

        //Get Count of alive players
        public static int GetLeavePlayers()
        {
            int count = 0;
            foreach(PlayerCharacterBase player in Players)
            {
                // Unity's bool conversion is false for destroyed objects, so destroyed players
                // left in the list are not counted.
                if(player)
                {
                    count++;
                }
            }
            return count;
        }
    }
}
