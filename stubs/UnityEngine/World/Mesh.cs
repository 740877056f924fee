// Stand-in for the engine's Mesh, MeshFilter and Sprite: geometry data is kept and bounds computed for real; nothing is uploaded or drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        Vector3[] _vertices = new Vector3[0];
        Vector3[] _normals = new Vector3[0];
        Vector4[] _tangents = new Vector4[0];
        Vector2[] _uv = new Vector2[0], _uv2 = new Vector2[0];
        Color[] _colors = new Color[0];
        readonly List<int[]> subMeshes = new List<int[]> { new int[0] };
        readonly List<float> blendWeights = new List<float>();
        public Mesh() { }
        public Bounds bounds { get; set; }
        public int vertexCount => _vertices.Length;
        /// <summary>
        /// Always 0, because this stub keeps no blend shapes.
        /// </summary>
        public int blendShapeCount => 0;
        public int subMeshCount
        {
            get => subMeshes.Count;
            set { while (subMeshes.Count < value) subMeshes.Add(new int[0]); if (value >= 1 && subMeshes.Count > value) subMeshes.RemoveRange(value, subMeshes.Count - value); }
        }
        public Vector3[] vertices { get => (Vector3[])_vertices.Clone(); set => _vertices = (Vector3[])(value ?? new Vector3[0]).Clone(); }
        public Vector3[] normals { get => (Vector3[])_normals.Clone(); set => _normals = (Vector3[])(value ?? new Vector3[0]).Clone(); }
        public Vector4[] tangents { get => (Vector4[])_tangents.Clone(); set => _tangents = (Vector4[])(value ?? new Vector4[0]).Clone(); }
        public Vector2[] uv { get => (Vector2[])_uv.Clone(); set => _uv = (Vector2[])(value ?? new Vector2[0]).Clone(); }
        public Vector2[] uv2 { get => (Vector2[])_uv2.Clone(); set => _uv2 = (Vector2[])(value ?? new Vector2[0]).Clone(); }
        public Color[] colors { get => (Color[])_colors.Clone(); set => _colors = (Color[])(value ?? new Color[0]).Clone(); }
        public int[] triangles
        {
            get { var all = new List<int>(); foreach (var s in subMeshes) all.AddRange(s); return all.ToArray(); }
            // Bounds stay as they were, while Unity recalculates them when a triangle array is
            // assigned.
            set { subMeshes.Clear(); subMeshes.Add((int[])(value ?? new int[0]).Clone()); }
        }
        public void Clear() { Clear(true); }
        public void Clear(bool keepVertexLayout)
        {
            _vertices = new Vector3[0]; _normals = new Vector3[0]; _tangents = new Vector4[0]; _uv = new Vector2[0]; _uv2 = new Vector2[0]; _colors = new Color[0];
            subMeshes.Clear(); subMeshes.Add(new int[0]); bounds = new Bounds();
        }
        public void SetVertices(List<Vector3> v) => _vertices = v.ToArray();
        public void GetVertices(List<Vector3> v) { v.Clear(); v.AddRange(_vertices); }
        public void SetNormals(List<Vector3> v) => _normals = v.ToArray();
        public void GetNormals(List<Vector3> v) { v.Clear(); v.AddRange(_normals); }
        public void GetTangents(List<Vector4> v) { v.Clear(); v.AddRange(_tangents); }
        public void GetUVs(int channel, List<Vector2> v) { v.Clear(); v.AddRange(channel == 0 ? _uv : channel == 1 ? _uv2 : new Vector2[0]); }
        public void SetTangents(List<Vector4> v) => _tangents = v.ToArray();
        public void SetColors(List<Color> v) => _colors = v.ToArray();
        public void GetColors(List<Color> v) { v.Clear(); v.AddRange(_colors); }
        /// <summary>
        /// Channels other than 0 and 1 are dropped without any error, while Unity keeps up to eight
        /// UV channels.
        /// </summary>
        public void SetUVs(int channel, List<Vector2> v) { if (channel == 0) _uv = v.ToArray(); else if (channel == 1) _uv2 = v.ToArray(); }
        public void SetUVs(int channel, List<Vector4> v) { var a = new Vector2[v.Count]; for (int i = 0; i < a.Length; i++) a[i] = new Vector2(v[i].x, v[i].y); if (channel == 0) _uv = a; else if (channel == 1) _uv2 = a; }
        /// <summary>
        /// The overloads without calculateBounds leave bounds unchanged, while in Unity they
        /// recalculate bounds by default.
        /// </summary>
        public void SetTriangles(int[] tris, int submesh) { subMeshCount = Math.Max(subMeshCount, submesh + 1); subMeshes[submesh] = (int[])tris.Clone(); }
        public void SetTriangles(List<int> tris, int submesh) => SetTriangles(tris.ToArray(), submesh);
        public void SetTriangles(List<int> tris, int submesh, bool calculateBounds) { SetTriangles(tris.ToArray(), submesh); if (calculateBounds) RecalculateBounds(); }
        public void SetTriangles(int[] tris, int submesh, bool calculateBounds) { SetTriangles(tris, submesh); if (calculateBounds) RecalculateBounds(); }
        public int[] GetTriangles(int submesh) => (int[])subMeshes[submesh].Clone();
        /// <summary>
        /// Topology is ignored and the indices are stored as triangles. Bounds are never
        /// recalculated, even when the next overload passes calculateBounds as true, while Unity
        /// recalculates them by default.
        /// </summary>
        public void SetIndices(int[] indices, MeshTopology topology, int submesh) => SetTriangles(indices, submesh);
        public void SetIndices(int[] indices, MeshTopology topology, int submesh, bool calculateBounds) => SetTriangles(indices, submesh);
        public int[] GetIndices(int submesh) => GetTriangles(submesh);
        public void GetIndices(List<int> indices, int submesh) { indices.Clear(); indices.AddRange(subMeshes[submesh]); }
        public void RecalculateBounds()
        {
            if (_vertices.Length == 0) { bounds = new Bounds(); return; }
            Vector3 min = _vertices[0], max = _vertices[0];
            foreach (var p in _vertices) { min = Vector3.Min(min, p); max = Vector3.Max(max, p); }
            bounds = new Bounds((min + max) * 0.5f, max - min);
        }
        public void RecalculateNormals()
        {
            var n = new Vector3[_vertices.Length];
            foreach (var s in subMeshes)
                for (int i = 0; i + 2 < s.Length; i += 3)
                {
                    var f = Vector3.Cross(_vertices[s[i + 1]] - _vertices[s[i]], _vertices[s[i + 2]] - _vertices[s[i]]);
                    n[s[i]] += f; n[s[i + 1]] += f; n[s[i + 2]] += f;
                }
            for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
            _normals = n;
        }
        internal Mesh Copy()
        {
            var m = new Mesh { name = name + " Instance", _vertices = _vertices, _normals = _normals, _tangents = _tangents, _uv = _uv, _uv2 = _uv2, _colors = _colors, bounds = bounds };
            m.subMeshes.Clear(); m.subMeshes.AddRange(subMeshes);
            return m;
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
        public Mesh mesh
        {
            get { if (sharedMesh == null || !owned) { sharedMesh = sharedMesh != null ? sharedMesh.Copy() : new Mesh(); owned = true; } return sharedMesh; }
            set { sharedMesh = value; owned = true; }
        }
        bool owned;
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        public Vector4 border { get; private set; }
        public Bounds bounds => new Bounds(new Vector3((rect.width * 0.5f - pivot.x) / pixelsPerUnit, (rect.height * 0.5f - pivot.y) / pixelsPerUnit, 0f), new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f));
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f, 0u, SpriteMeshType.Tight, Vector4.zero);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => Create(texture, rect, pivot, pixelsPerUnit, 0u, SpriteMeshType.Tight, Vector4.zero);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType, Vector4 border)
        {
            if (texture == null) return null;
            // pivot is given normalised and kept in pixels
            return new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit, border = border, name = texture.name };
        }
    }
}
