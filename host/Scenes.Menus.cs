/*
 * Builds three small scenes in code. Each starts a camera and a canvas, adds one controlling
 * component, and wires labels and buttons to it through Set and button callbacks. The title screen
 * keeps its looping music on the same object as FirstScreen and FirstScreenGER. The main menu has
 * a description panel that starts hidden, and the loading screen shows a fixed label beside
 * LoadingLevelController.
 */
using Outback;
using Outback.GUI;
using UnityEngine;

namespace OutbackHost
{
    // The title screen, the main menu and the loading screen.
    public static partial class Scenes
    {
        static void Title()
        {
            MainCamera();
            var canvas = Canvas();
            var go = Obj("FirstScreen");
            var music = go.AddComponent<AudioSource>();
            music.clip = Clip("TitleMusic");
            music.loop = true;
            var screen = go.AddComponent<FirstScreen>();
            // The title text is a 600 by 300 area above the buttons, empty at start.
            Set(screen, "m_Text", Label("Text", canvas, "", 0, 60, 600, 300));
            Set(screen, "m_Music", music);
            var ger = go.AddComponent<FirstScreenGER>();
            // The six buttons call FirstScreenGER methods directly and form two rows, at y -200
            // and -260.
            Button("Red", canvas, ger.PressRedButton, -240, -200);
            Button("Yellow", canvas, ger.PressYellowButtom, -80, -200);
            Button("Green", canvas, ger.PressGreenButton, 80, -200);
            Button("Settings", canvas, ger.PressSettingsButton, 240, -200);
            Button("About", canvas, ger.PressAboutButton, -80, -260);
            Button("Back", canvas, ger.PressBackButton, 80, -260);
            Events();
        }

        static void MainMenu()
        {
            MainCamera();
            var canvas = Canvas();
            var menu = Obj("MainMenu").AddComponent<MainMenu>();
            // The descriptions and the level buttons are given in the same order, Battle first and
            // then Outback, so their indexes match.
            Set(menu, "m_LevelsDesctiption", new[]
            {
                new LevelDiscription { Title = "Battle", Discription = "Hold the camp with your mates against the enemy waves.", Difficulty = "Medium", Duration = "10 min" },
                new LevelDiscription { Title = "Outback", Discription = "Cross the outback and beat the enemies on the way.", Difficulty = "Easy", Duration = "5 min" },
            });
            Set(menu, "m_LevelsButtons", new[]
            {
                Button("Battle", canvas, () => menu.SetLevel(3), 0, 60).gameObject,
                Button("Outback", canvas, () => menu.SetLevel(4), 0, 0).gameObject,
            });
            Set(menu, "m_ExitButton", Button("Exit", canvas, menu.EscapeGame, 0, -60).gameObject);
            // The description panel is 600 by 400 and holds the title, text, difficulty and
            // duration labels plus the Play and Back buttons.
            var panel = UI("Description", canvas, 0, 0, 600, 400);
            Set(menu, "m_DescriptionPanel", panel);
            Set(menu, "m_TitleText", Label("Title", panel.transform, "", 0, 150));
            Set(menu, "m_DescriptionText", Label("Text", panel.transform, "", 0, 60, 500, 120));
            Set(menu, "m_DifficultyText", Label("Difficulty", panel.transform, "", 0, -30));
            Set(menu, "m_DurationText", Label("Duration", panel.transform, "", 0, -80));
            // Play calls LoadLevel and Back calls Back on the same MainMenu.
            Button("Play", panel.transform, menu.LoadLevel, 90, -160);
            Button("Back", panel.transform, menu.Back, -90, -160);
            // The panel is hidden only after all its children are wired, so MainMenu holds it
            // through m_DescriptionPanel.
            panel.SetActive(false);
            Events();
        }

        static void Loading()
        {
            MainCamera();
            Label("Loading", Canvas(), "Loading...");
            Obj("LoadingLevelController").AddComponent<LoadingLevelController>();
        }
    }
}
