// Stands in for part of the Unity engine: UnityEngine.AI (NavMeshAgent, NavMeshPath). There is no navigation mesh: every path is the straight line from the agent to the target.
namespace UnityEngine.AI
{
    public enum NavMeshPathStatus
    {
        PathComplete = 0,
        PathPartial = 1,
        PathInvalid = 2,
    }

    /// <summary>A path's corners, start first.</summary>
    public sealed class NavMeshPath
    {
        private Vector3[] m_Corners = new Vector3[0];

        public NavMeshPath()
        {
        }

        /// <summary>A copy of the corners, as Unity gives.</summary>
        public Vector3[] corners
        {
            get => (Vector3[])m_Corners.Clone();
            internal set => m_Corners = value;
        }

        public NavMeshPathStatus status { get; internal set; } = NavMeshPathStatus.PathInvalid;
    }

    /// <summary>radius holds its value; CalculatePath gives the straight line [agent position, target] as a complete path.</summary>
    public sealed class NavMeshAgent : Behaviour
    {
        [SerializeField]
        private float m_Radius = 0.5f;

        public float radius
        {
            get => m_Radius;
            set => m_Radius = value;
        }

        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
        {
            if (path == null)
            {
                return false;
            }
            path.corners = new[] { transform.position, targetPosition };
            path.status = NavMeshPathStatus.PathComplete;
            return true;
        }
    }
}
