/*
 * Turns a horizontal drag of the first touch into one swipe event per touch. Began stores the
 * start point, Moved fires SwipeAction once the horizontal travel passes the threshold, and Ended
 * or a new touch arms it again.
 */
using UnityEngine;

namespace Outback.Minigames
{
    public class GameSwipeDetection : MonoBehaviour
    {
        #region callbacks
        public static System.Action<float> SwipeAction;
        #endregion

        void Update()
        {
            int direction = 0;

            if (Input.touchCount > 0)
            {
                Touch touch = Input.touches[0];
                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        startPos = touch.position;
                        isSwiped = false;
                        break;
                    case TouchPhase.Moved:
                        if (!isSwiped)
                        {
                            Vector3 swipe = new Vector3(touch.position.x, 0, 0) - new Vector3(startPos.x, 0, 0);
                            float distance = swipe.magnitude;
                            // minSwipeDistX is a percentage of screen width, so the default 5 on a
                            // 1080-pixel-wide screen needs more than 54 pixels of travel.
                            if (distance > minSwipeDistX / 100 * Screen.width)
                            {
                                // The sign is inverted, so dragging right sends -1 and dragging
                                // left sends 1.
                                direction = (int)Mathf.Sign(touch.position.x - startPos.x) * -1;
                                SwipeAction(direction);
                                isSwiped = true;
                            }
                        }
                        break;
                    case TouchPhase.Ended:
                        isSwiped = false;
                        break;
                }
            }
        }

        private Vector2 startPos;
        private bool isSwiped;
        public float minSwipeDistX = 5;
    }
}
