/*
 * Lays out the hacking minigame's components on one canvas: three kinds of symbol, with a field
 * element below each one that refers to it, and a world-space row of five lamps. It also adds
 * swipe detection with a test object, left and right navigation buttons, a full-screen flash image
 * and a terminal that types a fixed text with a sound.
 */
using Outback.Minigames;
using UnityEngine;
using UnityEngine.UI;

namespace OutbackHost
{
    public static partial class Scenes
    {
        // The hacking minigame's parts: symbols on field elements, top lamps, swipe and navigation, a flash, a terminal text.
        static void Minigame()
        {
            MainCamera();
            Events();
            var canvas = Canvas();

            var field = UI("Field", canvas, 0, 200, 600, 120).transform;
            // The three symbols sit at x -200, 0 and 200 on the field.
            SymbolBase[] symbols = {
                UI("ColorSymbol", field, -200).AddComponent<ColorSymbol>(),
                UI("ImageSymbol", field).AddComponent<ImageSymbol>(),
                UI("NumberSymbol", field, 200).AddComponent<NumberSymbol>() };
            // Only the color and image symbols get an Image; the number symbol has none.
            symbols[0].gameObject.AddComponent<Image>();
            symbols[1].gameObject.AddComponent<Image>();
            // The nine sprites run from Hack_Symbol0 to Hack_Symbol8 in index order.
            var sprites = ((ImageSymbol)symbols[1]).sprites = new Sprite[9];
            for (int i = 0; i < sprites.Length; i++)
                sprites[i] = Sprite("Hack_Symbol" + i);
            for (int i = 0; i < symbols.Length; i++)
                Set(UI("Element" + i, field, -200 + 200 * i, -80).AddComponent<FieldElement>(), "m_Symbol", symbols[i]);

            var lamps = Obj("TopLamps", null, 0, 4).AddComponent<TopLampsController>();
            // The five lamps sit at x -2 to 2 (i - 2) under TopLamps and share one material, so a
            // change to that material shows on every lamp.
            lamps.m_lamps = new MeshRenderer[5];
            var material = new Material { name = "Lamp" };
            for (int i = 0; i < lamps.m_lamps.Length; i++)
                (lamps.m_lamps[i] = Obj("Lamp" + i, lamps.transform, i - 2).AddComponent<MeshRenderer>()).sharedMaterial = material;

            Obj("SwipeDetection").AddComponent<GameSwipeDetection>();
            Obj("TestObject").AddComponent<GameSwipeTest>();
            var left = Button("Left", canvas, null, -300, -250);
            var right = Button("Right", canvas, null, 300, -250);
            var back = left.gameObject.AddComponent<NavigationButton>();
            // Left passes -1 and right passes 1, each to its own NavigationButton.
            left.onClick.AddListener(() => back.OnClick(-1));
            var next = right.gameObject.AddComponent<NavigationButton>();
            right.onClick.AddListener(() => next.OnClick(1));

            UI("Flash", canvas, 0, 0, Screen.width, Screen.height).AddComponent<Image>().gameObject.AddComponent<ChangeImageAlfa>();

            var terminal = UI("Terminal", canvas, 0, -100, 600, 100);
            var typing = terminal.AddComponent<LoadText>();
            // The typed text comes from a TextAsset built from a string rather than from a file.
            typing.inputText = new TextAsset("ACCESS GRANTED") { name = "HackText" };
            Set(typing, "m_text", Label("Text", terminal.transform));
            terminal.AddComponent<AudioSource>().clip = Clip("Typing", 1);
        }
    }
}
