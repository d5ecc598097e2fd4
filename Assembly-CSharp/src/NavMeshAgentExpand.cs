/*
 * Extension method that plans a NavMesh path to a target and checks that the path reaches the
 * target and is no longer than a limit.
 */
using UnityEngine;
using UnityEngine.AI;

public static class NavMeshAgentExpand
{
    /// <summary>
    /// 检查路径距离是否小于给定值
    /// </summary>
    /// <param name="navAgent"></param>
    /// <param name="target"></param>
    /// <param name="maxDistance"></param>
    /// <param name="direction">当前位置朝向路径倒数第二个点的向量</param>
    /// <param name="ignoreMaxDistance">忽略最大距离检查</param>
    /// <returns></returns>
    public static bool CheckNavPathDistance(this NavMeshAgent navAgent, Vector3 target, float maxDistance, out Vector3 direction, bool ignoreMaxDistance = false)
    {
        direction = Vector3.zero;
        NavMeshPath path = new NavMeshPath();

        if (navAgent.CalculatePath(target, path))
        {
            Vector3 lastPosition = path.corners[path.corners.Length - 1];
            // direction points from the path's last corner back to the corner before it.
            direction = path.corners[path.corners.Length - 2] - lastPosition;

            if (ignoreMaxDistance)
            {
                return true;
            }

            // An end point farther than the agent radius from the target means the path stops
            // short.
            if (Vector3.Distance(lastPosition, target) > navAgent.radius)
            {
                return false;
            }

            float currentNavPathDistance = 0.0f;
            // For corners (0,0,0), (3,0,0) and (3,0,4) the length is 3 + 4 = 7, which passes with
            // maxDistance 7.
            for (int i = 0; i < path.corners.Length - 1; ++i)
                currentNavPathDistance += Vector3.Distance(path.corners[i], path.corners[i + 1]);

            return currentNavPathDistance <= maxDistance;
        }
        return false;
    }
}
