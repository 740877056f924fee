// Stand-in for the engine's lights, probes, LODs and render settings (Light, LightProbes, LightProbeGroup, LightProbeProxyVolume, ReflectionProbe, RenderSettings, LOD, LODGroup, DynamicGI): state is kept, no light is computed.
using UnityEngine.Rendering;

namespace UnityEngine
{
    public class Light : Behaviour
    {
        public LightType type { get; set; } = LightType.Point;
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
        public float bounceIntensity { get; set; } = 1f;
        public float colorTemperature { get; set; } = 6570f;
        public LightShadows shadows { get; set; }
        public float shadowBias { get; set; } = 0.05f;
        public float shadowNearPlane { get; set; } = 0.2f;
        public int cullingMask { get; set; } = -1;
        public Texture cookie { get; set; }
        public float cookieSize { get; set; } = 10f;
        /// <summary>
        /// Command buffers are neither kept nor run in this stub; Unity executes them at the given
        /// light event while it renders the light.
        /// </summary>
        public void AddCommandBuffer(LightEvent evt, CommandBuffer buffer) { }
        public void RemoveCommandBuffer(LightEvent evt, CommandBuffer buffer) { }
        public void RemoveCommandBuffers(LightEvent evt) { }
        public void RemoveAllCommandBuffers() { }
    }

    public sealed class LightProbes : Object
    {
        // No probes are baked: every sample is the black (all-zero) harmonic.
        public static void GetInterpolatedProbe(Vector3 position, Renderer renderer, out SphericalHarmonicsL2 probe) { probe = new SphericalHarmonicsL2(); }
    }

    public class LightProbeGroup : Behaviour
    {
        public Vector3[] probePositions { get; set; } = new Vector3[0];
    }

    public class LightProbeProxyVolume : Behaviour
    {
        public enum ResolutionMode { Automatic = 0, Custom = 1 }
        public enum BoundingBoxMode { AutomaticLocal = 0, AutomaticWorld = 1, Custom = 2 }
        public enum RefreshMode { Automatic = 0, EveryFrame = 1, ViaScripting = 2 }
        public ResolutionMode resolutionMode { get; set; }
        public BoundingBoxMode boundingBoxMode { get; set; }
        public RefreshMode refreshMode { get; set; }
        public float probeDensity { get; set; } = 1f;
        public Vector3 sizeCustom { get; set; } = Vector3.one;
        public Vector3 originCustom { get; set; }
        public void Update() { }
    }

    public class ReflectionProbe : Behaviour
    {
        public ReflectionProbeMode mode { get; set; }
        public ReflectionProbeRefreshMode refreshMode { get; set; }
        public ReflectionProbeTimeSlicingMode timeSlicingMode { get; set; }
        public int resolution { get; set; } = 128;
        public bool hdr { get; set; } = true;
        public float intensity { get; set; } = 1f;
        public float farClipPlane { get; set; } = 1000f;
        public int cullingMask { get; set; } = -1;
        public Vector3 size { get; set; } = new Vector3(10f, 10f, 10f);
        public Texture bakedTexture { get; set; }
        public Texture texture => bakedTexture;
        int renders;
        /// <summary>
        /// Renders nothing and only returns a running count of calls, while Unity starts a render
        /// and returns an id to check with IsFinishedRendering.
        /// </summary>
        public int RenderProbe() => ++renders;
    }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static Material skybox { get; set; }
        public static AmbientMode ambientMode { get; set; }
        public static float ambientIntensity { get; set; } = 1f;
        public static Color ambientLight { get; set; } = Color.black;
        public static float reflectionIntensity { get; set; } = 1f;
        public static DefaultReflectionMode defaultReflectionMode { get; set; }
        public static Cubemap customReflection { get; set; }
    }

    public static class DynamicGI
    {
        public static void UpdateEnvironment() { }
    }

    public struct LOD
    {
        public float screenRelativeTransitionHeight;
        public float fadeTransitionWidth;
        public Renderer[] renderers;
        public LOD(float screenRelativeTransitionHeight, Renderer[] renderers)
        { this.screenRelativeTransitionHeight = screenRelativeTransitionHeight; this.renderers = renderers; fadeTransitionWidth = 0f; }
    }

    public class LODGroup : Component
    {
        LOD[] lods = new LOD[0];
        public bool enabled { get; set; } = true;
        public LODFadeMode fadeMode { get; set; }
        public bool animateCrossFading { get; set; }
        public float size { get; set; } = 1f;
        public int lodCount => lods.Length;
        public LOD[] GetLODs() => (LOD[])lods.Clone();
        public void SetLODs(LOD[] value) { lods = (LOD[])(value ?? new LOD[0]).Clone(); }
        /// <summary>
        /// An empty body in this stub, while Unity recomputes the group's size and local reference
        /// point from its renderers.
        /// </summary>
        public void RecalculateBounds() { }
    }
}
