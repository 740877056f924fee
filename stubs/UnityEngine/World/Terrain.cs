// Stand-in for the engine's terrain (Terrain, TerrainData, TerrainCollider, TerrainLayer, trees, WindZone): heights and maps are kept and sampled for real; nothing is drawn.
using System;

namespace UnityEngine
{
    public sealed class TerrainLayer : Object
    {
        public Texture2D diffuseTexture { get; set; }
        public Texture2D normalMapTexture { get; set; }
    }

    public struct TreeInstance
    {
        public Vector3 position;
        public float widthScale;
        public float heightScale;
        public float rotation;
        public Color32 color;
        public Color32 lightmapColor;
        public int prototypeIndex;
    }

    public sealed class TreePrototype
    {
        public GameObject prefab { get; set; }
    }

    public sealed class TerrainData : Object
    {
        int res = 33;
        float[,] heights = new float[33, 33];
        float[,,] alpha;
        Vector3 _size = new Vector3(1000f, 600f, 1000f);
        public TerrainData() { }
        // The terrain's extent in world units; y is the height of a sample of 1.
        public Vector3 size { get => _size; set => _size = value; }
        public int heightmapResolution
        {
            get => res;
            // Only clamps to 33..4097 and keeps the value as given, where the engine rounds it to
            // a power of two plus one; the new array also drops every height already set, so set
            // the resolution before SetHeights.
            set { res = Mathf.Clamp(value, 33, 4097); heights = new float[res, res]; }
        }
        public int alphamapResolution { get; set; } = 512;
        public int alphamapWidth => alphamapResolution;
        public int alphamapHeight => alphamapResolution;
        public int alphamapLayers => Math.Max(1, terrainLayers.Length);
        public TerrainLayer[] terrainLayers { get; set; } = new TerrainLayer[0];
        // One RGBA control texture for each four layers.
        public Texture2D[] alphamapTextures
        {
            get
            {
                // Each read builds new blank textures whose pixels never hold the weights set
                // through SetAlphamaps, unlike the engine, whose control textures carry those
                // weights.
                var r = new Texture2D[(alphamapLayers + 3) / 4];
                for (int i = 0; i < r.Length; i++) r[i] = new Texture2D(alphamapResolution, alphamapResolution, TextureFormat.RGBA32, false) { name = "SplatAlpha " + i };
                return r;
            }
        }
        public TreeInstance[] treeInstances { get; set; } = new TreeInstance[0];
        public TreePrototype[] treePrototypes { get; set; } = new TreePrototype[0];

        // Heights are indexed [y, x] and normalised to 0..1, as the engine keeps them.
        public float[,] GetHeights(int xBase, int yBase, int width, int height)
        {
            var r = new float[height, width];
            for (int y = 0; y < height; y++) for (int x = 0; x < width; x++) r[y, x] = heights[yBase + y, xBase + x];
            return r;
        }
        public void SetHeights(int xBase, int yBase, float[,] h)
        {
            for (int y = 0; y < h.GetLength(0); y++)
                for (int x = 0; x < h.GetLength(1); x++)
                    if (yBase + y < res && xBase + x < res) heights[yBase + y, xBase + x] = Mathf.Clamp01(h[y, x]);
        }
        public float GetHeight(int x, int y) => heights[Mathf.Clamp(y, 0, res - 1), Mathf.Clamp(x, 0, res - 1)] * _size.y;
        // x and y are 0..1 across the terrain.
        public float GetInterpolatedHeight(float x, float y)
        {
            float fx = Mathf.Clamp01(x) * (res - 1), fy = Mathf.Clamp01(y) * (res - 1);
            int x0 = Math.Min((int)fx, res - 2), y0 = Math.Min((int)fy, res - 2);
            float tx = fx - x0, ty = fy - y0;
            float a = Mathf.Lerp(heights[y0, x0], heights[y0, x0 + 1], tx), b = Mathf.Lerp(heights[y0 + 1, x0], heights[y0 + 1, x0 + 1], tx);
            return Mathf.Lerp(a, b, ty) * _size.y;
        }
        public Vector3 GetInterpolatedNormal(float x, float y)
        {
            float dx = 1f / (res - 1), dy = 1f / (res - 1);
            float hl = GetInterpolatedHeight(x - dx, y), hr = GetInterpolatedHeight(x + dx, y);
            float hd = GetInterpolatedHeight(x, y - dy), hu = GetInterpolatedHeight(x, y + dy);
            return new Vector3(-(hr - hl) / (2f * dx * _size.x), 1f, -(hu - hd) / (2f * dy * _size.z)).normalized;
        }
        public float GetSteepness(float x, float y) => Vector3.Angle(GetInterpolatedNormal(x, y), Vector3.up);

        float[,,] Alpha()
        {
            int n = alphamapResolution, l = alphamapLayers;
            if (alpha == null || alpha.GetLength(0) != n || alpha.GetLength(2) != l)
            {
                alpha = new float[n, n, l];
                for (int i = 0; i < n; i++) for (int j = 0; j < n; j++) alpha[i, j, 0] = 1f;
            }
            return alpha;
        }
        public float[,,] GetAlphamaps(int x, int y, int width, int height)
        {
            var a = Alpha(); int l = a.GetLength(2);
            var r = new float[height, width, l];
            for (int j = 0; j < height; j++) for (int i = 0; i < width; i++) for (int k = 0; k < l; k++) r[j, i, k] = a[y + j, x + i, k];
            return r;
        }
        public void SetAlphamaps(int x, int y, float[,,] map)
        {
            // Extra or missing layers in map are ignored without error, where the engine throws
            // when the layer count differs from alphamapLayers.
            var a = Alpha(); int l = Math.Min(a.GetLength(2), map.GetLength(2));
            for (int j = 0; j < map.GetLength(0); j++) for (int i = 0; i < map.GetLength(1); i++) for (int k = 0; k < l; k++) a[y + j, x + i, k] = map[j, i, k];
        }
    }

    public sealed class Terrain : Behaviour
    {
        public enum MaterialType { BuiltInStandard = 0, BuiltInLegacyDiffuse = 1, BuiltInLegacySpecular = 2, Custom = 3 }

        // The first enabled terrain in the loaded scenes.
        public static Terrain activeTerrain { get { foreach (var t in FindObjectsOfType<Terrain>()) if (t.enabled) return t; return null; } }

        public TerrainData terrainData { get; set; }
        public Material materialTemplate { get; set; }
        public MaterialType materialType { get; set; }
        public float treeDistance { get; set; } = 5000f;
        public float detailObjectDistance { get; set; } = 80f;
        public float heightmapPixelError { get; set; } = 5f;
        public float basemapDistance { get; set; } = 1000f;
        public bool drawHeightmap { get; set; } = true;
        public bool castShadows { get; set; } = true;
        // Height of the ground under the point, relative to the terrain's position; 0 with no data.
        public float SampleHeight(Vector3 worldPosition)
        {
            if (terrainData == null) return 0f;
            var p = worldPosition - GetPosition(); var s = terrainData.size;
            return terrainData.GetInterpolatedHeight(s.x != 0f ? p.x / s.x : 0f, s.z != 0f ? p.z / s.z : 0f);
        }
        public Vector3 GetPosition() => transform.position;
        public void Flush() { }
        public void UpdateGIMaterials() { }
        public void UpdateGIMaterials(int x, int y, int width, int height) { }
        public void AddTreeInstance(TreeInstance instance)
        {
            if (terrainData == null) return;
            var a = terrainData.treeInstances; Array.Resize(ref a, a.Length + 1); a[a.Length - 1] = instance; terrainData.treeInstances = a;
        }
    }

    public class TerrainCollider : Collider
    {
        public TerrainData terrainData { get; set; }
    }

    public enum WindZoneMode { Directional = 0, Spherical = 1 }

    public class WindZone : Component
    {
        public WindZoneMode mode { get; set; }
        public float radius { get; set; } = 20f;
        public float windMain { get; set; } = 1f;
        public float windTurbulence { get; set; } = 1f;
        public float windPulseMagnitude { get; set; } = 0.5f;
        public float windPulseFrequency { get; set; } = 0.01f;
    }
}
