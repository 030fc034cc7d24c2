/*
 * Lets a UI button raise the swipe event with a given direction.
 */
using UnityEngine;

namespace Outback.Minigames
{
    public class NavigationButton : MonoBehaviour
    {
        public void OnClick(float dir)
        {
            GameSwipeDetection.SwipeAction(dir);
        }
    }
}
