using UnityEngine;

namespace ZENVORIA.Math
{
    /// <summary>
    /// Float comparisons with a small tolerance, and nearest points on segments.
    /// </summary>
    public static class NvMath
    {
        public const float Epsilon = 0.0001f;

        public static bool FloatIsNearZero(float value)
        {
            return value > -Epsilon && value < Epsilon;
        }

        public static bool FloatsAreEqual(float a, float b)
        {
            return FloatIsNearZero(a - b);
        }

        /// <summary>
        /// The point of the segment from start to end that is nearest to point (never beyond the
        /// segment's ends).
        /// </summary>
        public static Vector3 NearestPointStrict(Vector3 start, Vector3 end, Vector3 point)
        {
            Vector3 segment = end - start;
            float lengthSquared = Vector3.Dot(segment, segment);
            if (lengthSquared <= 0f)
            {
                return start;
            }
            float t = Mathf.Clamp01(Vector3.Dot(point - start, segment) / lengthSquared);
            return start + segment * t;
        }
    }
}
