/*
 * Movement categories: grounded, flying, boss, player and four numbered types.
 */
namespace Outback.Movement
{
    public enum MovementTypes
    {
        Grounded = 0,
        Flying = 1,
        Boss = 2,
        Player = 3,
        Type1 = 4,
        Type2 = 5,
        Type3 = 6,
        Type4 = 7,
    }
}
