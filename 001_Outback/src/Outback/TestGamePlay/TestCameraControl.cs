/*
 * Moves, turns and zooms the camera rig in response to TestGameInput.ScreenMovementAction, keeping
 * its position inside a box around a start point. Start subscribes and records that point, and
 * OnDestroy unsubscribes. Each gesture is scaled by unscaled delta time, so the camera keeps its
 * speed when the game's time scale changes.
 */
using UnityEngine;
using Outback.Core;


namespace Outback.TestGamePlay
{

    public class TestCameraControl : MonoBehaviour
    {
        /// <summary>
        /// When set, the bounds box is centred on the world origin in x and z and keeps the rig's
        /// starting height.
        /// </summary>
        [SerializeField] private bool m_startInZero;
        [SerializeField] private float m_Speed = 5f;
        [SerializeField] private float m_Steer = 20f;
        [SerializeField] private float m_Zoom = 10f;
        /// <summary>
        /// These are the distances allowed from the start point on each side: north and south along
        /// z, west and east along x, up and down along y.
        /// </summary>
        [SerializeField] private float m_NorthBound = 5f;
        [SerializeField] private float m_SouthBound = 5f;
        [SerializeField] private float m_WestBound = 5f;
        [SerializeField] private float m_EastBound = 5f;
        [SerializeField] private float m_UpBound = 3f;
        [SerializeField] private float m_DownBound = 3f;


        private Vector3 startP;


        private void Start()
        {
            TestGameInput.ScreenMovementAction += screenMovement;
            startP = transform.position;
            if(m_startInZero)
            {
                startP = Vector3.zero;
                startP.y = transform.position.y;
            }
        }

        private void OnDestroy()
        {
            TestGameInput.ScreenMovementAction -= screenMovement;
        }
      
        private void screenMovement(ScreenMovementOptions screenMovementOptions, Vector2 vector)
        {
            switch (screenMovementOptions)
            {
                case ScreenMovementOptions.move:
                    {
                        move(vector);
                        break;
                    }
                case ScreenMovementOptions.rotate:
                    {
                        rotate(vector);
                        break;
                    }
                case ScreenMovementOptions.zoom:
                    {
                        zoom(vector);
                        break;
                    }
            }
        }

        /// <summary>
        /// Centres the rig over the character in x and z and keeps the current height. No bounds
        /// clamp is applied here.
        /// </summary>
        public void LookAtCharacter(TestCharacter character)
        {
            transform.position = new Vector3(character.transform.position.x,transform.position.y,
                character.transform.position.z);
        }

        private void move(Vector2 vector)
        {
            // Panning happens in world space on the xz plane, and the result is then clamped to
            // the bounds.
            float newY = transform.position.y;
            transform.Translate(new Vector3(vector.x, 0, vector.y) * Time.unscaledDeltaTime * m_Speed, Space.World);
            positionCorrection(newY);
        }

        private void rotate(Vector2 vector)
        {
            Vector3 v = new Vector3(0, vector.y, 0);
            transform.Rotate(v * Time.unscaledDeltaTime * m_Steer);
        }

        private void zoom(Vector2 zoom)
        {
            // Translate uses the rig's local axes here, so a rotated rig moves along its own up
            // axis. A positive input y lowers the rig.
            transform.Translate(0, -zoom.y * Time.unscaledDeltaTime * m_Zoom, 0);

            positionCorrection(transform.position.y);
        }

        private void positionCorrection(float newY)
        {
            Vector3 pos = transform.position;
            pos.y = newY;
            // Each axis is clamped on its own side of the start point. For example, with start x 0
            // and a west bound of 5, x -7 becomes -5, while x 3 is left unchanged.
            if (Mathf.Abs(pos.x - startP.x) > m_WestBound && pos.x < startP.x)
            {
                pos.x = startP.x - m_WestBound;
            }
            if (Mathf.Abs(pos.x - startP.x) > m_EastBound && pos.x > startP.x)
            {
                pos.x = startP.x + m_EastBound;
            }
            if (Mathf.Abs(pos.y - startP.y) > m_UpBound && pos.y > startP.y)
            {
                pos.y = startP.y + m_UpBound;
            }
            if (Mathf.Abs(pos.y - startP.y) > m_DownBound && pos.y < startP.y)
            {
                pos.y = startP.y - m_DownBound;
            }
            if (Mathf.Abs(pos.z - startP.z) > m_NorthBound && pos.z > startP.z)
            {
                pos.z = startP.z + m_NorthBound;
            }
            if (Mathf.Abs(pos.z - startP.z) > m_SouthBound && pos.z < startP.z)
            {
                pos.z = startP.z - m_SouthBound;
            }
           
            transform.position = pos;
        }
    }
}
