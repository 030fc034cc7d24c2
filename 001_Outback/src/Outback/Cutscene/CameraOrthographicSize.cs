/*
 * Sets the camera's orthographic size once in Awake from the screen aspect, and stores where the
 * aspect lies between the minimum and maximum as the static ScaleFactor, which
 * SubstrateTextController reads.
 */
using UnityEngine;
namespace Outback.Cutscene
{
    public class CameraOrthographicSize : MonoBehaviour
    {
        [SerializeField]
        private float m_MinScreenAspect = 1.33f;

        [SerializeField]
        private float m_MaxScreenAspect = 1.77f;

        [SerializeField]
        private float m_MinCameraSize = 5.12f;

        [SerializeField]
        private float m_MaxCameraSize = 6.84f;

        private Camera cam;
        private float currentScreenAspect;

        public static float ScaleFactor;

        private void Awake()
        {
            cam = this.GetComponent<Camera>();
            currentScreenAspect = cam.aspect;
            // 1.33 maps to 0 and 1.77 to 1; aspect 1.55 gives 0.5 and a size of 5.98. ScaleFactor
            // itself is not clamped, but Lerp clamps the size.
            ScaleFactor = (currentScreenAspect - m_MinScreenAspect) / (m_MaxScreenAspect - m_MinScreenAspect);
            cam.orthographicSize = Mathf.Lerp(m_MaxCameraSize, m_MinCameraSize, ScaleFactor);
        }
    }
}
