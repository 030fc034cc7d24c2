using OutbackHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace OutbackTests
{
    public class MinigameTests
    {
        static Color emission(int lamp)
        {
            return Scene.Get<MeshRenderer>("Lamp" + lamp).sharedMaterial.GetColor("_EmissionColor");
        }

        // Symbols show their colour or sprite and compare; a random array; lamps light in turn and flash;
        // a swipe and the buttons move the object; the flash fades out and in, then goes; the text types, then stops clean.
        [Fact]
        public void PartsDoTheirJobs()
        {
            using var scene = new Scene("Minigame");
            scene.Do("wait 0.5");
            Assert.InRange(Scene.Get<Image>("Flash").color.a, 0.2f, 0.3f);
            scene.Do("wait 0.6");
            Assert.Throws<System.ArgumentException>(() => Host.Find("Flash"));

            var said = scene.Do("send ColorSymbol SetSymbol Element4\nsend ImageSymbol SetSymbol Element2\nsend ColorSymbol IsEquals Element4\nsend ImageSymbol IsEquals Element3\nsend RandomArray.GetRandomArray 6");
            Assert.Equal(new Color(0.55f, 0.25f, 0.95f), Scene.Get<Image>("ColorSymbol").color);
            Assert.Equal("Hack_Symbol2", Scene.Get<Image>("ImageSymbol").sprite.name);
            Assert.Contains("IsEquals -> True", said);
            Assert.Contains("IsEquals -> False", said);
            Assert.Matches(@"GetRandomArray -> ((True|False) ){5}(True|False)\n", said);

            scene.Do("send TopLamps Init\nsend TopLamps EnableNextLamp true\nsend TopLamps EnableNextLamp false");
            Assert.Equal(Color.green, emission(0));
            Assert.Equal(Color.red, emission(1));
            Assert.Equal(Color.black, emission(2));
            scene.Do("send TopLamps SetEndGameLight false\nframes 1");
            Assert.Equal(Color.red, emission(4));

            scene.Do("touch 600 300\ntouch 700 300\nuntouch\npress Right\npress Right");
            Assert.Equal(1f, Host.Find("TestObject").transform.position.x, 3);

            scene.Do("send Terminal PrintText\nwait 0.2");
            Assert.Equal("ACCES", Scene.Get<Text>("Canvas/Terminal/Text").text);
            Assert.True(Scene.Get<AudioSource>("Terminal").isPlaying);
            scene.Do("send Terminal Stop\nwait 0.5");
            Assert.Equal("", Scene.Get<Text>("Canvas/Terminal/Text").text);
        }

        // A swipe counts once a touch, past 5 % of the screen width, against the finger's way.
        [Fact]
        public void SwipeRules()
        {
            using var scene = new Scene("Minigame");
            var moved = Host.Find("TestObject").transform;
            scene.Do("touch 600 300\ntouch 660 300\nuntouch");
            Assert.Equal(0f, moved.position.x);
            scene.Do("touch 600 300\ntouch 500 300\ntouch 300 300\ntouch 100 300\nuntouch");
            Assert.Equal(1f, moved.position.x, 3);
            scene.Do("touch 600 300\ntouch 700 300\nuntouch\ntouch 600 300\ntouch 700 300\nuntouch");
            Assert.Equal(-1f, moved.position.x, 3);
        }

        // Lamps past the last are ignored until Init; Init also ends the end-game flashing.
        [Fact]
        public void LampsStopAtTheLastAndInitResets()
        {
            using var scene = new Scene("Minigame");
            scene.Do("send TopLamps Init" + string.Concat(System.Linq.Enumerable.Repeat("\nsend TopLamps EnableNextLamp true", 6)));
            for (int i = 0; i < 5; i++)
                Assert.Equal(Color.green, emission(i));
            scene.Do("send TopLamps SetEndGameLight true\nwait 0.3\nsend TopLamps Init\nsend TopLamps EnableNextLamp false\nwait 1");
            Assert.Equal(Color.red, emission(0));
            Assert.Equal(Color.black, emission(1));
        }
    }
}
