using System.Collections.Generic;
using UnityEngine;

namespace BattleTech
{
    /// <summary>
    /// Draws the star map in the navigation room: one StarmapSystemRenderer per system, placed by
    /// its normalized map position, plus the planned route.
    /// </summary>
    public class StarmapRenderer : MonoBehaviour
    {
        /// <summary>Width and height of the map plane in world units; normalized (0..1) positions scale to it.</summary>
        public static readonly Vector2 MapPlaneSize = new Vector2(100f, 100f);

        private readonly Dictionary<string, StarmapSystemRenderer> systemRenderers = new Dictionary<string, StarmapSystemRenderer>();
        private readonly List<StarSystemNode> plannedPath = new List<StarSystemNode>();

        public bool StarmapVisible { get; set; }

        public bool InputAllowed { get; private set; }

        public IList<StarSystemNode> PlannedPath { get { return plannedPath; } }

        public Camera MapCamera;

        public static Vector3 NormalizeToMapSpace(Vector2 normalized)
        {
            return new Vector3((normalized.x - 0.5f) * MapPlaneSize.x, (normalized.y - 0.5f) * MapPlaneSize.y, 0f);
        }

        /// <summary>
        /// Screen point of a normalized map position, through the map camera when there is one.
        /// </summary>
        public Vector3 NormalizeToScreenPoint(Vector2 normalized)
        {
            Vector3 world = NormalizeToMapSpace(normalized);
            if (MapCamera != null)
            {
                return MapCamera.WorldToScreenPoint(transform.TransformPoint(world));
            }
            return new Vector3(normalized.x * Screen.width, normalized.y * Screen.height, 0f);
        }

        public void AllowInput(bool allow)
        {
            InputAllowed = allow;
        }

        public void RegisterSystemRenderer(string systemID, StarmapSystemRenderer systemRenderer)
        {
            systemRenderers[systemID] = systemRenderer;
        }

        public StarmapSystemRenderer GetSystemRenderer(string systemID)
        {
            StarmapSystemRenderer result;
            systemRenderers.TryGetValue(systemID, out result);
            return result;
        }

        public void SetPlannedPath(IEnumerable<StarSystemNode> path)
        {
            plannedPath.Clear();
            if (path != null)
            {
                plannedPath.AddRange(path);
            }
        }

        public void ClearPlannedPath()
        {
            plannedPath.Clear();
        }
    }
}
