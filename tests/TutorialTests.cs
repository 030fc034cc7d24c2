using Outback.Core;
using Outback.TestGamePlay;
using OutbackHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace OutbackTests
{
    public class TutorialTests
    {
        const string Message = "Drag with one finger to look around.";

        static bool triggered(string name, string trigger)
        {
            return Scene.Get<Animator>(name).Parameters.ContainsKey(trigger);
        }

        // After the start delay the stages run in order; camera control comes back when the talking head's stage ends;
        // the congratulation leaves no tap catcher behind; a second talking head on the same canvas closes too.
        [Fact]
        public void StagesRunInOrderAfterTheStartDelay()
        {
            using var scene = new Scene("Tutorial");
            var text = Scene.Get<Text>("TalkingHeadText");
            var camera = Scene.Get<TestCameraControl>("CameraRig");
            scene.Do("wait 2.9");
            Assert.False(triggered("TalkingHead", "Start"));
            scene.Do("wait 1.6");
            Assert.True(triggered("TalkingHead", "Start"));
            Assert.InRange(text.text.Length, 1, Message.Length - 1);
            Assert.StartsWith(text.text, Message);
            scene.Do("click 640 360");
            Assert.Equal(Message, text.text);
            scene.Do("click 640 360\nwait 0.9");
            Assert.True(triggered("TalkingHead", "Stop"));
            Assert.False(camera.enabled);
            Assert.Equal("", Scene.Get<Text>("CongratsText").text);
            scene.Do("wait 0.2");
            Assert.True(camera.enabled);
            Assert.Equal("Congratulation", Scene.Get<Text>("CongratsText").text);
            scene.Do("wait 3.3");
            Assert.False(Scene.Get<Image>("Congrats").raycastTarget);
            Assert.True(Host.Find("Chest").activeSelf);
            Assert.True(triggered("Chest", "Open"));

            scene.Do("wait 3");
            var target = Host.Find("Target").transform.position;
            Assert.Equal(target, Host.Find("FingerFrame").transform.position);
            Assert.True(Vector3.Distance(target, Host.Find("Finger(Clone)").transform.position) < 1);
            Assert.DoesNotContain("FingerFrame", scene.Do("click 240 110\nshow"));

            scene.Do("wait 1");
            var follower = Host.Find("Follower").transform.position;
            Assert.True(((Vector2)Camera.main.WorldToScreenPoint(Host.Find("Crate").transform.position) - (Vector2)follower).magnitude < 0.5f);
            scene.Do($"click {(int)follower.x} {(int)follower.y}\nwait 1.5");
            Assert.Equal("Well done!", Scene.Get<Text>("TalkingHeadText").text);
            Assert.Contains("Tutorial Controller", scene.Do("click 640 360\nwait 1.9\nshow"));
            Assert.DoesNotContain("Tutorial Controller", scene.Do("wait 0.2\nshow"));
        }

        // A click while the panel shows switches to the tablet and help; the help button reloads the level after 1 s.
        [Fact]
        public void ClickSwitchesHelpPanelsAndHelpButtonReloads()
        {
            using var scene = new Scene("Tutorial");
            GameObject panel = Host.Find("Panel"), tablet = Host.Find("Tablet"), help = Host.Find("Help");
            scene.Do("click 100 100");
            Assert.False(panel.activeSelf);
            Assert.True(tablet.activeSelf && help.activeSelf);
            Assert.DoesNotContain("scene:", scene.Do("press HelpButton\nwait 0.9"));
            Assert.Contains("scene: Loading", scene.Do("wait 0.1"));
            Assert.Equal(7, OutbackLevelsManager.CurrentLevel);
        }

        // A tap before the typing starts shows the whole message at once; a tap closes the congratulation; skip while a
        // stage runs ends the tutorial before its later stages.
        [Fact]
        public void EarlyTapShowsAllAndSkipEndsTheTutorial()
        {
            using var scene = new Scene("Tutorial");
            scene.Do("wait 3.5\nclick 640 360\nwait 0.6");
            Assert.Equal(Message, Scene.Get<Text>("TalkingHeadText").text);
            scene.Do("click 640 360\nwait 1.5\nclick 640 610\nwait 1.1");
            Assert.False(Scene.Get<Image>("Congrats").raycastTarget);
            scene.Do("wait 1.3");
            Assert.Equal("Congratulation", Scene.Get<Text>("CongratsText").text);
            Assert.Contains("Tutorial Controller/WaitStage", scene.Do("press Skip\nshow"));
            Assert.DoesNotContain("Tutorial Controller", scene.Do("wait 2\nshow"));
            Assert.False(Host.Find("Chest").activeSelf);
        }
    }
}
