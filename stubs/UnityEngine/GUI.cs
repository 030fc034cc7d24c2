// Stand-in for the Unity engine (UnityEngine): immediate-mode GUI calls printed as text.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        // The frame each call was last drawn: one drawn again frame after frame is printed once.
        static readonly Dictionary<string, int> drawn = new Dictionary<string, int>();

        public static void Box(Rect position, string text) => draw("GUI.Box " + position + ": " + text);

        public static void Label(Rect position, string text) => draw("GUI.Label " + position + ": " + text);

        static void draw(string line)
        {
            if (!drawn.TryGetValue(line, out int f) || f < Engine.frame - 1 || f > Engine.frame)
                Console.Out.WriteLine(line);
            drawn[line] = Engine.frame;
        }
    }
}
