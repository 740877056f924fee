/*
 * Renders volumetric fog as an opaque image effect on this component's camera, in edit mode as
 * well as play mode. Each OnRenderImage turns fogSettings and SkyScattering coefficients into
 * material and global shader values. It then computes scattering and integration either through 3D
 * volumes (a procedural draw into a random-write volume, then the LightIntegration compute kernel)
 * or through tiled 2D textures blitted with fogMaterial passes 0 and 1, and finally blits the
 * frame through pass 2. Properties build the render textures lazily and rebuild them when size,
 * depth or allocation stops matching; rebuilding a scattering texture raises skipTemporal.
 * Temporal state (skipTemporal, useHistory, a Halton index, the previous view-projection matrix)
 * carries across frames, and OnDisable destroys the textures and the fog and shadow-filter
 * materials and turns off global keywords.
 */
#pragma warning disable 649

using System;
using ZENVORIA;
using UnityEngine;
using UnityEngine.Rendering;
using Screen = UnityEngine.Screen;

namespace BattleTech.Rendering
{
    /// <summary>
    /// Because of ExecuteInEditMode these callbacks also run outside play mode. That is why
    /// RefreshBoundaryTex and the history swap in Integration check Application.isPlaying.
    /// </summary>
    [ExecuteInEditMode]
    public class FogScattering : MonoBehaviour
    {
        /// <summary>
        /// When true, UpdateTemporalOffset keeps _TEMPORAL off. OnEnable, a screen-size change in
        /// OnPreCull and any rebuilt scattering texture set it, because a new texture has no valid
        /// previous contents. OnRenderImage clears it after the scattering step when temporal
        /// filtering is on.
        /// </summary>
        [NonSerialized]
        public bool skipTemporal = true;
        /// <summary>
        /// Backing fields for the lazily fetched sibling components. The getters call GetComponent
        /// again whenever Unity reports the cached reference as null.
        /// </summary>
        BTCustomRenderer _customRenderer;
        Camera _thisCamera;
        /// <summary>
        /// 2D fallback targets. Each is resolutionWidth * resolutionDepthLog / fallbackScale wide
        /// and resolutionHeight * resolutionDepthLog / fallbackScale high.
        /// </summary>
        RenderTexture _scatteringRT;
        RenderTexture _scatteringHistoryRT;
        RenderTexture _integrationRT;
        /// <summary>
        /// 3D volumes, each ScatterWidth by ScatterHeight by GetDepth(). The scattering and history
        /// volumes trade places after each play-mode integration with temporal filtering.
        /// </summary>
        RenderTexture _scattering3DRT;
        RenderTexture _scatteringHistory3DRT;
        RenderTexture _integration3DRT;
        /// <summary>
        /// Screen size seen on the last check. OnEnable fills it from the camera's pixel size,
        /// while OnPreCull compares it with Screen.width/height. A camera covering only part of the
        /// screen therefore raises skipTemporal on its first OnPreCull.
        /// </summary>
        Vector2 screenResolution;
        Material _shadowFilterMaterial;
        /// <summary>
        /// Set true once a frame has produced history (play mode with temporal filtering).
        /// OnPreCull clears it when temporal filtering is off or the camera is not a game camera,
        /// and UpdateTemporalOffset needs it to enable _TEMPORAL.
        /// </summary>
        bool useHistory = false;
        [NonSerialized]
        private Texture2D boundaryTex;
        /// <summary>
        /// Cached once found. boundaryTex is only assigned after this is non-null, so a non-null
        /// boundaryTex implies a non-null data.
        /// </summary>
        private EncounterLayerData data;

        BTCustomRenderer customRenderer {
            get {
                if (_customRenderer == null) {
                    _customRenderer = GetComponent<BTCustomRenderer>();
                }
                return _customRenderer;
            }
        }

        Camera thisCamera {
            get {
                if (_thisCamera == null) {
                    _thisCamera = GetComponent<Camera>();
                }

                return _thisCamera;
            }
        }

        /// <summary>
        /// Half-float ARGB shared by all three volumes, including the final format after the OpenGL
        /// Core re-creation sequence.
        /// </summary>
        static RenderTextureFormat Format3D { 
            get {
                return RenderTextureFormat.ARGBHalf;
            }
        }

        /// <summary>
        /// Rebuilt when missing, lost by the device (IsCreated false) or wrongly sized. On the
        /// fallback path GetDepth() is 32, so resolutionDepthLog is round(sqrt 32) = 6. With 32×32
        /// resolution that gives 32*6/4 = 48 by 48 texels, room for a 6×6 grid of 8×8 cells, enough
        /// for 32 slices.
        /// </summary>
        RenderTexture scatteringRT {
            get {
                if (_scatteringRT == null || !_scatteringRT.IsCreated() || _scatteringRT.width != resolutionWidth * resolutionDepthLog / fallbackScale || _scatteringRT.height != resolutionHeight * resolutionDepthLog / fallbackScale) {
                    DestroyImmediate(_scatteringRT);

                    skipTemporal = true;
                    _scatteringRT = new RenderTexture(resolutionWidth * resolutionDepthLog / fallbackScale, resolutionHeight * resolutionDepthLog / fallbackScale, 0, RenderTextureFormat.ARGBHalf, RenderTextureReadWrite.Linear) {
                        name = "Scattering RT 1",
                        filterMode = FilterMode.Point,
                        wrapMode = TextureWrapMode.Clamp,
                        anisoLevel = 0,
                        useMipMap = false,
                        hideFlags = HideFlags.DontSave
                    };

                    _scatteringRT.Create();
                }
                return _scatteringRT;
            }
        }

        /// <summary>
        /// Keeps the camera's aspect at ScatterHeight rows. A 1920×1080 camera with ScatterHeight
        /// 68 gives round(1.7778*68) = round(120.9) = 121 columns.
        /// </summary>
        int ScatterWidth { get { return Mathf.RoundToInt(thisCamera.pixelWidth / (float)thisCamera.pixelHeight * ScatterHeight); } }
        /// <summary>
        /// Quality level 3 uses the renderer's full TilesHeight. Any other quality caps it at 68
        /// rows.
        /// </summary>
        int ScatterHeight {
            get {
                if (BTLightController.quality == 3)
                    return customRenderer.TilesHeight;
                return Math.Min(customRenderer.TilesHeight, 68);
            }
        }

        /// <summary>
        /// The condition also checks volumeDepth against GetDepth(), so a quality change that
        /// alters the depth rebuilds the volume. The condition also catches a volume without random
        /// write, which the procedural draw needs.
        /// </summary>
        RenderTexture scattering3DRT {
            get {
                if (_scattering3DRT == null || !_scattering3DRT.IsCreated() || _scattering3DRT.width != ScatterWidth || _scattering3DRT.height != ScatterHeight || _scattering3DRT.volumeDepth != GetDepth() || !_scattering3DRT.enableRandomWrite) {
                    DestroyImmediate(_scattering3DRT);

                    skipTemporal = true;
                    _scattering3DRT = new RenderTexture(ScatterWidth, ScatterHeight, 0, Format3D, RenderTextureReadWrite.Linear) {
                        name = "Scattering Volume RT",
                        filterMode = FilterMode.Bilinear,
                        wrapMode = TextureWrapMode.Clamp,
                        anisoLevel = 0,
                        useMipMap = false,
                        hideFlags = HideFlags.DontSave,
                        dimension = TextureDimension.Tex3D,
                        volumeDepth = GetDepth(),
                        enableRandomWrite = true
                    };

                    _scattering3DRT.Create();

                    // On OpenGL Core the volume is released, created once as Depth, then released
                    // and created again. The final Create leaves it in Format3D, the same format
                    // as on other APIs.
                    if (SystemInfo.graphicsDeviceType == GraphicsDeviceType.OpenGLCore) {
                        _scattering3DRT.Release();
                        _scattering3DRT.format = RenderTextureFormat.Depth;
                        _scattering3DRT.Create();
                        _scattering3DRT.Release();
                        _scattering3DRT.format = Format3D;
                        _scattering3DRT.Create();
                    }
                    
                    // The history volume is not checked on its own; it is rebuilt here with
                    // identical dimensions. That keeps the two volumes swappable in Integration.
                    DestroyImmediate(_scatteringHistory3DRT);
                    _scatteringHistory3DRT = new RenderTexture(ScatterWidth, ScatterHeight, 0, Format3D, RenderTextureReadWrite.Linear) {
                        name = "Scattering History RT",
                        filterMode = FilterMode.Bilinear,
                        wrapMode = TextureWrapMode.Clamp,
                        anisoLevel = 0,
                        useMipMap = false,
                        hideFlags = HideFlags.DontSave,
                        dimension = TextureDimension.Tex3D,
                        volumeDepth = GetDepth(),
                        enableRandomWrite = true
                    };

                    _scatteringHistory3DRT.Create();

                    if (SystemInfo.graphicsDeviceType == GraphicsDeviceType.OpenGLCore) {
                        _scatteringHistory3DRT.Release();
                        _scatteringHistory3DRT.format = RenderTextureFormat.Depth;
                        _scatteringHistory3DRT.Create();
                        _scatteringHistory3DRT.Release();
                        _scatteringHistory3DRT.format = Format3D;
                        _scatteringHistory3DRT.Create();
                    }

                    // Each depth slice i of both volumes is bound as the render target and cleared
                    // to black with a tiny non-zero alpha. This way the first history read sees
                    // known values rather than uninitialised memory.
                    for (int i = 0; i < GetDepth(); i++) {
                        Graphics.SetRenderTarget(_scatteringHistory3DRT, 0, CubemapFace.Unknown, i);
                        GL.Clear(false, true, new Color(0, 0, 0, 1e-06f));
                        Graphics.SetRenderTarget(_scattering3DRT, 0, CubemapFace.Unknown, i);
                        GL.Clear(false, true, new Color(0, 0, 0, 1e-06f));
                    }
                }
                return _scattering3DRT;
            }
        }

        /// <summary>
        /// Same size rule and rebuild triggers as scatteringRT. ScatteringFallback copies the
        /// freshly rendered scattering into it when temporal filtering runs for a game camera.
        /// </summary>
        RenderTexture scatteringHistoryRT {
            get {
                if (_scatteringHistoryRT == null || !_scatteringHistoryRT.IsCreated() || _scatteringHistoryRT.width != resolutionWidth * resolutionDepthLog / fallbackScale || _scatteringHistoryRT.height != resolutionHeight * resolutionDepthLog / fallbackScale) {
                    DestroyImmediate(_scatteringHistoryRT);

                    skipTemporal = true;
                    _scatteringHistoryRT = new RenderTexture(resolutionWidth * resolutionDepthLog / fallbackScale, resolutionHeight * resolutionDepthLog / fallbackScale, 0, RenderTextureFormat.ARGBHalf, RenderTextureReadWrite.Linear) {
                        name = "Scattering RT 2",
                        filterMode = FilterMode.Point,
                        wrapMode = TextureWrapMode.Clamp,
                        anisoLevel = 0,
                        useMipMap = false,
                        hideFlags = HideFlags.DontSave
                    };

                    _scatteringHistoryRT.Create();
                }
                return _scatteringHistoryRT;
            }
        }

        /// <summary>
        /// A rebuild here does not raise skipTemporal, since this texture carries nothing between
        /// frames. The constructor does not allocate GPU memory and no Create is called, so
        /// allocation happens when the fallback blit first renders into it.
        /// </summary>
        RenderTexture integrationRT {
            get {
                if (_integrationRT == null || !_integrationRT.IsCreated() || _integrationRT.width != resolutionWidth * resolutionDepthLog / fallbackScale || _integrationRT.height != resolutionHeight * resolutionDepthLog / fallbackScale) {
                    DestroyImmediate(_integrationRT);
                    _integrationRT = new RenderTexture(resolutionWidth * resolutionDepthLog / fallbackScale, resolutionHeight * resolutionDepthLog / fallbackScale, 0, RenderTextureFormat.ARGBHalf, RenderTextureReadWrite.Linear) {
                        name = "Integration RT",
                        filterMode = FilterMode.Bilinear,
                        wrapMode = TextureWrapMode.Clamp,
                        anisoLevel = 0,
                        useMipMap = false,
                        hideFlags = HideFlags.DontSave
                    };
                }
                return _integrationRT;
            }
        }

        /// <summary>
        /// Output of the LightIntegration kernel, hence enableRandomWrite. The volume is rebuilt
        /// whenever the scatter size or GetDepth() changes, and is published globally as
        /// _FogIntegration3D.
        /// </summary>
        RenderTexture integration3DRT {
            get {
                if (_integration3DRT == null || !_integration3DRT.IsCreated() || _integration3DRT.width != ScatterWidth || _integration3DRT.height != ScatterHeight || _integration3DRT.volumeDepth != GetDepth()) {
                    DestroyImmediate(_integration3DRT);
                    _integration3DRT = new RenderTexture(ScatterWidth, ScatterHeight, 0, Format3D, RenderTextureReadWrite.Linear) {
                        name = "Integration Volume RT",
                        filterMode = FilterMode.Bilinear,
                        wrapMode = TextureWrapMode.Clamp,
                        anisoLevel = 0,
                        useMipMap = false,
                        hideFlags = HideFlags.DontSave,
                        dimension = TextureDimension.Tex3D,
                        volumeDepth = GetDepth(),
                        enableRandomWrite = true
                    };

                    _integration3DRT.Create();

                    if (SystemInfo.graphicsDeviceType == GraphicsDeviceType.OpenGLCore) {
                        _integration3DRT.Release();
                        _integration3DRT.format = RenderTextureFormat.Depth;
                        _integration3DRT.Create();
                        _integration3DRT.Release();
                        _integration3DRT.format = Format3D;
                        _integration3DRT.Create();
                    }
                }
                return _integration3DRT;
            }
        }
        
        /// <summary>
        /// Created from the hidden shadow-filter shader on first access and destroyed in OnDisable.
        /// </summary>
        Material shadowFilterMaterial { 
            get {
                if (_shadowFilterMaterial == null) {
                    var shader = Shader.Find("Hidden/BT-ShadowFilter");
                    _shadowFilterMaterial = new Material(shader);
                }
                return _shadowFilterMaterial;
            }
        }

        bool CheckRenderTexture(RenderTexture rt) {
            return rt != null && rt.IsCreated() && rt.width == resolutionWidth * GetDepth() / fallbackScale && rt.height == resolutionHeight / fallbackScale;
        }

        bool CheckAllRenderTextures() {
            return CheckRenderTexture(_scatteringRT)
                    && CheckRenderTexture(_scatteringHistoryRT)
                    && CheckRenderTexture(_integrationRT);
        }

        /// <summary>
        /// Works only in play mode and stops once a texture has been obtained. If no
        /// EncounterLayerParent exists yet, or it has no selected layer data, boundaryTex stays
        /// null and the lookup is retried on the next OnRenderImage.
        /// </summary>
        public void RefreshBoundaryTex() {
            if (!Application.isPlaying || boundaryTex != null) return;
            if (SceneSingletonBehavior<EncounterLayerParent>.HasInstance) {
                if (data == null) {
                    data = SceneSingletonBehavior<EncounterLayerParent>.Instance.GetSelectedEncounterLayerData();
                }

                if (data != null) {
                    boundaryTex = data.GetEncounterBoundaryTexture();
                }
            }
        }
        
        /// <summary>
        /// Base grid sizes. The fallback path divides width and height by fallbackScale, while
        /// resolutionDepth only affects the compute path through GetDepth().
        /// </summary>
        public int resolutionWidth = 32;
        public int resolutionHeight = 32;
        public int resolutionDepth = 32;
        /// <summary>
        /// Rounded square root of GetDepth(). A depth of 32 gives round(5.66) = 6, and 16 gives 4;
        /// this is the grid multiplier for the 2D fallback textures.
        /// </summary>
        int resolutionDepthLog { get { return Mathf.RoundToInt(Mathf.Sqrt(GetDepth())); } }

        /// <summary>
        /// Pushed as the global _NoiseScale at the start of every OnRenderImage.
        /// </summary>
        [Range(0, 0.5f)]
        public float noiseScale = 0.1f;
        /// <summary>
        /// Read in full every OnRenderImage, so inspector changes apply on the next frame.
        /// </summary>
        public FogScatteringSettings fogSettings = FogScatteringSettings.DefaultSettings;
        
        
        Material _fogMaterial;
        /// <summary>
        /// Passes are used as 0 for fallback scattering, 1 for fallback integration and 2 for the
        /// final blit. Scattering copies its properties into fogMaterial3D, so its uniforms must be
        /// set before that copy.
        /// </summary>
        public Material fogMaterial { 
            get {
                if (_fogMaterial == null) {
                    _fogMaterial = new Material(Shader.Find("Hidden/BT-FogScattering"));
                }
                return _fogMaterial;
            }
            private set { _fogMaterial = value; }
        }
        
        Material _fogMaterial3D;
        Material fogMaterial3D { 
            get {
                if (_fogMaterial3D == null) {
                    _fogMaterial3D = new Material(Shader.Find("Hidden/BT-FogScattering3D"));
                }
                return _fogMaterial3D;
            }
        }

        /// <summary>
        /// Shader property IDs resolved once, so per-frame setters avoid string lookups.
        /// </summary>
        private static class Uniforms {
            internal static readonly int _TemporalOffset = Shader.PropertyToID("_TemporalOffset");
            internal static readonly int _ScaleOffset = Shader.PropertyToID("_ScaleOffset");
            internal static readonly int _Direction = Shader.PropertyToID("_Direction");
            internal static readonly int _BT_ShadowMapExp = Shader.PropertyToID("_BT_ShadowMapExp");
            internal static readonly int _VolumeSize = Shader.PropertyToID("_VolumeSize");
            internal static readonly int _HistoryTex = Shader.PropertyToID("_HistoryTex");
            internal static readonly int _SampleTex = Shader.PropertyToID("_SampleTex");
            internal static readonly int _FogIntegrationTex = Shader.PropertyToID("_FogIntegrationTex");
            internal static readonly int _IntegrationTex = Shader.PropertyToID("_IntegrationTex");
            internal static readonly int _IntegrationTexDim = Shader.PropertyToID("_IntegrationTexDim");
            internal static readonly int _CamLength = Shader.PropertyToID("_CamLength");
            internal static readonly int _FogIntegration3D = Shader.PropertyToID("_FogIntegration3D");
            internal static readonly int _ReprojectionMatrix = Shader.PropertyToID("_ReprojectionMatrix");
            internal static readonly int _BT_CameraToWorld = Shader.PropertyToID("_BT_CameraToWorld");
            internal static readonly int _ScatteringFog = Shader.PropertyToID("_ScatteringFog");
            internal static readonly int _SkyFog = Shader.PropertyToID("_SkyFog");
            internal static readonly int _ScatteringHeight = Shader.PropertyToID("_ScatteringHeight");
            internal static readonly int _BT_BoundaryTex = Shader.PropertyToID("_BT_BoundaryTex");
            internal static readonly int _FogSettings = Shader.PropertyToID("_FogSettings");
            internal static readonly int _FogOfWarSettings = Shader.PropertyToID("_FogOfWarSettings");
            internal static readonly int _FogColor = Shader.PropertyToID("_FogColor");
            internal static readonly int _InternalLutParams = Shader.PropertyToID("_InternalLutParams");
            internal static readonly int _MousePos = Shader.PropertyToID("_MousePos");
        }
        
        /// <summary>
        /// Radical inverse: the base-radix digits of index are mirrored behind the point. Index 3
        /// in base 2 adds 1*0.5 and then 1*0.25, giving 0.75. Index 0 returns 0, and results stay
        /// in [0, 1).
        /// </summary>
        float GetHaltonValue(int index, int radix) {
            float result = 0f;
            float fraction = 1f / radix;

            while (index > 0) {
                result += (index % radix) * fraction;

                index /= radix;
                fraction /= radix;
            }

            return result;
        }
        
        /// <summary>
        /// -1 means not yet resolved; the kernel getter fills it once the compute shader is
        /// available.
        /// </summary>
        int _kernel = -1;

        /// <summary>
        /// Gates history use, the Halton offset, the 2D history copy and the 3D volume swap.
        /// </summary>
        public bool useTemporalFiltering = false;
        public bool useComputeShader;
        public bool useInstancing;

        ComputeShader _integrationShader;

        /// <summary>
        /// Fetched from the game's compute shader cache and looked up again on each access while
        /// still null. This requires UnityGameInstance.BattleTechGame and its DataManager to exist.
        /// </summary>
        protected ComputeShader integrationShader {
            get {
                if (_integrationShader == null) {
                    _integrationShader = UnityGameInstance.BattleTechGame.DataManager.ComputeShaderCache.GetShader("VolumetricIntegration");
                }
                return _integrationShader;
            }
        }

        /// <summary>
        /// Stays -1 until the compute shader is available, then caches the LightIntegration kernel
        /// index.
        /// </summary>
        int kernel {
            get {
                if (_kernel == -1 && integrationShader) {
                    _kernel = integrationShader.FindKernel("LightIntegration");
                }
                return _kernel;
            }
        }

        /// <summary>
        /// Inspector-editable fog parameters. OnRenderImage multiplies them with SkyScattering
        /// coefficients and packs them into shader vectors.
        /// </summary>
        [Serializable]
        public struct FogScatteringSettings {
            
            [SerializeField, Tooltip("Overall tint color for the fog")]
            public Color fogTintColor;
            [SerializeField, Tooltip("Mie multiplier of the ambient fog")]
            public float fogMieMultiplier;
            [SerializeField, Tooltip("Rayleigh multiplier of the ambient fog")]
            public float fogRayleighMultiplier;
            [SerializeField, Tooltip("G factor/anisotropy for the fog")] [Range(-0.99f, 0.99f)]
            public float fogG;
            [SerializeField, Tooltip("Start of the height fog from the origin in meters")]
            public float heightFogStart;
            [SerializeField, Tooltip("Falloff of the height fog")]
            public float heightFogDensity;
            [SerializeField, Tooltip("Mie multiplier of the height fog")]
            public float heightMieMultiplier;
            [SerializeField, Tooltip("Rayleigh multiplier of the height fog")]
            public float heightRayleighMultiplier;
            
            [SerializeField, Tooltip("Surveyed mie multiplier")]
            public float surveyedMieMultiplier;
            [SerializeField, Tooltip("Revealed mie multiplier")]
            public float revealedMieMultiplier;
            [SerializeField, Tooltip("Intensity of surveyed effect")] [Range(0f, 1f)]
            public float surveyedIntensity;
            [SerializeField, Tooltip("Intensity of revealed effect")] [Range(0f, 1f)]
            public float revealedIntensity;

            /// <summary>
            /// Returns a fresh struct on every access, so changing fogSettings never alters these
            /// defaults.
            /// </summary>
            public static FogScatteringSettings DefaultSettings =>
                new FogScatteringSettings {
                    fogTintColor = Color.white,
                    fogMieMultiplier = 1f,
                    fogRayleighMultiplier = 1f,
                    fogG = 0.6f,
                    heightFogStart = 0f,
                    heightFogDensity = 10f,
                    heightMieMultiplier = 10f,
                    heightRayleighMultiplier = 1f,
                    surveyedMieMultiplier = 500f,
                    revealedMieMultiplier = 500f,
                    surveyedIntensity = 1f,
                    revealedIntensity = 1f,
                };
        }
        
        /// <summary>
        /// Resets temporal state so the first frame after enabling does not blend with history from
        /// before.
        /// </summary>
        void OnEnable() {
            useHistory = false;
            skipTemporal = true;
            screenResolution = new Vector2(thisCamera.pixelWidth, thisCamera.pixelHeight);
        }

        void OnValidate() {}

        /// <summary>
        /// History is dropped when temporal filtering is off or for non-game cameras such as scene
        /// views. A screen resize raises skipTemporal, because the rebuilt textures start with no
        /// valid history.
        /// </summary>
        void OnPreCull() {
            if (!useTemporalFiltering || Camera.current.cameraType != CameraType.Game)
                useHistory = false;

            if (screenResolution.x != Screen.width || screenResolution.y != Screen.height) {
                screenResolution = new Vector2(UnityEngine.Screen.width, UnityEngine.Screen.height);
                skipTemporal = true;
            }
        }

        /// <summary>
        /// The keyword is enabled here and disabled again in OnPostRender, so it is only set while
        /// this camera renders.
        /// </summary>
        void OnPreRender() {
            Shader.EnableKeyword("_BT_FORWARD_FOG");
        }

        /// <summary>
        /// All four conditions must hold for jitter. Bases 2, 3 and 4 at the current index give a
        /// 3D offset mapped from [0,1) to [-1,1). Index 1 gives (0.5, 0.333, 0.25), which maps to
        /// (0, -0.333, -0.5).
        /// </summary>
        void UpdateTemporalOffset() {            
            if (useHistory && useTemporalFiltering && Camera.current.cameraType == CameraType.Game && !skipTemporal) {
                var offset = new Vector3(
                    GetHaltonValue(haltonSampleIndex, 2),
                    GetHaltonValue(haltonSampleIndex, 3),
                    GetHaltonValue(haltonSampleIndex, 4)
                );
                
                // Wrapping at 32 repeats a 32-sample sequence.
                if (++haltonSampleIndex >= 32)
                    haltonSampleIndex = 0;

                offset.x = offset.x * 2f - 1f;
                offset.y = offset.y * 2f - 1f;
                offset.z = offset.z * 2f - 1f;
                // Index 0 gives all-zero Halton values, which map to (-1,-1,-1); that case is
                // replaced by no offset.
                if (offset.x == -1f && offset.y == -1f && offset.z == -1f)
                    offset = Vector3.zero;
                
                fogMaterial.SetVector(Uniforms._TemporalOffset, offset);
                fogMaterial.EnableKeyword("_TEMPORAL");
                fogMaterial3D.EnableKeyword("_TEMPORAL");
            } else {
                fogMaterial.DisableKeyword("_TEMPORAL");
                fogMaterial3D.DisableKeyword("_TEMPORAL");
            }
        }

        int haltonSampleIndex = 0;
        
        /// <summary>
        /// Last frame's non-jittered view-projection, sent as _ReprojectionMatrix before being
        /// overwritten. Before the first frame it holds the default Matrix4x4.
        /// </summary>
        Matrix4x4 previousViewProjectionMatrix;

        /// <summary>
        /// Divides both 2D fallback dimensions, so with 32×32 resolution each slice cell is 8×8.
        /// </summary>
        static readonly int fallbackScale = 4;

        /// <summary>
        /// Fallback scattering into the tiled 2D texture. For a 48×48 target, _InternalLutParams is
        /// (1/48, 1/48, 47, 0).
        /// </summary>
        void ScatteringFallback() {
            
            Shader.SetGlobalVector(Uniforms._InternalLutParams, new Vector4(
                1f / scatteringRT.width,
                1f / scatteringRT.height,
                scatteringRT.height - 1f,
                0
            ));

            Shader.SetGlobalVector(Uniforms._ScaleOffset, new Vector4(
                    resolutionWidth / fallbackScale,
                    resolutionHeight / fallbackScale,
                    GetDepth(),
                    resolutionDepthLog
                )
            );

            // A null source is allowed here because pass 0 generates the scattering without
            // reading an input.
            Graphics.Blit(null, scatteringRT, fogMaterial, 0);
            
            if (useTemporalFiltering && Camera.current.cameraType == CameraType.Game) {
                Graphics.Blit(scatteringRT, scatteringHistoryRT);
                
                // Tells Unity that the history's contents are meant to be kept and read on a later
                // frame.
                scatteringHistoryRT.MarkRestoreExpected();
            }
        }

        /// <summary>
        /// Mirrors OnRenderImage's useCompute test, so volume depth matches the path used. With
        /// resolutionDepth 32, quality 2 gives 32, quality 1 gives ceil(21.33) = 22, and any other
        /// quality gives 32/2 = 16. The fallback always uses 32.
        /// </summary>
        int GetDepth() {

            int quality = BTLightController.quality;
            if (useComputeShader 
                    && SystemInfo.supportsComputeShaders 
                    && integrationShader 
                    && kernel != -1) {
                if (quality == 2) {
                    return resolutionDepth;
                } else if (quality == 1) {
                    return Mathf.CeilToInt(resolutionDepth / 1.5f);
                }
                return resolutionDepth / 2;
            }
            return 32;
        }

        /// <summary>
        /// Compute-path scattering. _ScaleOffset here uses the undivided resolution, unlike the
        /// fallback.
        /// </summary>
        void Scattering() {
            
            Shader.SetGlobalVector(Uniforms._ScaleOffset, new Vector4(
            resolutionWidth,
            resolutionHeight,
            GetDepth(),
            resolutionDepthLog
                )
            );

            // Copying first gives the 3D material every uniform already set on fogMaterial this
            // frame. _VolumeSize and _HistoryTex are then set on top.
            fogMaterial3D.CopyPropertiesFromMaterial(fogMaterial);
            // Reading scattering3DRT here may rebuild both volumes. _scatteringHistory3DRT is
            // therefore valid when it is bound directly by field below.
            fogMaterial3D.SetVector(Uniforms._VolumeSize, new Vector3(scattering3DRT.width, scattering3DRT.height, scattering3DRT.volumeDepth));
            Shader.SetGlobalVector(Uniforms._VolumeSize, new Vector3(scattering3DRT.width, scattering3DRT.height, scattering3DRT.volumeDepth));

            // Colour output from the draw goes to this throwaway R8 target of the volume's width
            // and height. The shader reaches scattering3DRT through random-write slot 1.
            var tempRT = RenderTexture.GetTemporary(scattering3DRT.width, scattering3DRT.height, 0, RenderTextureFormat.R8, RenderTextureReadWrite.Linear);

            // Clearing before binding and again after the draw keeps slot 1 from staying bound
            // into later draws.
            Graphics.ClearRandomWriteTargets();
            Graphics.SetRandomWriteTarget(1, scattering3DRT);
            fogMaterial3D.SetTexture(Uniforms._HistoryTex, _scatteringHistory3DRT);
            fogMaterial3D.EnableKeyword("_PROCEDURAL");
            RenderTexture.active = tempRT;
            fogMaterial3D.SetPass(0);
            // Draws 6 vertices (two triangles) per instance, with one instance per depth slice.
            Graphics.DrawProcedural(MeshTopology.Triangles, 6, scattering3DRT.volumeDepth);

            RenderTexture.ReleaseTemporary(tempRT);
            Graphics.ClearRandomWriteTargets();
        }

        /// <summary>
        /// The 2D result is published as _FogIntegrationTex, and _FOG_3D is turned off so shaders
        /// sample it instead of the volume.
        /// </summary>
        void IntegrationFallback() {
            fogMaterial.SetTexture(Uniforms._SampleTex, scatteringRT);
            Graphics.Blit(scatteringRT, integrationRT, fogMaterial, 1);
            Shader.SetGlobalTexture(Uniforms._FogIntegrationTex, integrationRT);
            Shader.DisableKeyword("_FOG_3D");
        }

        /// <summary>
        /// Runs after Scattering has filled scattering3DRT. Thread groups cover width and height
        /// rounded up with one group in z. With a kernel reporting 8×8 groups, a 121×68 volume
        /// dispatches 16×9×1.
        /// </summary>
        void Integration() {
            integrationShader.SetTexture(kernel, Uniforms._SampleTex, scattering3DRT);
            integrationShader.SetTexture(kernel, Uniforms._IntegrationTex, integration3DRT);
            integrationShader.SetVector(Uniforms._IntegrationTexDim, new Vector4(integration3DRT.width, integration3DRT.height, integration3DRT.volumeDepth, 0));
            integrationShader.SetFloat(Uniforms._CamLength, Camera.current.farClipPlane - Camera.current.nearClipPlane);
            uint sizeX, sizeY, sizeZ;
            integrationShader.GetKernelThreadGroupSizes(kernel, out sizeX, out sizeY, out sizeZ);
            int sizeScaledX = Mathf.CeilToInt(integration3DRT.width / (float)sizeX);
            int sizeScaledY = Mathf.CeilToInt(integration3DRT.height / (float)sizeY);
            
            integrationShader.Dispatch(kernel, sizeScaledX, sizeScaledY, 1);
            Shader.SetGlobalTexture(Uniforms._FogIntegration3D, integration3DRT);
            Shader.EnableKeyword("_FOG_3D");

            // This frame's scattering becomes next frame's _HistoryTex, and the old history
            // becomes the next write target. Both were created together with identical sizes.
            if (Application.isPlaying && useTemporalFiltering) {
                var swap = this._scattering3DRT;
                this._scattering3DRT = _scatteringHistory3DRT;
                _scatteringHistory3DRT = swap;
                useHistory = true;
            }
        }
        
        /// <summary>
        /// ImageEffectOpaque runs this after opaque geometry and before transparent objects. The
        /// whole per-frame fog sequence happens here.
        /// </summary>
        [ImageEffectOpaque]
        void OnRenderImage(RenderTexture source, RenderTexture destination) {
            Shader.SetGlobalFloat("_NoiseScale", this.noiseScale);

            Vector2 mousePos = Input.mousePosition;
            // An off-screen cursor is sent as (-1,-1). The last two components are normalised:
            // (960,540) on 1920×1080 becomes (960,540,0.5,0.5).
            if (mousePos.x < 0 || mousePos.y < 0 || mousePos.x > Screen.width || mousePos.y > Screen.height)
                mousePos = new Vector2(-1f, -1f);
            Shader.SetGlobalVector(Uniforms._MousePos, new Vector4(mousePos.x, mousePos.y, mousePos.x / Screen.width, mousePos.y / Screen.height));
            RefreshBoundaryTex();
            
            bool useCompute = useComputeShader 
                    && SystemInfo.supportsComputeShaders 
                    && integrationShader
                    && kernel != -1;

            // Built from the non-jittered projection, adjusted for rendering into a texture, and
            // stored at the end for next frame's reprojection.
            Matrix4x4 viewProjectionMatrix = GL.GetGPUProjectionMatrix(Camera.current.nonJitteredProjectionMatrix, true) * Camera.current.worldToCameraMatrix;
            
            fogMaterial.SetMatrix(Uniforms._ReprojectionMatrix, previousViewProjectionMatrix);
            fogMaterial.SetMatrix(Uniforms._BT_CameraToWorld, Camera.current.cameraToWorldMatrix);

            // Multipliers are clamped to at least 0.001. A zero Rayleigh multiplier still yields
            // 0.001 times each Rayleigh channel.
            var scatteringFog = new Vector4(
                SkyScattering.ScatteringRayleigh.x * Mathf.Max(0.001f, fogSettings.fogRayleighMultiplier),
                SkyScattering.ScatteringRayleigh.y * Mathf.Max(0.001f, fogSettings.fogRayleighMultiplier),
                SkyScattering.ScatteringRayleigh.z * Mathf.Max(0.001f, fogSettings.fogRayleighMultiplier),
                SkyScattering.ScatteringMie * Mathf.Max(0.001f, fogSettings.fogMieMultiplier)
            );
            fogMaterial.SetVector(Uniforms._ScatteringFog, scatteringFog);
            Shader.SetGlobalVector(Uniforms._ScatteringFog, scatteringFog);

            // Uses the unclamped multipliers: the largest Rayleigh channel plus the Mie term. With
            // both multipliers at zero the sky fog density is 0.
            float skyFogDensity = Mathf.Max(SkyScattering.ScatteringRayleigh.x * fogSettings.fogRayleighMultiplier,
                SkyScattering.ScatteringRayleigh.y * fogSettings.fogRayleighMultiplier);
            skyFogDensity = Mathf.Max(skyFogDensity, SkyScattering.ScatteringRayleigh.z * fogSettings.fogRayleighMultiplier) +
                            SkyScattering.ScatteringMie * fogSettings.fogMieMultiplier;
            
            
            Shader.SetGlobalVector(Uniforms._SkyFog,
                new Vector4(fogSettings.fogTintColor.linear.r, fogSettings.fogTintColor.linear.g, fogSettings.fogTintColor.linear.b, skyFogDensity));
            
            var scatteringHeight = new Vector4(
                SkyScattering.ScatteringRayleigh.x * Mathf.Max(0.001f, fogSettings.heightRayleighMultiplier),
                SkyScattering.ScatteringRayleigh.y * Mathf.Max(0.001f, fogSettings.heightRayleighMultiplier),
                SkyScattering.ScatteringRayleigh.z * Mathf.Max(0.001f, fogSettings.heightRayleighMultiplier),
                SkyScattering.ScatteringMie * Mathf.Max(0.001f, fogSettings.heightMieMultiplier)
            );
            fogMaterial.SetVector(Uniforms._ScatteringHeight, scatteringHeight);
            Shader.SetGlobalVector(Uniforms._ScatteringHeight, scatteringHeight);

            // Regions are enabled only with a boundary texture and at least one boundary rect.
            // Short-circuiting means data is never read while boundaryTex is null.
            if (boundaryTex == null || data.encounterBoundaryChunk == null || data.encounterBoundaryChunk.encounterBoundaryRectList.Count == 0) {
                Shader.DisableKeyword("_BT_REGIONS");
            } else {
                Shader.EnableKeyword("_BT_REGIONS");
                fogMaterial.SetTexture(Uniforms._BT_BoundaryTex, boundaryTex);
            }

            // Packs height-fog start and falloff, with the anisotropy fogG negated in z.
            var fogSettingsVector4 = new Vector4(
                fogSettings.heightFogStart,
                fogSettings.heightFogDensity,
                -fogSettings.fogG,
                0
            );
            fogMaterial.SetVector(Uniforms._FogSettings, fogSettingsVector4);

            Shader.SetGlobalVector(Uniforms._FogSettings, fogSettingsVector4);
            // Surveyed and revealed Mie multipliers are scaled by the sky Mie coefficient, while
            // the intensities pass through unchanged. The defaults give 500 times ScatteringMie.
            var fowSettings = new Vector4(
                fogSettings.surveyedMieMultiplier * SkyScattering.ScatteringMie,
                fogSettings.revealedMieMultiplier * SkyScattering.ScatteringMie,
                fogSettings.surveyedIntensity,
                fogSettings.revealedIntensity
            );
            Shader.SetGlobalVector(Uniforms._FogOfWarSettings, fowSettings);
            fogMaterial.SetColor(Uniforms._FogColor, fogSettings.fogTintColor);
            Shader.SetGlobalColor(Uniforms._FogColor, fogSettings.fogTintColor);
            fogMaterial.SetFloat(Uniforms._CamLength, Camera.current.farClipPlane - Camera.current.nearClipPlane);
            
            // Must run before Scattering, which copies fogMaterial's properties into the 3D
            // material.
            UpdateTemporalOffset();

            if (useCompute) {
                Scattering();
            } else {
                ScatteringFallback();
            }

            // A skipTemporal raised before this point lasts only until here. History blending is
            // skipped for at most the frame in which it was raised.
            if (useTemporalFiltering) skipTemporal = false;

            if (useCompute) {
                Integration();
            } else {
                IntegrationFallback();
            }

            // Marks that history now exists and publishes the 2D history texture globally.
            if (Application.isPlaying && useTemporalFiltering) {
                useHistory = true;
                Shader.SetGlobalTexture(Uniforms._HistoryTex, scatteringHistoryRT);
            }

            previousViewProjectionMatrix = viewProjectionMatrix;

            // Composites fog onto the frame with pass 2, after the integration texture and
            // keywords for this frame are in place.
            Graphics.Blit(source, destination, fogMaterial, 2);
        }

        /// <summary>
        /// Pairs with OnPreRender so the forward-fog keyword does not leak into cameras rendering
        /// later.
        /// </summary>
        void OnPostRender() {
            Shader.DisableKeyword("_BT_FORWARD_FOG");
        }

        /// <summary>
        /// Destroys the owned render textures and two of the materials, nulling each field so the
        /// lazy getters rebuild them after the next enable.
        /// </summary>
        void OnDisable() {
            if (_shadowFilterMaterial) {
                DestroyImmediate(_shadowFilterMaterial);
                _shadowFilterMaterial = null;
            }
            if (_fogMaterial) {
                DestroyImmediate(_fogMaterial);
                _fogMaterial = null;
            }
            if (_scatteringRT != null) {
                DestroyImmediate(_scatteringRT);
                _scatteringRT = null;
            }
            if (_scatteringHistoryRT != null) {
                DestroyImmediate(_scatteringHistoryRT);
                _scatteringHistoryRT = null;
            }
            if (_integrationRT != null) {
                DestroyImmediate(_integrationRT);
                _integrationRT = null;
            }
            if (_integration3DRT != null) {
                DestroyImmediate(_integration3DRT);
                _integration3DRT = null;
            }
            if (_scattering3DRT != null) {
                DestroyImmediate(_scattering3DRT);
                _scattering3DRT = null;
            }
            if (_scatteringHistory3DRT != null) {
                DestroyImmediate(_scatteringHistory3DRT);
                _scatteringHistory3DRT = null;
            }
            // Turns off global fog keywords so they do not stay set once this component stops
            // rendering.
            Shader.DisableKeyword("_BT_FORWARD_FOG");
            Shader.DisableKeyword("_BT_FOGOFWAR");
            Shader.DisableKeyword("_BT_FOG_3D");
        }
    }
}
