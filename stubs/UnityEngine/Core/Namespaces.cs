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
    }
}
