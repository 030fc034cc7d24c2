/*
 * In Start, moves both children of an object with exactly two children down by up to m_MaxOffset,
 * using CameraOrthographicSize.ScaleFactor: 0 moves them the full 1.7 units and 1 leaves them in
 * place.
 */
using UnityEngine;

namespace Outback.Cutscene
{
    public class SubstrateTextController : MonoBehaviour
    {
        [SerializeField]
        private float m_MaxOffset = 1.7f;

        private void Start()
        {
            // With any other child count the layout stays untouched.
            if (transform.childCount != 2)
                return;
            foreach (Transform child in transform)
            {
                Vector3 newPos = child.transform.position;
                newPos.y = Mathf.Lerp(newPos.y, newPos.y - m_MaxOffset, 1f - CameraOrthographicSize.ScaleFactor);
                child.position = newPos;
            }
        }
    }
}
