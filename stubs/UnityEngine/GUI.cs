// Stand-in for the Unity engine (UnityEngine): immediate-mode GUI calls printed as text.
using System;

namespace UnityEngine
{
    public static class GUI
    {
        public static void Box(Rect position, string text) => Console.Out.WriteLine("GUI.Box " + position + ": " + text);

        public static void Label(Rect position, string text) => Console.Out.WriteLine("GUI.Label " + position + ": " + text);
    }
}
