/*
 * Nine symbol values, Element0 through Element8, numbered zero to eight.
 */
namespace Outback.Minigames
{
    public enum HackSymbol
    {
        Element0 = 0,
        Element1 = 1,
        Element2 = 2,
        Element3 = 3,
        Element4 = 4,
        Element5 = 5,
        Element6 = 6,
        Element7 = 7,
        Element8 = 8,
    }
}
