/*
 * Moves a UI element so it tracks a world object on screen, as a tutorial stage whose StartStage
 * targets the stage object. Start hides all child images and caches the canvas size.
 * StartFollowTransform shows them and launches one coroutine that, each frame while the following
 * flag holds, maps the target's viewport position to canvas-centred coordinates and eases toward
 * it. StopFollowing clears the flag, stops that coroutine and hides the images again.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

// This class contain example logic for tutorial system

namespace TorsaTra
{
    public class LT_ObjectFollower_Lighting : LT_TutorialStage
    {
        [SerializeField] private RectTransform canvasTransform;

        private RectTransform rTransform;
        private float w, h, xMin, yMin;
        private bool folowing = false;
        private Coroutine followRoutine;

        void Start()
        {
            StopFollowing();

            rTransform = gameObject.GetComponent<RectTransform>();

            w = canvasTransform.rect.width;
            h = canvasTransform.rect.height;

            // Offsets of minus half the size make the mapping canvas-centred: on a 1920x1080
            // canvas, viewport (0.5, 0.5) maps to (0, 0) and viewport (0, 0) to (-960, -540).
            xMin = -w * 0.5f;
            yMin = -h * 0.5f;
        }

        public override void StartStage()
        {
            StartFollowTransform(m_stageObject.transform);
        }

        public void StartFollowTransform(Transform tr)
        {
            Image[] img = GetComponentsInChildren<Image>();

            foreach (Image i in img)
            {
                i.enabled = true;
            }
            
            // A second call while already following only re-enables the images; the earlier target
            // keeps being followed.
            if (!folowing)
            {
                folowing = true;
                followRoutine = StartCoroutine(UpdatePosition(tr));
            }
        }

        public void StopFollowing()
        {
            // The loop stops now, so a follow started in the same frame runs alone.
            folowing = false;
            if (followRoutine != null) this.StopCoroutine(followRoutine);

            Image[] img = GetComponentsInChildren<Image>();

            foreach (Image i in img)
            {
                i.enabled = false;
            }
        }

        public void ShadowsOff()
        {
            gameObject.GetComponent<Image>();
        }

        IEnumerator UpdatePosition(Transform tr)
        {

            while (folowing)
            {
                yield return null;
                Vector3 viewportPosition = Camera.main.WorldToViewportPoint(tr.position);
                Vector3 worldObjectScreenPosition = new Vector3(xMin + w * viewportPosition.x,
                                                                yMin + h * viewportPosition.y,
                                                                0.0f);

                // Each frame covers a quarter of the remaining gap, so the element slows as it
                // nears the target.
                rTransform.anchoredPosition = Vector3.Lerp(rTransform.anchoredPosition, worldObjectScreenPosition, 0.25f);
            }
        }
    }
}
