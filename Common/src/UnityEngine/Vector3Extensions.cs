/*
 * Adds two Vector3 helpers: moving a point along a direction, and measuring the distance to
 * another point.
 */
using UnityEngine;

namespace UnityEngine
{
    public static class Vector3Extensions
    {
        public static Vector3 Translate(this Vector3 pos, Vector3 direction, float offset)
        {
            // A translation-only matrix is applied to the point with w = 1, so the result is pos +
            // direction * offset. The direction is not normalized: pos (1,0,0), direction (0,2,0)
            // and offset 3 give (1,6,0).
            Matrix4x4 m = Matrix4x4.identity;
            Vector3 p = direction * offset;
            m.m03 = p.x;
            m.m13 = p.y;
            m.m23 = p.z;

            Vector4 v = m * new Vector4(pos.x, pos.y, pos.z, 1);
            return new Vector3(v.x, v.y, v.z);
        }
        
        public static float Distance(this Vector3 pos, Vector3 other)
        {
            return Vector3.Distance(pos, other);
        }
    }
}
