/*
 * Drives the Kangaroo scene with scripted keys and waits, and checks the animator's boolean
 * parameters after each step against the stated fallback times.
 */
using UnityEngine;
using Xunit;

namespace OutbackTests
{
    public class KangarooTests
    {
        // Keys set the animator's states; a turn falls back to idle 1.8 s later, a hit 1 s after release.
        [Fact]
        public void KeysSetStatesAndTurnsAndHitsFallBack()
        {
            using var scene = new Scene("Kangaroo");
            var animator = Scene.Get<Animator>("Kangaroo");
            scene.Do("key Alpha2\nframes 1");
            Assert.True((bool)animator.Parameters["kick"]);
            Assert.False((bool)animator.Parameters["idle"]);
            // At 1.5 s after the left tap, the 1.8 s fallback has not yet come, so turnleft must
            // still be set; the next 0.5 s passes it.
            scene.Do("release Alpha2\ntap left\nwait 1.5");
            Assert.True((bool)animator.Parameters["turnleft"]);
            scene.Do("wait 0.5");
            Assert.True((bool)animator.Parameters["idle"]);
            Assert.False((bool)animator.Parameters["turnleft"]);
            // With a tap, the release comes almost at once, so the hit should still be set at 0.9
            // s and cleared by 1.1 s.
            scene.Do("tap Alpha4\nwait 0.9");
            Assert.True((bool)animator.Parameters["hit"]);
            scene.Do("wait 0.2");
            Assert.False((bool)animator.Parameters["hit"]);
        }
    }
}
