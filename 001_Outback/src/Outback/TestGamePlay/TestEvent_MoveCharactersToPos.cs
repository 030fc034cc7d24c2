/*
 * Game event that gives characters new movement targets one after another, then ends.
 */
using Outback.GameEvents;
using System.Collections;
using UnityEngine;

namespace Outback.TestGamePlay
{
    [System.Serializable]
    public class MovingObject
    {
        public TestMoveNavMesh MovingObj;
        public Transform Target;
        public float Delay;
    }

    public class TestEvent_MoveCharactersToPos : GameEvent_Base
    {
        public MovingObject[] MovingObjects;
        [SerializeField]
        private float m_DelayNextEvent = 1;

        public override void StartEvent()
        {
            if(MovingObjects.Length == 0)
            {
                StopEvent();
                return;
            }

            StartCoroutine(startMoveRoutine());
        }

        private IEnumerator startMoveRoutine()
        {
            foreach (var movingObj in MovingObjects)
            {
                // The delays run back to back, so entries with delays 0 and 2 move at 0 s and 2 s.
                // The last move is followed by m_DelayNextEvent (1 s by default) before StopEvent.
                yield return new WaitForSeconds(movingObj.Delay);

                movingObj.MovingObj.Target = movingObj.Target;
            }

            yield return new WaitForSeconds(m_DelayNextEvent);
            StopEvent();
        }
    }

}
