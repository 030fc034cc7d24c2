using UnityEngine;
using Outback.Core;

namespace Outback.Movement
{
    /// <summary>
    /// Follows its current spline through BezieRouter, driving forward and steering toward it.
    /// </summary>
    public class MoveBySpline : MovementBase
    {
        [SerializeField]
        private BezierCurve m_CurrentSpline;
        [SerializeField]
        private float m_MovementSpeed = 2f;
        [SerializeField]
        private float m_SteerSpeed = 90f;

        /// <summary>
        /// A new route is followed from its start.
        /// </summary>
        public BezierCurve CurrentSpline
        {
            set
            {
                m_CurrentSpline = value;
                BezieRouter.ClearSplineData(gameObject, value);
            }
        }

        private void Update()
        {
            if (!m_CurrentSpline)
                return;

            float speed, steer;
            BezieRouter.EvaluateSpline(gameObject, m_CurrentSpline, out speed, out steer, true);

            // A slowing hit takes its share off the speed.
            transform.position += transform.forward * speed * Time.deltaTime * m_MovementSpeed * (1f - speedMultiplayer);
            transform.Rotate(transform.up * steer * Time.deltaTime * m_SteerSpeed);
        }
    }
}
