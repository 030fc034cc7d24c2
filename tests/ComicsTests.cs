using System.Linq;
using OutbackHost;
using UnityEngine;
using Xunit;

namespace OutbackTests
{
    public class ComicsTests
    {
        static string shown()
        {
            return string.Join(" ", new[] { "Page1", "Page2", "Page3" }.Where(p => Host.Find(p).activeSelf));
        }

        // Pages show one after another in ID order on their timers, the last stays; the music fades in, then out.
        [Fact]
        public void PagesFollowTheirTimersAndMusicFades()
        {
            using var scene = new Scene("Comics");
            var music = Scene.Get<AudioSource>("Music");
            scene.Do("frames 2");
            Assert.Equal("Page1", shown());
            scene.Do("wait 0.5");
            Assert.InRange(music.volume, 0.4f, 0.6f);
            scene.Do("wait 1.6");
            Assert.Equal("Page2", shown());
            Assert.InRange(music.volume, 0.95f, 1f);
            scene.Do("wait 3");
            Assert.Equal("Page3", shown());
            scene.Do("wait 4\nsend Page3 StartTransition");
            Assert.Equal("Page3", shown());
            Assert.InRange(music.volume, 0f, 0.05f);
            Assert.True(music.isPlaying);
        }

        // Camera size and the caption's drop follow the screen aspect: 4:3 is the largest size and the full drop.
        [Fact]
        public void CameraSizeAndCaptionFollowAspect()
        {
            using var scene = new Scene("Comics");
            scene.Do("screen 1024 768\nload Comics\nframes 3");
            Assert.Equal(6.83f, Scene.Get<Camera>("Main Camera").orthographicSize, 2);
            Assert.Equal(-4.69f, Host.Find("Page1/Caption/Text").transform.position.y, 2);
            Assert.Equal(-3f, Host.Find("Page1/Caption").transform.position.y, 2);
        }
    }
}
