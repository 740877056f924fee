// Stand-in for the engine's Renderer family (Renderer, MeshRenderer, SkinnedMeshRenderer, LineRenderer, SpriteRenderer): state is kept, drawing is a no-op.
using System;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] shared = new Material[0];
        bool instanced;
        MaterialPropertyBlock block;
        Bounds? explicitBounds;
        public bool enabled { get; set; } = true;
        public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;
        public bool receiveShadows { get; set; } = true;
        public LightProbeUsage lightProbeUsage { get; set; } = LightProbeUsage.BlendProbes;
        public ReflectionProbeUsage reflectionProbeUsage { get; set; } = ReflectionProbeUsage.BlendProbes;
        public MotionVectorGenerationMode motionVectorGenerationMode { get; set; }
        public Transform probeAnchor { get; set; }
        public GameObject lightProbeProxyVolumeOverride { get; set; }
        /// <summary>
        /// Always false, unlike Unity, where it becomes true while any camera renders this
        /// renderer.
        /// </summary>
        public bool isVisible => false;
        public bool isPartOfStaticBatch { get; internal set; }
        public Matrix4x4 localToWorldMatrix => transform.localToWorldMatrix;
        public Matrix4x4 worldToLocalMatrix => transform.worldToLocalMatrix;

        public Material sharedMaterial
        {
            get => shared.Length > 0 ? shared[0] : null;
            set { if (shared.Length == 0) shared = new Material[1]; shared[0] = value; instanced = false; }
        }
        public Material[] sharedMaterials { get => (Material[])shared.Clone(); set { shared = (Material[])(value ?? new Material[0]).Clone(); instanced = false; } }
        // Reading material(s) gives this renderer its own copies, as the engine does.
        public Material material { get { MakeInstances(); return sharedMaterial; } set => sharedMaterial = value; }
        public Material[] materials { get { MakeInstances(); return sharedMaterials; } set => sharedMaterials = value; }
        void MakeInstances()
        {
            if (instanced) return;
            for (int i = 0; i < shared.Length; i++) if (shared[i] != null) shared[i] = new Material(shared[i]) { name = shared[i].name + " (Instance)" };
            instanced = true;
        }

        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            if (properties == null) { block = null; return; }
            if (block == null) block = new MaterialPropertyBlock();
            block.CopyFrom(properties);
        }
        /// <summary>
        /// The material index is ignored, so this replaces the single block that covers every slot.
        /// Unity keeps a separate block per index, kept apart from the one set without an index.
        /// </summary>
        public void SetPropertyBlock(MaterialPropertyBlock properties, int materialIndex) => SetPropertyBlock(properties);
        public void GetPropertyBlock(MaterialPropertyBlock dest) { dest.CopyFrom(block); }
        public void GetPropertyBlock(MaterialPropertyBlock dest, int materialIndex) => GetPropertyBlock(dest);

        protected virtual Bounds LocalBounds()
        {
            var mf = GetComponent<MeshFilter>();
            return mf != null && mf.sharedMesh != null ? mf.sharedMesh.bounds : new Bounds();
        }
        // World-space box around the local bounds, transformed by this object's transform.
        public Bounds bounds
        {
            get
            {
                if (explicitBounds.HasValue) return explicitBounds.Value;
                var lb = LocalBounds(); var t = transform;
                var b = new Bounds(t.TransformPoint(lb.center), Vector3.zero);
                for (int i = 0; i < 8; i++)
                {
                    var e = lb.extents;
                    var c = lb.center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z);
                    b.Encapsulate(t.TransformPoint(c));
                }
                return b;
            }
            set => explicitBounds = value;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        float[] weights = new float[0];
        public Mesh sharedMesh { get; set; }
        public bool updateWhenOffscreen { get; set; }
        public Bounds localBounds { get; set; }
        protected override Bounds LocalBounds() => sharedMesh != null ? sharedMesh.bounds : localBounds;
        public void SetBlendShapeWeight(int index, float value)
        {
            if (index < 0) return;
            if (index >= weights.Length) Array.Resize(ref weights, index + 1);
            weights[index] = value;
        }
    }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[0];
        public int positionCount { get => points.Length; set => Array.Resize(ref points, Math.Max(0, value)); }
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public void SetPosition(int index, Vector3 position) { if (index >= 0 && index < points.Length) points[index] = position; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        protected override Bounds LocalBounds() => sprite != null ? sprite.bounds : new Bounds();
    }
}
