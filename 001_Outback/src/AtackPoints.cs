/*
 * Inspector-editable attack points on a curve: each gives a position along the curve and a
 * position toward the center, both limited to 0–0.9999. The circling code reads m_HelpersObjs and
 * m_Points with the same index.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AtackPoints : MonoBehaviour {

    [System.Serializable]
    public struct AtackPoint
    {
        [Range(0f, 0.9999f)]
        public float m_PosOnCurve;

        [Range(0f, 0.9999f)]
        public float m_PosToCenter;
    }

    [SerializeField]
    private GameObject m_HelperPrefab;
    [HideInInspector]
    public GameObject[] m_HelpersObjs;
    [SerializeField]
    private Vector3 m_Center;
    public AtackPoint[] m_Points;

    private Outback.BezierCurve m_Curve;
}
