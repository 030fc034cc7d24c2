/*
 * Reads keyboard, touch and mouse input each frame and turns it into TestGameInput events or into
 * character and enemy selection. Axes and touch gestures raise ScreenMovementAction for move,
 * rotate and zoom. Touch state kept between frames turns drags, twists and pinches into per-frame
 * deltas. Clicks raycast from the main camera to switch character or select an enemy, unless
 * sniper mode is active. Escape is handled even while time is paused; everything else stops when
 * timeScale is 0.
 */
using UnityEngine;
using Outback.Core;


namespace Outback.TestGamePlay
{
    public class TestInputController : MonoBehaviour
    {
        [SerializeField] private TestUISniperMode m_UISniperMode;
       

        private Vector2 oldTouchVector;
        private float oldTouchDistance;
        /// <summary>
        /// Touch positions from the previous frame. Slot 1 is non-null only while a two-finger
        /// gesture is being tracked.
        /// </summary>
        private Vector2?[] oldTouchPositions = {
                null,
                null
            };
       
        private void Update()
        {

            if(Input.GetKey(KeyCode.Escape))
            {
                // Fires on every frame the key is held, not only on the press.
                TestGameInput.Action_EscapeGame.Invoke();
            }
            if(Time.timeScale == 0)
                return;

            

            float mx = Input.GetAxisRaw("Horizontal");
            float my = Input.GetAxisRaw("Vertical");
            // Axis values of 0.01 or less count as no input.
            if(Mathf.Abs(mx) > 0.01f || Mathf.Abs(my) > 0.01f)
                TestGameInput.ScreenMovementAction(ScreenMovementOptions.move,new Vector2(mx,my));
            //Executing movement for camera
            float r = Input.GetAxisRaw("Rotate");
            if (Mathf.Abs(r) > 0.01f)
                TestGameInput.ScreenMovementAction(ScreenMovementOptions.rotate, new Vector2(0,r));

            if (Input.touchCount == 0)
            {
                oldTouchPositions[0] = null;
                oldTouchPositions[1] = null;
            }
            else if (Input.touchCount == 1)
            {
                // A fresh single touch, or the change from two fingers to one, only records the
                // position, so no jump is sent on that frame.
                if (oldTouchPositions[0] == null || oldTouchPositions[1] != null)
                {
                    oldTouchPositions[0] = Input.GetTouch(0).position;
                    oldTouchPositions[1] = null;
                }
                else
                {
                    Vector2 newTouchPosition = Input.GetTouch(0).position;
                    // The delta is old minus new, so the camera moves opposite to the finger. It
                    // is divided by dpi to get inches and then scaled by 25.
                    Vector2 vec = (Vector2)(oldTouchPositions[0] - newTouchPosition);
                    TestGameInput.ScreenMovementAction(ScreenMovementOptions.move, vec * (1f / Screen.dpi) * 25);
                    oldTouchPositions[0] = newTouchPosition;
                }
            }
            else
            {

                // The first frame with two fingers only stores their positions, vector and
                // distance.
                if (oldTouchPositions[1] == null)
                {
                    oldTouchPositions[0] = Input.GetTouch(0).position;
                    oldTouchPositions[1] = Input.GetTouch(1).position;
                    oldTouchVector = (Vector2)(oldTouchPositions[0] - oldTouchPositions[1]);
                    oldTouchDistance = oldTouchVector.magnitude;
                }
                else
                {
                    Vector2[] newTouchPositions = {
                            Input.GetTouch(0).position,
                            Input.GetTouch(1).position
                        };
                    Vector2 newTouchVector = newTouchPositions[0] - newTouchPositions[1];
                    float newTouchDistance = newTouchVector.magnitude;


                    // The cross product divided by both lengths is the sine of the angle between
                    // the old and new finger vectors. It is negated, clamped to [-1, 1] for Asin,
                    // and converted to degrees.
                    TestGameInput.ScreenMovementAction(ScreenMovementOptions.rotate,
                                                      new Vector2(0,
                                                        Mathf.Asin(
                                                            Mathf.Clamp(
                                                                ((oldTouchVector.y * newTouchVector.x - oldTouchVector.x * newTouchVector.y)
                                                                / oldTouchDistance / newTouchDistance) * -1,
                                                            -1f, 1f)) / Mathf.Deg2Rad
                                                    ));

                    // Spreading the fingers gives a positive value. For example, a distance going
                    // from 200 to 300 px at 100 dpi gives -(200-300)/100*10 = 10.
                    TestGameInput.ScreenMovementAction(ScreenMovementOptions.zoom, new Vector2(0,-(oldTouchDistance - newTouchDistance) * (1f / Screen.dpi) * 10));


                    oldTouchPositions[0] = newTouchPositions[0];
                    oldTouchPositions[1] = newTouchPositions[1];
                    oldTouchVector = newTouchVector;
                    oldTouchDistance = newTouchDistance;
                }
            }

            // Clicks are ignored while the sniper mode UI is active.
            if(m_UISniperMode && m_UISniperMode.IsActive)
                return;

            if (Input.GetMouseButtonDown(0))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

                // Layer mask 2049 is bits 0 and 11; hits come in no set order, so they are checked
                // nearest first, and the first match ends the loop.
                RaycastHit[] hits = Physics.RaycastAll(ray, 100.0f, 2049);
                System.Array.Sort(hits, (a, b) => a.distance.CompareTo(b.distance));

                foreach (RaycastHit hit in hits)
                {
                    TestSetPlayerTarget movement = hit.transform.GetComponent<TestSetPlayerTarget>();

                    // A TestSetPlayerTarget hit ends the search without acting on anything behind
                    // it.
                    if (movement)
                        break;

                    TestCharacter character = hit.transform.GetComponent<TestCharacter>();
                    // Clicking the current character does nothing for that hit, and the loop goes
                    // on to farther hits.
                    if (character && character != TestGameController.Instance.CurrentCharacter)
                    {
                        TestGameController.Action_ChangeCharacter(character);
                        break;
                    }

                    TestEnemy enemy = hit.transform.gameObject.GetComponent<TestEnemy>();

                    if (enemy)
                    {
                        TestGameInput.Action_SelectHealthObject(enemy.GetComponent<TestHealthBase>());
                        break;
                    }

                    
                }
                
            }
        }
    }
}
