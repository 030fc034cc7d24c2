/*
 * Builds the comics cutscene in code: an orthographic camera, a controller object, looping music
 * whose fade component gets its timings through Set, and then one page object per ID. Each page
 * gets its sprite, a transition, a ComicsPage carrying its ID and timer, and a caption that holds
 * a substrate image and a text.
 */
using Outback.Cutscene;
using UnityEngine;
using UnityEngine.UI;

namespace OutbackHost
{
    public static partial class Scenes
    {
        // The comics cutscene: three pages (held out of ID order) with captions, the music, the orthographic camera.
        static void Comics()
        {
            var cam = MainCamera();
            cam.orthographic = true;
            cam.gameObject.AddComponent<CameraOrthographicSize>();
            Obj("Comics").AddComponent<ComicsController>();

            var music = Obj("Music").AddComponent<AudioSource>();
            music.clip = Clip("ComicsMusic", 0);
            music.loop = true;
            music.playOnAwake = true;
            var fading = music.gameObject.AddComponent<ComicsMusicController>();
            Set(fading, "m_FadingTime", 1f);
            Set(fading, "m_StartFirstFading", 0f);
            Set(fading, "m_StartSecondFading", 8f);

            foreach (int id in new[] { 2, 3, 1 })
            {
                var page = Obj("Page" + id);
                page.AddComponent<Image>().sprite = Sprite("Comics_Page" + id);
                page.AddComponent<PageTransition>();
                var comics = page.AddComponent<ComicsPage>();
                comics.ID = id;
                // The timer is one more than the ID, so page 1 gets 2, page 2 gets 3 and page 3
                // gets 4.
                Set(comics, "m_PageTimer", 1f + id);
                // The caption is a child of its page, placed 3 units below the page's origin, so
                // it moves with the page.
                var caption = Obj("Caption", page.transform, 0, -3);
                caption.AddComponent<SubstrateTextController>();
                Obj("Substrate", caption.transform).AddComponent<Image>().sprite = Sprite("Comics_Substrate");
                // The substrate is created before the text, so it comes first among the caption's
                // children.
                Obj("Text", caption.transform).AddComponent<Text>().text = "Page " + id;
            }
        }
    }
}
