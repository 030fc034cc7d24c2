using Outback.Core;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static OutbackTests.Scene;

namespace OutbackTests
{
    public class MenuTests
    {
        static string Active => SceneManager.GetActiveScene().name;

        // The title text types out, presses wait for it; Settings then Red sets quality 2; Green opens the main menu.
        [Fact]
        public void TitleTypesOutThenSettingsAndGreenWork()
        {
            using var scene = new Scene("Title");
            var text = Get<Text>("Canvas/Text");
            scene.Do("press Green\nwait 1");
            Assert.Equal("Title", Active);
            Assert.StartsWith("OUTBACK", text.text);
            Assert.DoesNotContain("Back: quit", text.text);
            scene.Do("wait 3\npress Settings\nwait 4\npress Red");
            Assert.StartsWith("SETTINGS", text.text);
            Assert.Equal(2, QualitySettings.GetQualityLevel());
            scene.Do("press Back\nwait 4\npress Green\nframes 1");
            Assert.Equal("MainMenu", Active);
        }

        // The title's other branches: Settings' yellow and green (no level), Settings again is ignored, About,
        // music then Green, Back from Main quits.
        [Fact]
        public void TitleStatesPickTheirActions()
        {
            using var scene = new Scene("Title");
            var text = Get<Text>("Canvas/Text");
            scene.Do("wait 4\npress Settings\nwait 4\npress Yellow");
            Assert.Equal(1, QualitySettings.GetQualityLevel());
            scene.Do("press Green\npress Settings\nframes 1");
            Assert.Equal(0, QualitySettings.GetQualityLevel());
            Assert.Equal("Title", Active);
            Assert.EndsWith("main screen", text.text);
            scene.Do("press About\nwait 6");
            Assert.StartsWith("ABOUT", text.text);
            scene.Do("press Back\nwait 4\npress Yellow");
            Assert.True(Get<AudioSource>("FirstScreen").isPlaying);
            scene.Do("press Green\nframes 1");
            Assert.Equal("MainMenu", Active);

            scene.Do("load Title\nwait 4\npress Back");
            Assert.True(Application.QuitRequested);
        }

        // A level button shows its description and hides the buttons; Back restores them; Play opens the
        // level through the loading screen 1 s later; Escape quits.
        [Fact]
        public void MainMenuDescribesAndPlaysALevel()
        {
            using var scene = new Scene("MainMenu");
            Assert.False(On("Exit"));
            scene.Do("press Battle");
            Assert.Equal("Battle", Get<Text>("Canvas/Description/Title").text);
            Assert.Contains("enemy waves", Get<Text>("Canvas/Description/Text").text);
            Assert.False(On("Canvas/Outback"));
            scene.Do("press Back");
            Assert.True(On("Canvas/Outback"));
            Assert.False(On("Description"));
            scene.Do("press Battle\npress Play\nwait 0.9");
            Assert.Equal("MainMenu", Active);
            scene.Do("wait 0.1\nframes 1");
            Assert.Equal("Loading", Active);
            scene.Do("wait 0.3");
            Assert.Equal("Battle", Active);

            scene.Do("load MainMenu\nkey escape\nframes 1");
            Assert.True(Application.QuitRequested);
        }

        // On Android the exit button stays, and hides with the level buttons.
        [Fact]
        public void ExitButtonStaysOnAndroidOnly()
        {
            using var scene = new Scene("Title");
            Application.platform = RuntimePlatform.Android;
            try
            {
                scene.Do("load MainMenu");
                Assert.True(On("Exit"));
                scene.Do("press Outback");
                Assert.False(On("Exit"));
                scene.Do("press Back");
                Assert.True(On("Exit"));
            }
            finally
            {
                Application.platform = RuntimePlatform.LinuxPlayer;
            }
        }

        // Setting CurrentLevel opens Loading, which opens the level 0.25 s later; -1 is the main menu.
        [Fact]
        public void CurrentLevelOpensThroughLoading()
        {
            using var scene = new Scene("Title");
            OutbackLevelsManager.CurrentLevel = -1;
            scene.Do("frames 1");
            Assert.Equal("Loading", Active);
            scene.Do("wait 0.2");
            Assert.Equal("Loading", Active);
            scene.Do("wait 0.1");
            Assert.Equal("MainMenu", Active);
        }
    }
}
