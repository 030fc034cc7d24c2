/*
 * Holds a table of fifteen colors that the tinted symbol view reads by the symbol's integer value,
 * so the enum's order decides which symbol gets which color.
 */
using UnityEngine;

namespace Outback.Minigames
{
    public static class HackSymbol_Color
    {
        /// <summary>
        /// Index is the symbol cast to int, e.g. value 2 gives (0.15, 0.35, 0.45); a value above 14
        /// throws on lookup.
        /// </summary>
        public static Color[] Colors = {
                new Color(0f, 0f, 0f),
                new Color(0.1f, 0.1f, 0.1f),
                new Color(0.15f, 0.35f, 0.45f),
                new Color(0.2f, 0.2f, 0.2f),
                new Color(0.55f, 0.25f, 0.95f),
                new Color(0.3f, 0.3f, 0.3f),
                new Color(0.05f, 0.75f, 0.25f),
                new Color(0.4f, 0.4f, 0.4f),
                new Color(0.15f, 0.05f, 0.95f),
                new Color(0.5f, 0.5f, 0.5f),
                new Color(0.55f, 0.15f, 0.0f),
                new Color(0.6f, 0.6f, 0.6f),
                new Color(1f, 1f, 1f),
                new Color(0.3f, 1f, 1f),
                new Color(1f, 1f, 0.75f),
                };
    }

}
