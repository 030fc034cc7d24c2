/*
 * Moves this object along its right axis by each swipe value, subscribing to the static swipe
 * event on Start and unsubscribing on destroy.
 */
using UnityEngine;

namespace Outback.Minigames
{
    public class GameSwipeTest : MonoBehaviour
    {
        private void Start()
        {
            GameSwipeDetection.SwipeAction += move;
        }

        private void OnDestroy()
        {
            GameSwipeDetection.SwipeAction -= move;
        }

        private void move(float dir)
        {
            transform.Translate(transform.right * dir); 
        }
    }
}
