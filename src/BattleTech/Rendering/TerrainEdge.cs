using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.Rendering
{
    /// <summary>
    /// A skirt around the terrain: a strip of quads that follows the height along the four borders
    /// and drops skirtDepth below them, so the map has no visible open edge. terrainAlbedo and
    /// terrainNormal are the baked top-down maps of the terrain that the overlays sample.
    /// </summary>
    [RequireComponent(typeof(Terrain))]
    public class TerrainEdge : MonoBehaviour
    {
        public Texture2D terrainAlbedo;
        public Texture2D terrainNormal;
        public Material edgeMaterial;
        public float skirtDepth = 50f;
        public int segmentsPerSide = 64;

        [SerializeField]
        private bool builtInEditor;
        private GameObject edgeObject;

        /// <summary>True when the skirt was built in the editor and saved with the scene.</summary>
        public bool BuiltInEditor
        {
            get { return builtInEditor; }
        }

        private void Awake()
        {
            if (!builtInEditor)
            {
                RebuildEdges();
            }
        }

        public void RebuildEdges()
        {
            Terrain terrain = GetComponent<Terrain>();
            if (terrain == null || terrain.terrainData == null)
            {
                return;
            }
            TerrainData data = terrain.terrainData;
            Vector3 size = data.size;
            int n = Mathf.Max(1, segmentsPerSide);
            List<Vector3> vertices = new List<Vector3>();
            List<int> triangles = new List<int>();
            // Corners in order around the map; each side runs from one corner to the next.
            Vector2[] corners = { new Vector2(0f, 0f), new Vector2(1f, 0f), new Vector2(1f, 1f), new Vector2(0f, 1f) };
            for (int side = 0; side < 4; side++)
            {
                Vector2 from = corners[side];
                Vector2 to = corners[(side + 1) % 4];
                int start = vertices.Count;
                for (int i = 0; i <= n; i++)
                {
                    Vector2 uv = Vector2.Lerp(from, to, (float)i / n);
                    float height = data.GetInterpolatedHeight(uv.x, uv.y);
                    vertices.Add(new Vector3(uv.x * size.x, height, uv.y * size.z));
                    vertices.Add(new Vector3(uv.x * size.x, height - skirtDepth, uv.y * size.z));
                }
                for (int i = 0; i < n; i++)
                {
                    int top0 = start + i * 2, bottom0 = top0 + 1, top1 = top0 + 2, bottom1 = top0 + 3;
                    triangles.AddRange(new[] { top0, bottom0, top1, top1, bottom0, bottom1 });
                }
            }
            if (edgeObject == null)
            {
                edgeObject = new GameObject("TerrainEdge");
                edgeObject.transform.SetParent(transform, false);
                edgeObject.AddComponent<MeshFilter>();
                edgeObject.AddComponent<MeshRenderer>().sharedMaterial = edgeMaterial;
            }
            Mesh mesh = new Mesh();
            mesh.name = "TerrainEdge";
            mesh.SetVertices(vertices);
            mesh.triangles = triangles.ToArray();
            mesh.RecalculateNormals();
            edgeObject.GetComponent<MeshFilter>().sharedMesh = mesh;
            builtInEditor = !Application.isPlaying;
        }
    }
}
