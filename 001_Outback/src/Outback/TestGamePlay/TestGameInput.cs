/*
 * Holds the game's static input events as Action fields. Each starts with an empty handler, so it
 * can be invoked before any listener has subscribed, and listeners add and remove themselves with
 * += and -=. Selecting a health object forwards only enemies to sniper-mode selection. Constants
 * are loaded once, on first access, from a JSON resource.
 */
using UnityEngine;
using System;
using Outback.Core;

namespace Outback.TestGamePlay
{
    public static class TestGameInput
    {
        public static Action<PlayerCharacterBase> Action_SetPlayer = new Action<PlayerCharacterBase>((PlayerCharacterBase player) => 
        { CharactersInfo.CurrentPlayer = player; });

        public static Action<TestHealthBase> Action_SelectHealthObject = new Action<TestHealthBase>((TestHealthBase health) =>
        {
            // Only objects carrying a TestEnemy component are passed on to
            // Action_SelectEnemySniperMode; all others are ignored.
            TestEnemy enemy = health.gameObject.GetComponent<TestEnemy>();
           
            if (enemy)
            {
                Action_SelectEnemySniperMode(health,enemy);
            }
        });

        public static Action<TestHealthBase, TestEnemy,SniperTarget> Action_SelectEnemy = 
            new Action<TestHealthBase, TestEnemy, SniperTarget>((TestHealthBase health, TestEnemy enemy, SniperTarget target) =>
            {

            });

        public static Action<TestHealthBase, TestEnemy> Action_SelectEnemySniperMode =
            new Action<TestHealthBase, TestEnemy>((TestHealthBase health, TestEnemy enemy) =>
            {

            });

        public static Action<ScreenMovementOptions,Vector2> ScreenMovementAction = new Action<ScreenMovementOptions, Vector2>((ScreenMovementOptions opt, Vector2 vec) =>
        {
            
        });


        public static Action<float> Action_TimeScale = new Action<float>((float scale) => 
        {

        });


        public static Action Action_EscapeGame = new Action(() => 
        {

        });

        public static Action<float, bool> Action_EnemiesCriticalDamage = new Action<float, bool>((float damage, bool isCritical) =>
        {
           
        });



        private static Constants constants;
        public static Constants Constants
        {
            get
            {
                // Loaded lazily on the first read and cached for every later read.
                if(constants ==null)
                {
                    constants = JsonBuilder.LoadDataFromResources<Constants>(constants, "GameContansData");
                }
                return constants;
            }
        }


    }

    [Serializable]
    public class Constants
    {
        /// <summary>
        /// These values are percentages. The Get properties scale them by 0.01, so a ChargeSpeed of
        /// 10 reads as 0.1.
        /// </summary>
        public float ChargeSpeed = 10;
        public float DischargeSpeed = 40;
        public float BonusCharge = 10;

        public float GetChargeSpeed { get { return ChargeSpeed * 0.01f; } }
        public float GetDischargeSpeed { get { return DischargeSpeed * 0.01f; } }
        public float GetBonusCharge { get { return BonusCharge * 0.01f; } }
    }

  

  


}
