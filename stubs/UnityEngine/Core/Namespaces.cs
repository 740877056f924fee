// Stand-in for engine namespaces that src only names in `using` lines (UnityEngine.Assertions, .AI, .Playables, .Windows, .WSA),
// and for UnityEngine.GeometryUtility.
namespace UnityEngine.Assertions
{
    public static class Assert
    {
        public static void IsTrue(bool condition, string message = null) { if (!condition) Debug.LogAssertion(message ?? "Assertion failed"); }
    }
}
namespace UnityEngine.AI { public enum NavMeshPathStatus { PathComplete = 0, PathPartial = 1, PathInvalid = 2 } }
namespace UnityEngine.Playables { public enum PlayState { Paused = 0, Playing = 1 } }
namespace UnityEngine.Windows { public static class CrashReporting { public static string crashReportData => ""; } }
namespace UnityEngine.WSA { public enum AppViewId { } }

namespace UnityEngine
{
    public static class GeometryUtility
    {
        /// <summary>True when the box is not fully behind any plane (planes face inward).</summary>
        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            foreach (var p in planes)
            {
                var n = p.normal; var c = bounds.center; var e = bounds.extents;
                float r = e.x * System.Math.Abs(n.x) + e.y * System.Math.Abs(n.y) + e.z * System.Math.Abs(n.z);
                if (p.GetDistanceToPoint(c) + r < 0f) return false;
            }
            return true;
        }

        /// <summary>The six frustum planes (left, right, bottom, top, near, far) of a world-to-clip matrix, into planes.</summary>
        static void Internal_ExtractPlanes(Plane[] planes, Matrix4x4 worldToProjectionMatrix)
        {
            Vector4 r0 = worldToProjectionMatrix.GetRow(0), r1 = worldToProjectionMatrix.GetRow(1), r2 = worldToProjectionMatrix.GetRow(2), r3 = worldToProjectionMatrix.GetRow(3);
            Vector4[] rows = { r3 + r0, r3 - r0, r3 + r1, r3 - r1, r3 + r2, r3 - r2 };
            for (int i = 0; i < 6; i++)
            {
                var n = new Vector3(rows[i].x, rows[i].y, rows[i].z);
                planes[i] = new Plane(n, rows[i].w / n.magnitude);
            }
        }
    }
}
