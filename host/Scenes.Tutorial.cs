/*
 * Builds the tutorial scene: help panels for Tutorial, a disabled camera rig, a crate and a hidden
 * chest, the UI objects the stages act on, and an LT_StagesController whose Stages list sets their
 * order. Several buttons call a component added only after the button exists. A variable is
 * therefore declared null first and assigned afterwards, and the lambda reads it only when
 * clicked, by which time it holds the component.
 */
using System.Collections.Generic;
using Outback.TestGamePlay;
using TorsaTra;
using UnityEngine;
using UnityEngine.UI;

namespace OutbackHost
{
    public static partial class Scenes
    {
        // The tutorial stages (one of each kind, in order, then a last talking head on the same canvas) and the help
        // panels of Tutorial.cs.
        static void Tutorial()
        {
            Events();
            var camera = CameraRig(0, -10, 0);
            // The rig starts disabled and is passed to the first talking-head stage's
            // LT_EnableCameraMovement as m_TargetCameraController.
            camera.enabled = false;
            Obj("Input").AddComponent<TestInputController>();
            var crate = Obj("Crate", null, 3, 1, 10);
            var chest = Obj("Chest", null, -3, 0, 10);
            chest.AddComponent<Animator>();
            // The chest starts hidden; the activate stage gets it as its stage object, with Open
            // as the animator trigger.
            chest.SetActive(false);

            var canvas = Canvas();
            var help = Obj("Tutorial").AddComponent<Tutorial>();
            var panel = Label("Panel", canvas, "Tap for help", 0, -300).gameObject;
            var tablet = Label("Tablet", canvas, "Tablet").gameObject;
            var helpPanel = UI("Help", canvas, 400, 0, 300, 200);
            Button("HelpButton", helpPanel.transform, () => help.HelpButton());
            tablet.SetActive(false);
            helpPanel.SetActive(false);
            Set(help, "m_Ipad", tablet);
            Set(help, "m_Help", helpPanel);
            Set(help, "m_Panel", panel);

            // A tutorial canvas: its raycast image takes the taps (off until a message shows).
            LT_TutorialCanvas tutorialCanvas(string name, float y, float w, float h)
            {
                LT_TutorialCanvas tc = null;
                var button = Button(name, canvas, () => tc.StopStage(), 0, y, w, h);
                button.GetComponent<Image>().raycastTarget = false;
                button.gameObject.AddComponent<Animator>();
                tc = button.gameObject.AddComponent<LT_TutorialCanvas>();
                var text = Label(name + "Text", button.transform);
                // The label is not a raycast target, so only the button's image can take taps.
                text.raycastTarget = false;
                Set(tc, "m_PrintTextComponent", text);
                Set(tc, "m_RaycastImage", button.GetComponent<Image>());
                return tc;
            }
            var congrats = tutorialCanvas("Congrats", 250, 600, 100);

            LT_FingerMover finger = null;
            var target = Button("Target", canvas, () => { finger.Disable(); finger.StopStage(); }, -400, -250, 160, 60);
            var frame = UI("FingerFrame", canvas).AddComponent<Image>();
            // The finger frame neither draws nor takes taps; the Target button is passed as its
            // stage object.
            frame.enabled = frame.raycastTarget = false;
            finger = frame.gameObject.AddComponent<LT_FingerMover>();
            var fingerPrefab = Prefab("Finger");
            fingerPrefab.AddComponent<Image>().raycastTarget = false;
            Set(finger, "fingerBrefab", fingerPrefab);
            Set(finger, "m_stageObject", target.gameObject);

            LT_ObjectFollower_Lighting follower = null;
            follower = Button("Follower", canvas, () => { follower.StopFollowing(); follower.StopStage(); }, 0, 0, 80, 80)
                .gameObject.AddComponent<LT_ObjectFollower_Lighting>();
            // The cast needs Canvas() to return a RectTransform; a plain Transform would throw
            // InvalidCastException.
            Set(follower, "canvasTransform", (RectTransform)canvas);
            Set(follower, "m_stageObject", crate);

            // Screen.width and Screen.height are read once here, so the talking head covers the
            // screen size at build time (1280 × 720 after Engine.Reset).
            var talkingHead = tutorialCanvas("TalkingHead", 0, Screen.width, Screen.height);

            var controller = Obj("Tutorial Controller").AddComponent<LT_StagesController>();
            Button("Skip", canvas, () => controller.SkipTutorial(), 560, 320, 120, 40);
            T stage<T>(string name, GameObject stageObject) where T : LT_TutorialStage
            {
                var s = Obj(name, controller.transform).AddComponent<T>();
                Set(s, "m_stageObject", stageObject);
                return s;
            }
            var head = stage<LT_TalkingHead>("TalkingHeadStage", talkingHead.gameObject);
            Set(head, "m_Message", "Drag with one finger to look around.");
            Set(head, "m_WaitTimer", 1f);
            Set(head.gameObject.AddComponent<LT_EnableCameraMovement>(), "m_TargetCameraController", camera);
            var congratulation = stage<LT_Congratulation>("CongratulationStage", congrats.gameObject);
            // The wait stage is given no stage object.
            var wait = stage<LT_TutorialWait>("WaitStage", null);
            var activate = stage<LT_ActivateObject>("ActivateStage", chest);
            Set(activate, "m_AnimatorTrigger", "Open");
            var lastHead = stage<LT_TalkingHead>("LastTalkingHeadStage", talkingHead.gameObject);
            Set(lastHead, "m_Message", "Well done!");
            // finger and follower were not made by stage, so they are not children of the
            // controller, yet they run fifth and sixth; both talking-head stages share one canvas.
            Set(controller, "Stages", new List<LT_TutorialStage> { head, congratulation, wait, activate, finger, follower, lastHead });
        }
    }
}
