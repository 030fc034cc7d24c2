using UnityEngine;
using UnityEngine.UI;

namespace Outback.Player
{
    /// <summary>
    /// Shows the slow-motion meter's normal or slow-motion images.
    /// </summary>
    public class GapChangeImages : MonoBehaviour
    {
        [SerializeField]
        private Image[] m_NormalImages;
        [SerializeField]
        private Image[] m_SlowMotionImages;

        /// <summary>
        /// Called just before Pause toggles the time scale: from full speed the game goes into
        /// slow motion, from anything else back to full speed.
        /// </summary>
        public void ChangeImages()
        {
            bool isSlowMotion = Time.timeScale == 1;
            foreach (var image in m_NormalImages)
                image.enabled = !isSlowMotion;
            foreach (var image in m_SlowMotionImages)
                image.enabled = isSlowMotion;
        }
    }
}
