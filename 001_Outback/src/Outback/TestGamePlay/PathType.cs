/*
 * Selects whose paths apply: characters, enemies, or all of them.
 */
namespace Outback.TestGamePlay
{
    public enum PathType
    {
        Character = 0,
        Enemy = 1,
        All = 2,
    }
}
