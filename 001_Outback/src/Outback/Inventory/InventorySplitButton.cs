/*
 * Press-and-hold step button for the split canvas. A press steps the count once, and holding it
 * keeps stepping faster. Releasing restores the starting delay.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Outback.Inventory
{
    public class InventorySplitButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        [SerializeField] private bool m_Increment;
        [SerializeField] private InventorySplitCanvas m_SplitCanvas;

        private bool isPressed;

        private float timeToAccel;
        private float timer;

        private float baseAccelTime = 0.5f;
        private float accelTime = 0.5f;

        private float baseTimeIncrement = 0.2f;
        private float timeIncrement = 0.2f;


        /// <summary>
        /// After each step, one frame sets timer to now plus timeIncrement and a later frame fires
        /// the next step. Every 0.5 s held, timeIncrement shrinks by 0.05 while it is positive:
        /// 0.2, 0.15, 0.1, 0.05, then about 0. From that point a step fires roughly every other
        /// frame.
        /// </summary>
        private void Update()
        {
            if (isPressed)
            {
                if (Time.time > timeToAccel)
                {
                    if (timeIncrement > 0)
                    {
                        timeIncrement -= 0.05f;
                        timeToAccel = Time.time + accelTime;
                    }
                }

                if (timer == 0)
                {
                    timer =  Time.time + timeIncrement;
                    return;
                }

                if (Time.time >= timer)
                {
                    timer = 0;

                    if (m_Increment)
                        m_SplitCanvas.Increment(1);
                    else
                        m_SplitCanvas.Decrement(1);
                }
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (m_Increment)
                m_SplitCanvas.Increment(1);
            else
                m_SplitCanvas.Decrement(1);

            isPressed = true;
            // The first speed-up happens one accelTime after the press.
            timeToAccel = Time.time + accelTime;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            isPressed = false;
            timer = 0;
            timeIncrement = baseTimeIncrement;
            accelTime = baseAccelTime;
        }
    }
}
