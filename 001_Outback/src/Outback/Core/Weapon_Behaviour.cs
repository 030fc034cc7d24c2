/*
 * Adjusts weapon damage with a hit roll based on accuracy and distance for shotgun and sniper
 * weapons; other weapon types return the damage unchanged.
 */
using Outback.Weapon;
using UnityEngine;
namespace Outback.Core {
    public static class Weapon_Behaviour
    {
        /// <summary>
        /// Return damage based on distance and accuracy using calc
        /// </summary>
        public static float GetDamage(WeaponType wType, float damage, float distance, float accuracy)
        {
            switch(wType)
            {
                case WeaponType.shotgun:
                    damage = calculateShotgunDamage(damage, distance, accuracy);
                    break;
                case WeaponType.sniper:
                    damage = calculateSniperDamage(damage, distance, accuracy);
                    break;
            }
            return damage;
        }
        // Shotgun damage calculation
        private static float calculateShotgunDamage(float damage, float distance, float accuracy)
        {
            // Accuracy moves toward 100 as distance grows, with distance used as a fraction: 60 at
            // 0.5 becomes 80. Random.Range(0, 100) gives 0–99, so at 80 the rolls 81–99 miss.
            accuracy += (100 - accuracy) * distance;
            if(Random.Range(0, 100)>accuracy) return 0;
            // Damage scales by distance + 0.3, capped at 1: distance 0.5 gives 0.8 of the damage,
            // and 0.7 or more gives all of it.
            distance = Mathf.Clamp01(distance+0.3f);
            damage *= distance;
            return damage;
        }

        // Sniper damage Calculation
        private static float calculateSniperDamage(float damage, float distance, float accuracy)
        {
            accuracy += (100 - accuracy) * distance;
            // Same roll as the shotgun, but a hit always deals the full damage.
            if(Random.Range(0, 100)>accuracy) return 0;
            return damage;
        }
    }
}
