/*
 * Holds one game version number in a mutable static field.
 */
namespace Outback.Core
{
    public static class GameInfo
    {
        public static int GameVersion;
    }
}
