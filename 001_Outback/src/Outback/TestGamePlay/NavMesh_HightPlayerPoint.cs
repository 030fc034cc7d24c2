using UnityEngine;

namespace Outback.TestGamePlay
{
    /// <summary>
    /// A raised player point that enemies cannot reach; they head for its entry instead.
    /// </summary>
    public class NavMesh_HightPlayerPoint : MonoBehaviour
    {
        public Transform EnterPoint;
    }
}
