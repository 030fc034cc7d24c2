/*
 * Enums for Bezier control-point modes and enemy behaviour states.
 */
namespace Outback
{
    public enum BezierControlPointMode
    {
        Free = 0,
        Aligned = 1,
        Mirrored = 2,
    }

    public enum EnemyStates
    {
        Sleep = 0,
        Stand = 1,
        Run = 2,
        Atack = 3,
    }
}
