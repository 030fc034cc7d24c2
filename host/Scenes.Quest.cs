/*
 * Builds the quest test scene: three dropdowns and a start button feed TestQuest, and three actors
 * are shared between TestQuest and the QuestCanvas. A speech bubble prefab and an inactive quest
 * canvas template are handed on for copying. The actors list is built before the canvas because
 * the same list becomes QuestCanvas.SceneActors.
 */
using System.Collections.Generic;
using Outback.GameEvents;
using UnityEngine;
using UnityEngine.UI;

namespace OutbackHost
{
    public static partial class Scenes
    {
        // The quest test scene: a cast chosen in three dropdowns, three actors, and the quest canvas template
        // that TestQuest copies on Start.
        static void Quest()
        {
            MainCamera(0, 2, -10);
            Events();
            var canvas = Canvas();
            var test = canvas.gameObject.AddComponent<TestQuest>();
            // A dropdown showing its chosen option, as the scene file holds it.
            Dropdown dropdown(string name, float x, int value, params string[] options)
            {
                var d = UI(name, canvas, x, 300, 200, 40).AddComponent<Dropdown>();
                d.captionText = Label("Label", d.transform, "", 0, 0, 200, 40);
                foreach (var o in options)
                    d.options.Add(new Dropdown.OptionData(o));
                // value is set after the options are filled so it indexes a real option. ActorTwo
                // starts on 1 (Actor Emu) while ActorOne starts on 0 (Actor Dingo).
                d.value = value;
                return d;
            }
            Set(test, "m_PlayerDropdown", dropdown("PlayerDropdown", -300, 0, "Player Jack", "Player Kate"));
            Set(test, "m_ActorOneDropdown", dropdown("ActorOneDropdown", 0, 0, "Actor Dingo", "Actor Emu", "Actor Koala"));
            Set(test, "m_ActorTwoDropdown", dropdown("ActorTwoDropdown", 300, 1, "Actor Dingo", "Actor Emu", "Actor Koala"));
            Button("StartButton", canvas, test.StartQuest, 500, 300, 160, 40);

            Actor actor(string name, float x)
            {
                var go = Obj(name, null, x);
                var box = go.AddComponent<BoxCollider>();
                box.center = new Vector3(0, 1, 0);
                box.size = new Vector3(1, 2, 1);
                var a = go.AddComponent<Actor>();
                // Each actor's mark sprite is named after it: Mark_Player, Mark_ActorOne,
                // Mark_ActorTwo.
                Set(a, "m_ActorMark", Sprite("Mark_" + name));
                return a;
            }
            var actors = new List<Actor> { actor("Player", -4), actor("ActorOne", 0), actor("ActorTwo", 4) };
            Set(test, "m_ActorPlayer", actors[0]);
            Set(test, "m_ActorOne", actors[1]);
            Set(test, "m_ActorTwo", actors[2]);

            // The speech bubble prefab: text and the speaker's mark.
            var bubble = Prefab("ActorCanvas").AddComponent<QuestActorCanvas>();
            var line = Label("Text", bubble.transform, "", 0, 0.5f, 3, 1);
            var mark = UI("Mark", bubble.transform, -2, 0.5f, 1, 1).AddComponent<Image>();
            // Neither graphic is a raycast target, so UI clicks pass through the bubble.
            line.raycastTarget = mark.raycastTarget = false;
            Set(bubble, "m_Text", line);
            Set(bubble, "m_Mark", mark);
            // MarkPrefab takes the bubble and its children out of the engine's live lists, so the
            // bubble itself never gets Awake or Update; only copies made by Instantiate are
            // registered and woken.
            Engine.MarkPrefab(bubble.gameObject);

            // The quest canvas template: the text block with one answer button, cloned per answer.
            var questCanvas = Canvas("QuestCanvas");
            var quest = questCanvas.gameObject.AddComponent<QuestCanvas>();
            var questEvent = questCanvas.gameObject.AddComponent<GameEvent_EnableObject>();
            Set(questEvent, "m_EnableObject", questCanvas.gameObject);
            var block = UI("TextBlock", questCanvas, 0, -200, 600, 240);
            block.AddComponent<Image>();
            var textBlock = block.AddComponent<QuestTextBlock>();
            Set(textBlock, "m_Text", Label("Text", block.transform, "", 0, 80, 560, 40));
            var answer = Button("AnswerButton", block.transform, null, 0, 20, 400, 60);
            answer.gameObject.AddComponent<QuestButton>();
            // The label is not a raycast target, so clicks land on the answer button.
            Label("Text", answer.transform, "", 0, 0, 400, 60).raycastTarget = false;
            Set(textBlock, "m_AnswerButton", answer.gameObject);
            // This listener targets the template's own block. When Instantiate copies the
            // hierarchy, delegates aimed inside it are rebound to the copies, so a copied block's
            // exit button calls that copy.
            Button("ExitButton", block.transform, textBlock.PressExitButton, 250, 100, 80, 30);
            Set(quest, "m_BaseActorCanvas", bubble);
            Set(quest, "m_Event", questEvent);
            Set(quest, "m_BaseTextBlock", textBlock);
            quest.SceneActors = actors;
            // Left inactive, the template's behaviours are not woken until it or a copy becomes
            // active.
            questCanvas.gameObject.SetActive(false);
            Set(test, "m_QuestCanvas", questCanvas.gameObject);
        }
    }
}
