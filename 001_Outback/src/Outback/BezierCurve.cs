/*
 * Stores a chain of cubic Bezier segments as one point array in which every third point is an
 * anchor and the two points between anchors are its handles, plus one mode per anchor. Each
 * editing call (SetPoint, SetPointMode, AddCurve) ends in EnforceMode, which reshapes the handle
 * opposite the edited one so the anchor keeps its mode. Sampling maps a global t in 0..1 to a
 * segment start index and a local t, then evaluates that segment's four points.
 */
using UnityEngine;

namespace Outback
{
	public class BezierCurve : MonoBehaviour
	{
		public bool isCircle;
		[SerializeField]
		private Vector3[] points;

		[SerializeField]
		private BezierControlPointMode[] modes;

		public int PointsCount {
			get {
				return points.Length;
			}
		}

		public Color SplineColor = Color.white;

		public Vector3 GetPoint (int index)
		{
			return points [index];
		}

		public void SetPoint (int index, Vector3 point)
		{
			// Moving an anchor drags both neighbouring handles by the same delta, so the curve's
			// shape around it is kept.
			if (index % 3 == 0) {
				Vector3 delta = point - points [index];
				if (index > 0) {
					points [index - 1] += delta;
				}
				if (index + 1 < points.Length) {
					points [index + 1] += delta;
				}
			}
			points [index] = point;
			EnforceMode (index);
		}

		public int CurveCount {
			get {
				// Segments share their end anchors: 4 points give 1 curve, and 7 points give 2.
				return (points.Length - 1) / 3;
			}
		}

		public BezierControlPointMode GetPointMode (int index)
		{
			return modes [GetControlPointIndex (index)];
		}

		public void SetPointMode (int index, BezierControlPointMode mode)
		{
			modes [GetControlPointIndex (index)] = mode;
			EnforceMode (index);
		}


		public Vector3 GetPointOnBezier (float t)
		{
			int i = GetFirstPointOnSegment (ref t);

			return transform.TransformPoint (Bezier.GetPoint (points [i], points [i + 1], points [i + 2], points [i + 3], t));
		}

		public Vector3 GetDirection (float t)
		{
			int i = GetFirstPointOnSegment (ref t);

			return Bezier.GetFirstDerivative (points [i], points [i + 1], points [i + 2], points [i + 3], t).normalized;
		}



		public void AddCurve ()
		{
			Vector3 point = points [points.Length - 1];
			System.Array.Resize (ref points, points.Length + 3);

			point.x -= 5f;
			points [points.Length - 3] = point;
			point.z += 10f;
			point.x += 10f;
			points [points.Length - 2] = point;
			point.x -= 5f;
			points [points.Length - 1] = point;

			System.Array.Resize (ref modes, modes.Length + 1);
			modes [modes.Length - 1] = modes [modes.Length - 2];

			// The former end anchor is now interior, so its mode can take effect.
			EnforceMode (points.Length - 4);

		}


		private void EnforceMode (int index)
		{
			int modeIndex = GetControlPointIndex (index);
			BezierControlPointMode mode = modes [modeIndex];
			// Free anchors and the two end anchors have no opposite handle to constrain.
			if (mode == BezierControlPointMode.Free || modeIndex == 0 || modeIndex == modes.Length - 1) {
				return;
			}
			int middleIndex = modeIndex * 3;
			int fixedIndex, enforcedIndex;
			// The handle on the edited side stays put: editing the anchor or its incoming handle
			// fixes the incoming handle and rewrites the outgoing one.
			if (index <= middleIndex) {
				fixedIndex = middleIndex - 1;
				enforcedIndex = middleIndex + 1;
			} else {
				fixedIndex = middleIndex + 1;
				enforcedIndex = middleIndex - 1;
			}

			Vector3 middle = points [middleIndex];
			Vector3 enforcedTangent = middle - points [fixedIndex];
			// Aligned keeps the enforced handle's own length; any other constrained mode mirrors
			// the fixed handle exactly.
			if (mode == BezierControlPointMode.Aligned) {
				enforcedTangent = enforcedTangent.normalized * Vector3.Distance (middle, points [enforcedIndex]);
			}
			points [enforcedIndex] = middle + enforcedTangent;
		}

		void Reset ()
		{
			points = new Vector3[] {
				new Vector3 (0f, 0f, 0f),
				new Vector3 (-5f, 0f, 0f),
				new Vector3 (5f, 0f, 10f),
				new Vector3 (0f, 0f, 10f)
			};

			modes = new BezierControlPointMode[]{
				BezierControlPointMode.Free,
				BezierControlPointMode.Free
			};

		}

		/// <summary>
		/// Maps a point to its anchor slot: indices 2, 3 and 4 all give 1, and index 1 gives 0.
		/// </summary>
		private int GetControlPointIndex (int pointIndex)
		{
			return (pointIndex + 1) / 3;
		}

		private int GetFirstPointOnSegment (ref float t)
		{
			int i;
			if (t >= 1f) {
				t = 1f;
				i = points.Length - 4;
			} else {
				// Example with 2 curves and t 0.6: the scaled t is 1.2, giving segment 1, start
				// index 3 and local t 0.2. A t at or above 1 is pinned to the end of the last
				// segment.
				t = Mathf.Clamp01 (t) * CurveCount;
				i = (int)t;
				t -= i;
				i *= 3;
			}

			return i;
		}



	}
}
