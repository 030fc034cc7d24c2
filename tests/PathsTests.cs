using OutbackHost;
using SWS;
using UnityEngine;
using Xunit;

namespace OutbackTests
{
    public class PathsTests
    {
        static Vector3 at(string name)
        {
            return Host.Find(name).transform.position;
        }

        // The paused walker moves only after Up; the arrows scrub the other with the animator's speed;
        // the door part turns; the nav walker enters the trigger, whose event shows its text and explodes.
        [Fact]
        public void WalkersScrubbingTurningAndTrigger()
        {
            using var scene = new Scene("Paths");
            var handle = at("Handle");
            scene.Do("wait 1");
            Assert.Equal(Vector3.zero, at("CameraWalker"));
            Assert.False(Scene.Get<splineMove>("CameraWalker").tween.IsPlaying());
            Assert.NotEqual(handle, at("Handle"));
            Assert.Equal(1f, Vector3.Distance(at("Handle"), at("DoorPart")), 3);

            scene.Do("tap up\nwait 1");
            Assert.InRange(at("CameraWalker").z, 4f, 6f);

            var animator = Scene.Get<Animator>("InputWalker");
            scene.Do("key right\nwait 1");
            Assert.Equal(2f, at("InputWalker").z, 1);
            Assert.Equal(2f, animator.Parameters["Speed"]);
            scene.Do("release right\nkey left\nwait 0.5\nrelease left\nframes 1");
            Assert.Equal(1f, at("InputWalker").z, 1);
            Assert.Equal(0f, animator.Parameters["Speed"]);

            scene.Do("wait 0.6");
            Assert.Equal("Something entered the trigger", Scene.Get<CameraInputDemo>("CameraWalker").infoText);
            Assert.InRange(at("Agent").x, 8f, 9f);
            Assert.True(at("Agent").y > 1 && at("Crate1").y > 1 && at("Crate2").y > 1);
        }

        // Scrubbing stops at the path's ends with the animator's speed back to 0; Up after the end does nothing.
        [Fact]
        public void ScrubbingAndResumingEndAtThePathEnds()
        {
            using var scene = new Scene("Paths");
            scene.Do("frames 2\nkey left\nwait 0.2\nrelease left\nkey right\nwait 10.5");
            Assert.Equal(new Vector3(30, 0, 10), at("InputWalker"));
            Assert.Equal(10f, Scene.Get<PathInputDemo>("InputWalker").progress, 3);
            Assert.Equal(0f, Scene.Get<Animator>("InputWalker").Parameters["Speed"]);
            scene.Do("release right\ntap up\nwait 5\ntap up\nframes 2");
            Assert.Equal(new Vector3(10, 0, 10), at("CameraWalker"));
            Assert.False(Scene.Get<splineMove>("CameraWalker").tween.IsPlaying());
        }

        // With onTrigger off the walker crosses quietly; the explosion stops and pushes only what lies within 5 units.
        [Fact]
        public void QuietTriggerAndExplosionRadius()
        {
            using var scene = new Scene("Paths");
            Scene.Get<EventCollisionTrigger>("Trigger").onTrigger = false;
            scene.Do("wait 1\nsend Trigger ApplyForce 500\nwait 0.5");
            Assert.True(at("Crate1").y > 0);
            Assert.Equal(0f, at("Agent").y);
            scene.Do("wait 5");
            Assert.Equal(new Vector3(10, 0, -40), at("Agent"));
            Assert.Equal("Welcome to this customized input example", Scene.Get<CameraInputDemo>("CameraWalker").infoText);
        }
    }
}
