// Stand-in for the Unity engine (UnityEngine): cameras with a plain perspective or orthographic projection, and the screen settings.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        const float nearClipPlane = 0.3f;

        public bool orthographic;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;

        public float aspect => (float)Screen.width / Screen.height;

        // The first active camera tagged MainCamera, else the first active camera of the scene.
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Camera c in SceneWalk.All<Camera>())
                {
                    if (!c.enabled || !c.gameObject.activeInHierarchy)
                        continue;
                    if (c.gameObject.tag == "MainCamera")
                        return c;
                    if (first == null)
                        first = c;
                }
                return first;
            }
        }

        // Half the view's height and width at distance 1 (perspective) or in units (orthographic).
        private Vector2 halfView
        {
            get
            {
                float h = orthographic ? orthographicSize : System.MathF.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
                return new Vector2(h * aspect, h);
            }
        }

        // x, y in 0..1 across the view, z the distance in front of the camera.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            float x = Vector3.Dot(d, transform.right), y = Vector3.Dot(d, transform.up), z = Vector3.Dot(d, transform.forward);
            Vector2 half = halfView;
            float depth = orthographic ? 1f : z;
            return new Vector3(0.5f + x / (depth * half.x) * 0.5f, 0.5f + y / (depth * half.y) * 0.5f, z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        // Starts on the near plane, as Unity's.
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector2 half = halfView;
            float sx = (position.x / Screen.width * 2 - 1) * half.x, sy = (position.y / Screen.height * 2 - 1) * half.y;
            Vector3 side = transform.right * sx + transform.up * sy;
            if (orthographic)
                return new Ray(transform.position + side + transform.forward * nearClipPlane, transform.forward);
            Vector3 dir = transform.forward + side;
            return new Ray(transform.position + dir * nearClipPlane, dir);
        }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static float dpi = 160f;
    }
}
