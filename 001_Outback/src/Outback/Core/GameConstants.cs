using Outback.TestGamePlay;

namespace Outback.Core
{
    public static class GameConstants
    {
        public const float InventoryDelayDragTime = 0.3f;
        // Cells are linked in pairs, so both counts are even.
        public const int InventoryMainCapasity = 20;
        public const int InventoryCharacterCapasity = 4;

        // Slow-motion meter: charge and discharge per second at full speed and in slow motion,
        // and the charge a critical hit adds, as fractions of the full meter.
        public static float ChargeSpeed { get { return TestGameInput.Constants.GetChargeSpeed; } }
        public static float DischargeSpeed { get { return TestGameInput.Constants.GetDischargeSpeed; } }
        public static float BonusCharge { get { return TestGameInput.Constants.GetBonusCharge; } }
    }
}
