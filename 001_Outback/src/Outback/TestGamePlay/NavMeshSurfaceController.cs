using UnityEngine;
using UnityEngine.AI;

namespace Outback.TestGamePlay
{
    /// <summary>
    /// Rebuilds the level's NavMesh surfaces on demand.
    /// </summary>
    public class NavMeshSurfaceController : MonoBehaviour
    {
        public static NavMeshSurfaceController Instance;

        [SerializeField]
        private NavMeshSurface[] m_Surfaces;

        private void Awake()
        {
            Instance = this;
        }

        public void BuildNavMesh()
        {
            foreach (var surface in m_Surfaces)
            {
                surface.BuildNavMesh();
            }
        }
    }
}
