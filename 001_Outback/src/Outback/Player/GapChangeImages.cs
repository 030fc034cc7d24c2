using UnityEngine;
using UnityEngine.UI;
using Outback.Core;

namespace Outback.Player
{
    /// <summary>
    /// Shows the slow-motion meter's normal or slow-motion images, following the time scale that
    /// Pause announces.
    /// </summary>
    public class GapChangeImages : MonoBehaviour
    {
        [SerializeField]
        private Image[] m_NormalImages;
        [SerializeField]
        private Image[] m_SlowMotionImages;

        private void OnEnable()
        {
            GameInput.Action_TimeScale += showImages;
        }

        private void OnDisable()
        {
            GameInput.Action_TimeScale -= showImages;
        }

        /// <summary>
        /// Called by Pause before it changes the time scale; the images then follow the scale it
        /// announces.
        /// </summary>
        public void ChangeImages()
        {
            showImages(Time.timeScale);
        }

        private void showImages(float timeScale)
        {
            bool isSlowMotion = timeScale < 1;
            foreach (var image in m_NormalImages)
                image.enabled = !isSlowMotion;
            foreach (var image in m_SlowMotionImages)
                image.enabled = isSlowMotion;
        }
    }
}
