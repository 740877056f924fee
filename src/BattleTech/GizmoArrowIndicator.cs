/*
 * Draws an editor gizmo for its GameObject: a solid sphere at its position and a wire triangle
 * pointing along the transform's forward direction, both in the chosen color. OnDrawGizmos gates
 * drawing on drawGizmo. DrawArrowGizmo creates the triangle mesh on first use and recomputes its
 * three world-space vertices from the current transform and rotation offset on every draw. It then
 * restores the previous gizmo color.
 */
using UnityEngine;
using UnityEngine.Windows;

namespace BattleTech
{
    public class GizmoArrowIndicator : MonoBehaviour
    {
        public Color color = Color.yellow;

        public float sphereSize = 3.0f;

        public bool drawGizmo = true;

        /// <summary>
        /// Applied as a rotation of minus this angle about the world y axis: with 90, a tip at
        /// (0,0,24) becomes (24,0,0), so the arrow points along +x.
        /// </summary>
        [Tooltip("By default, 'forward' is in the positive z axis direction. If you authored your VFX to be moving in the positive x axis, then your offset should be 90 degrees.")]
        public float rotationOffsetDegrees = 0f;

        //gizmos are only drawn in editor so using meshes should be safe :)
        private Mesh forwardArrowGizmoMesh;

        private void OnAwake()
        {
            makeForwardArrowGizmoMesh();
        }

        private void makeForwardArrowGizmoMesh()
        {
            // Vertices are assigned before triangles because Unity rejects triangle indices beyond
            // the current vertex count; the real positions come from updateForwardArrowGizmoMesh.
            forwardArrowGizmoMesh = new Mesh();

            Vector3[] verts = new Vector3[3];
            Vector3[] normals = new Vector3[3];

            int[] triangles = new int[] { 0, 1, 2 };

            forwardArrowGizmoMesh.vertices = verts;
            forwardArrowGizmoMesh.triangles = triangles;
            forwardArrowGizmoMesh.normals = normals;

            updateForwardArrowGizmoMesh();
        }

        private void updateForwardArrowGizmoMesh()
        {
            //shorter getter so it's easy to read verts
            Vector3[] verts = forwardArrowGizmoMesh.vertices;

            float rotInRadians = -Mathf.Deg2Rad * rotationOffsetDegrees;

            float sinY = Mathf.Sin(rotInRadians);
            float cosY = Mathf.Cos(rotInRadians);

            Vector3 anchor = transform.position;
            // Tip 24 units ahead; base 4.8 units ahead spanning 9.6 units to each side, giving a
            // triangle 19.2 wide and 19.2 deep.
            Vector3 tipPoint = 24 * transform.forward;
            Vector3 backLeftPoint = 4.8f * transform.forward + 9.6f * transform.right;
            Vector3 backRightPoint = 4.8f * transform.forward - 9.6f * transform.right;

            tipPoint = RotatePoint(tipPoint, sinY, cosY);
            backLeftPoint = RotatePoint(backLeftPoint, sinY, cosY);
            backRightPoint = RotatePoint(backRightPoint, sinY, cosY);

            verts[0] = anchor + tipPoint;
            verts[1] = anchor + backLeftPoint;
            verts[2] = anchor + backRightPoint;

            // Mesh.vertices returns a copy, so the edited array must be assigned back for the
            // change to take effect.
            forwardArrowGizmoMesh.vertices = verts;
        }

        //only works for rotations about the y axis
        private Vector3 RotatePoint(Vector3 point, float sinValue, float cosValue)
        {
            float pointXClone = point.x;
            float pointZClone = point.z;

            //rotate about the y axis
            point.x = cosValue * (pointXClone) - sinValue * (pointZClone);
            point.z = sinValue * (pointXClone) + cosValue * (pointZClone);

            return point;
        }

        public void OnDrawGizmos()
        {
            if (!drawGizmo)
            {
                return;
            }

            DrawArrowGizmo();
        }

        private void DrawArrowGizmo()
        {
            Color prevGizmosColor = Gizmos.color;

            if (forwardArrowGizmoMesh == null) 
            {
                makeForwardArrowGizmoMesh();
            }

            updateForwardArrowGizmoMesh();

            Gizmos.color = color;
            Gizmos.DrawWireMesh(forwardArrowGizmoMesh);

            Gizmos.DrawSphere(transform.position, sphereSize);

            Gizmos.color = prevGizmosColor;
        }
    }
}
