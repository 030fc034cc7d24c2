using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace OutbackTests
{
    public class QuestTests
    {
        // The shown speech bubbles: "x name: text", in cast order.
        static string Bubbles()
        {
            return string.Join(" | ", UnityEngine.Object.FindObjectsOfType<QuestActorCanvas>()
                .Select(b => b.transform.position.x + " " + b.ActorName + ": " + b.GetComponentInChildren<Text>().text));
        }

        // The quest's objects left in the scene, shown or not.
        static string[] Left()
        {
            return SceneManager.GetActiveScene().GetRootGameObjects().Select(g => g.name).Where(n => n.EndsWith("(Clone)")).ToArray();
        }

        static string Block(string child)
        {
            return Scene.Get<Text>("QuestCanvas(Clone)/TextBlock(Clone)/" + child).text;
        }

        // The cast's bubbles over their actors (a click skips), the choice, its branch, the selector's
        // branch for Jack with Dingo, the GoTo into the second conversation, and SuspendQuest removing it all.
        [Fact]
        public void CastQuestRunsItsBranchesAndExits()
        {
            using var scene = new Scene("Quest");
            scene.Do("press StartButton\nframes 1");
            Assert.Equal("0 Actor Dingo: G'day! You made it. | 4 Actor Emu: Took your time, mate.", Bubbles());
            Assert.Equal(3.2f, UnityEngine.Object.FindObjectOfType<QuestActorCanvas>().transform.position.y, 3);
            scene.Do("click\nframes 1");
            Assert.Equal("", Bubbles());
            Assert.Equal("Where to now?", Block("Text"));
            Assert.Equal("To the billabong", Block("AnswerButton/Text"));
            Assert.Equal("Stay here", Block("AnswerButton(Clone)/Text"));
            scene.Do("press AnswerButton\nframes 1");
            Assert.Equal("-4 Player Jack: Let's go to the billabong.", Bubbles());
            scene.Do("wait 1.9");
            Assert.Equal("-4 Player Jack: Let's go to the billabong.", Bubbles());
            scene.Do("wait 0.2");
            Assert.Equal("0 Actor Dingo: Jack! The pack went this way.", Bubbles());
            scene.Do("wait 2");
            Assert.Equal("4 Actor Emu: Off we go then.", Bubbles());
            scene.Do("wait 2");
            Assert.Equal("0 Actor Dingo: Water at last!", Bubbles());
            scene.Do("wait 2");
            Assert.Equal("-4 Player Jack: I'll fetch the swag, mates.", Bubbles());
            scene.Do("wait 2.1");
            Assert.Empty(Left());
        }

        // A selector takes the branch of the player with a conversant in the cast, wherever it stands, else
        // its first link; starting again while a quest runs exits the running one.
        [Fact]
        public void SelectorFollowsTheCast()
        {
            using var scene = new Scene("Quest");
            scene.Do("send PlayerDropdown set_value 1\nsend ActorTwoDropdown set_value 2\npress StartButton\nframes 1\nclick\nframes 1\npress AnswerButton\nwait 2.1");
            Assert.Equal("0 Actor Dingo: Follow the creek, stranger.", Bubbles());
            scene.Do("send ActorOneDropdown set_value 2\nsend ActorTwoDropdown set_value 1\npress StartButton\nframes 1");
            Assert.Equal(new[] { "QuestCanvas(Clone)", "ActorCanvas(Clone)", "ActorCanvas(Clone)", "ActorCanvas(Clone)" }, Left());
            scene.Do("click\nframes 1\npress AnswerButton\nwait 2.1");
            Assert.Equal("4 Actor Emu: Kate, I know a shortcut.", Bubbles());
        }

        // The other answer leads down its own branch to ExitQuest; the exit button at a choice exits too.
        [Fact]
        public void OtherAnswerAndExitButtonEndTheQuest()
        {
            using var scene = new Scene("Quest");
            scene.Do("press StartButton\nframes 1\nclick\nframes 1\npress AnswerButton(Clone)\nframes 1");
            Assert.Equal("-4 Player Jack: I'll stay by the fire.", Bubbles());
            scene.Do("wait 2.1");
            Assert.Equal("4 Actor Emu: Suit yourself.", Bubbles());
            scene.Do("wait 2.1");
            Assert.Empty(Left());
            scene.Do("press StartButton\nframes 1\nclick\nframes 1\npress ExitButton\nframes 1");
            Assert.Empty(Left());
        }

        // Every named quest falls back to Quests/QuestTemplate; a quest with no name loads nothing and starts nothing.
        [Fact]
        public void QuestThatLoadsNothingIsReported()
        {
            using var scene = new Scene("Quest");
            var log = new StringWriter();
            var output = Console.Out;
            Console.SetOut(log);
            try
            {
                scene.Do("send QuestCanvas StartQuest null\nframes 1");
            }
            finally
            {
                Console.SetOut(output);
            }
            Assert.Equal("Quest  not loaded", log.ToString().Trim());
            Assert.Empty(Left());
        }
    }
}
