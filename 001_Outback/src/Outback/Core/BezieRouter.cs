/*
 * Steers game objects along Bezier curves by returning per-frame speed and steer values that
 * callers apply to their own transform. Objects are registered on first use into three parallel
 * static lists (object, progress along the curve, optional two-point waypoint segment) that share
 * one index. A waypoint segment set for an object takes priority over the curve until the object
 * reaches the segment's end. Progress advances in fixed steps whenever the object comes within one
 * unit of its current target point on the XZ plane.
 */
using UnityEngine;
using System.Collections.Generic;
using Debug = UnityEngine.Debug;
namespace Outback.Core {
    /// <summary>
    /// Usage:
    /// in OnUpdate:
    ///
    /// float speed,steer;
    ///
    /// BezieRouter.EvaluateSpline(gameObject,curve,out speed,out steer,true);
    ///
    /// transform.position += transform.forward * speed * Time.deltaTime * movementSpeed ;
    /// transform.Rotate( transform.up * steer * Time.deltaTime * steerSpeed );
    /// </summary>
    public class BezieRouter : MonoBehaviour {

        /// <summary>
        /// Objects, Progress and WayPoints share indices; entries are added only in getBezieNumber
        /// and never removed.
        /// </summary>
        private static List<GameObject> Objects = new List<GameObject>();
        private static List<float> Progress = new List<float>();
        /// <summary>
        /// Public so callers can put a [start, end] segment at an object's index; EvaluateMovement
        /// sets it back to null when the segment is done.
        /// </summary>
        public static List<Vector3[]> WayPoints = new List<Vector3[]>();

        public static void EvaluateSpline( GameObject obj,BezierCurve curve, out float speed, out float steer,bool dirrectional = true )
        {
            int nm = getBezieNumber(obj,curve);
            // An active waypoint segment replaces curve following for this call.
            if(WayPoints[nm]!=null)
            {
                EvaluateMovement(nm,WayPoints[nm],out speed,out steer);
                return;
            }
            // найти на кривой позицию обьекта
            Vector3 pos = curve.GetPointOnBezier(Progress[nm]);
            Vector3 dir =  curve.GetDirection(Progress[nm]);
            dir =dir.normalized;
            // Heights are dropped, so distance and heading are measured on the ground plane.
            Vector3 currPos = new Vector3(Objects[nm].transform.position.x,0,Objects[nm].transform.position.z);
            Vector3 curvePos = new Vector3(pos.x,0,pos.z);
            Vector3 vectorToPoint =  (curvePos-currPos).normalized;
            if(Vector3.Distance(curvePos,currPos) <1.0f)
            {
                // The step is divided by the curve count so each segment takes about the same
                // number of steps: with CurveCount 3 the step is 0.05 and 20 steps cover the
                // spline.
                Progress[nm] +=0.15f/curve.CurveCount;
                if( Progress[nm] >= 1)
                {
                    // Looping curves reset progress to 0 and keep a small forward speed; open
                    // curves return zero speed and steer.
                    if(curve.isCircle)
                    {
                        ClearSplineData(nm,curve);
                        speed = 0.5f;
                        steer = 0.0f;
                        return;
                    }
                    else
                    {
                        speed = 0.0f;
                        steer = 0.0f;
                        return;
                    }
                }
                pos = curve.GetPointOnBezier(Progress[nm]);
                dir =  curve.GetDirection(Progress[nm]);
                curvePos = new Vector3(pos.x,0,pos.z);
                vectorToPoint =  (curvePos-currPos).normalized;
            }
            // In local space z is the forward part of the direction and x the sideways part.
            Vector3 dirNew = Objects[nm].transform.InverseTransformDirection(vectorToPoint);
            if(dirrectional)
            {
                speed = dirNew.z;
                // Signed angle in radians from forward: a target straight to the right gives (1,
                // 0) and π/2.
                steer = Mathf.Atan2(dirNew.x,dirNew.z);
            }
            else
            {
                speed = dirNew.z;
                steer = dirNew.x;
            }
            // Speed shrinks as steer grows: steer 0.5 halves it, and at |steer| 1 it becomes zero.
            speed = speed * (1-Mathf.Abs(steer));
        }

        public static void EvaluateMovement(int nm,Vector3[] points, out float speed, out float steer)
        {
            // Flattens the stored points in place, so the array kept in WayPoints is changed too.
            points[0] = new Vector3(points[0].x,0,points[0].z);
            points[1] = new Vector3(points[1].x,0,points[1].z);
            Vector3 dirV = (points[1]-points[0]).normalized;
            Vector3 targetV =  (points[1]-Objects[nm].transform.position).normalized;
            Debug.DrawLine(points[1],points[0],Color.cyan);
            Debug.DrawLine(Objects[nm].transform.position,points[1],Color.red);
            // The segment ends within 1 unit of its end point, or once the object has passed it: a
            // dot below -0.3 means the way to the end points back by more than about 107 degrees.
            if(Vector3.Distance(points[1],Objects[nm].transform.position) <1.0f||
            Vector3.Dot(dirV,targetV)<-0.3f)
            {
                speed = 0.0f;
                steer = 0.0f;
                // Clearing the segment returns the object to curve following on the next call.
                WayPoints[nm]=null;
                return;
            }
            targetV = Objects[nm].transform.InverseTransformDirection(targetV);
            speed = targetV.z;
            steer = Mathf.Atan2(targetV.x,targetV.z);
        }

        /// <summary>
        /// Resets the object's progress to the curve start; does nothing for an object that was
        /// never registered.
        /// </summary>
        public static void ClearSplineData( GameObject obj,BezierCurve curve )
        {
            for(int i=0; i <Objects.Count; i++)
            {
                if( obj==Objects[i])
                {
                    Progress[i] = 0;
                    return;
                }
            }
        }
        public static void ClearSplineData( int i,BezierCurve curve )
        {
            Progress[i] = 0;
        }

        /// <summary>
        /// Returns the object's index, registering it with progress 0 and no segment when first
        /// seen; the curve plays no part in the lookup, so each object has a single progress value.
        /// </summary>
        static int getBezieNumber( GameObject obj,BezierCurve curve)
        {
            for(int i=0; i < Objects.Count; i++)
            {
                if(obj==Objects[i])
                {
                    return i;
                }
            }
            Objects.Add(obj);
            Progress.Add(0.0f);
            var nm = Objects.Count-1;
            WayPoints.Add(null);
            return nm;
        }
        /// <summary>
        /// Returns -1 for an unregistered object.
        /// </summary>
        public static int getObjNumber( GameObject obj)
        {
            int nm = -1;
            for(int i=0; i < Objects.Count; i++)
            {
                if( obj==Objects[i])
                {
                    nm = i;
                }
            }
            return nm;
        }
        public static float getObjProgress( GameObject obj)
        {
            int nm = -1;
            for(int i=0; i < Objects.Count; i++)
            {
                if( obj==Objects[i])
                {
                    nm = i;
                }
            }
            return Progress[nm];
        }
    }
}
