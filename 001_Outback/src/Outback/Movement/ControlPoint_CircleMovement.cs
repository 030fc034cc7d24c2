/*
 * Trigger point that puts entering movers onto a circling route and parks them at free attack
 * points. DoMovementPointTrigger switches a mover's spline to the first route, records the mover,
 * and aims an enemy at the guarded health object. Every frame, CheckFreePlace compares each
 * recorded mover's BezieRouter progress with each attack point's curve position. When a mover is
 * just short of a point whose helper has no child, it is parented to that helper, and its
 * BezieRouter waypoints are replaced by a path from its position to the helper.
 */
using UnityEngine;
using System.Collections.Generic;
using Outback.Core;

namespace Outback.Movement
{
    [RequireComponent(typeof(Rigidbody))]
    public class ControlPoint_CircleMovement : ControlPointBase
    {
        public HealthBase CurrentObject
        {
            get { return m_CurrentObject; }
        }

        [SerializeField]
        private HealthBase m_CurrentObject;

        private AtackPoints m_AtackPoints;

        [SerializeField]
        protected List<BezierCurve> m_Routes = new List<BezierCurve>();

        private List<MovementBase> m_CirclingObjs = new List<MovementBase>();

        /// <summary>
        /// Expects a SphereCollider on the object; RequireComponent only guarantees the Rigidbody.
        /// </summary>
        private void Reset()
        {
            gameObject.GetComponent<Rigidbody>().isKinematic = true;
            gameObject.GetComponent<SphereCollider>().isTrigger = true;
        }

        private void Start()
        {
            m_AtackPoints = GetComponentInChildren<AtackPoints>();
        }

        private void Update()
        {
            CheckFreePlace();
        }

        private void CheckFreePlace()
        {
            for (int i = 0; i < m_CirclingObjs.Count; i++)
            {
                // Destroyed movers still sit in the list and are skipped here.
                if (!m_CirclingObjs[i])
                    continue;

                float objProgress = BezieRouter.getObjProgress(m_CirclingObjs[i].gameObject);

                for (int j = 0; j < m_AtackPoints.m_Points.Length; j++)
                {
                    float atackPointProgress = m_AtackPoints.m_Points[j].m_PosOnCurve;

                    // The catch window is 0.15 divided by the route's CurveCount. With 3 curves it
                    // is 0.05, so a point at 0.5 takes a mover whose progress is between 0.45 and
                    // 0.5.
                    if ((objProgress + 0.15f / m_Routes[0].CurveCount) >= atackPointProgress &&
                        objProgress <= atackPointProgress &&
                        m_AtackPoints.m_HelpersObjs[j].transform.childCount < 1)
                    {
                        // Parenting gives the helper a child, so no other mover can claim the same
                        // point.
                        m_CirclingObjs[i].transform.parent = m_AtackPoints.m_HelpersObjs[j].transform;

                        int currentObjectNumber = BezieRouter.getObjNumber(m_CirclingObjs[i].gameObject);

                        BezieRouter.WayPoints[currentObjectNumber] = new Vector3[2]
                        {
                            m_CirclingObjs[i].transform.position,
                            m_AtackPoints.m_HelpersObjs[j].transform.position
                        };
                    }
                }
            }
        }

        public override void DoMovementPointTrigger(MovementBase target)
        {
            MoveBySpline m = target.GetComponent<MoveBySpline>();
            if (m)
                m.CurrentSpline = m_Routes[0];

            m_CirclingObjs.Add(target);

            EnemyBase e = target.GetComponent<EnemyBase>();
            if (e)
                e.Target = CurrentObject;
        }
    }
}
