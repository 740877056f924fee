/*
 * Drives the game's custom deferred rendering for the camera it sits on. Each OnPreCull clears
 * that camera's command buffers and records fresh work into them: global shader textures and
 * uniforms, decals, the building destruction mask, irradiance, screen blurs, water and lighting.
 * The per-camera buffer sets live in a static dictionary keyed by Camera. UseCamera creates and
 * attaches a set on first use, and OnDisable detaches every set and empties the dictionary. On the
 * clustered path a compute shader downsamples depth and bins lights into eight depth slices per
 * screen tile before tiled lighting is drawn; otherwise a legacy light buffer is filled. The
 * Set*Quality methods turn levels 0 to 3 into QualitySettings, shader keywords and post-process
 * toggles, and SetAllQualitySettings applies them once per enable, before the first frame's setup.
 */
using BattleTech.Rendering.Mood;
using BattleTech.Rendering.Trees;
using BattleTech.Rendering.UI;
using BattleTech.Rendering.UrbanWarfare;
using BattleTech.Save;
using ZENVORIA;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.PostProcessing;

namespace BattleTech.Rendering
{
    /// <summary>
    /// Runs in edit mode as well, so OnPreCull, OnValidate and OnDisable also fire for editor and
    /// scene-view cameras; several branches below test Application.isPlaying or
    /// CameraType.SceneView for that case.
    /// </summary>
    [ExecuteInEditMode, ImageEffectAllowedInSceneView]
    public class BTCustomRenderer : MonoBehaviour
    {
        /// <summary>
        /// When set, clustered lighting is off (see UseClusteredLighting), sunlight buffers are
        /// skipped, and OnPreCull enables the global _PORTRAITCAM keyword.
        /// </summary>
        public bool portraitCam = false;
        /// <summary>
        /// When set, Attach skips the terrain, water, occlusion, building-mask and irradiance
        /// buffers, and OnEnable/OnPreCull leave the sunlight buffers alone.
        /// </summary>
        public bool simGame = false; 
        /// <summary>
        /// While true, OnPreCull returns before clearing anything, so the attached command buffers
        /// keep replaying whatever was last recorded into them.
        /// </summary>
        public bool paused = false;
        /// <summary>
        /// Static and so shared by every instance. Awake, OnEnable and OnDisable reset it, and
        /// OnPreCull sets it after its first pass; outside the editor it limits SetSHCoefficients
        /// to that first pass.
        /// </summary>
        static bool renderingStarted = false;
        public static bool RenderingStarted { get { return renderingStarted; } }
        bool isUrban = false;
        /// <summary>
        /// MSAA sample count chosen by SetUIQuality: 2 at UI quality 0, otherwise 4.
        /// </summary>
        public static int UIMSAA = 4;
        /// <summary>
        /// Caches Terrain.activeTerrain the first time it is found; Unity's null check makes a
        /// destroyed terrain read as null, so the lookup runs again after a terrain is unloaded.
        /// </summary>
        private Terrain currentTerrain
        {
            get
            {
                if(_currentTerrain == null)
                {
                    _currentTerrain = Terrain.activeTerrain;
                }
                return _currentTerrain;
            }
        }
        /// <summary>
        /// Only searched for when a terrain exists; stays null on maps whose terrain has no
        /// TerrainGenerator, which DrawDecals treats as non-urban.
        /// </summary>
        private TerrainGenerator terrainGenerator
        {
            get
            {
                if(_terrainGenerator == null && currentTerrain != null)
                {
                    _terrainGenerator = currentTerrain.GetComponent<TerrainGenerator>();
                }
                return _terrainGenerator;
            }
        }
        /// <summary>
        /// Static quality levels shared by all instances and by the static SetVFXMultiplier; both
        /// start at 2 until SetAllQualitySettings runs.
        /// </summary>
        private static int effectsQuality = 2;
        private static int bloomQuality = 2;
        public static int EffectsQuality => effectsQuality;
        public static int BloomQuality => bloomQuality;

        /// <summary>
        /// Set in Awake from the OS family and GPU name; when true, DrawDecals leaves out the
        /// BTDecal pass but still records footsteps and scorches.
        /// </summary>
        bool skipDecals = false;
        public Texture2D tempLUT;

        private Terrain _currentTerrain;
        private TerrainGenerator _terrainGenerator;

        /// <summary>
        /// GameObjects whose particle emission has already been scaled by SetVFXMultiplier; because
        /// the scaling multiplies, this list is what stops a second scale. OnDisable clears it.
        /// </summary>
        private static List<GameObject> particleList;
        /// <summary>
        /// Enables the per-cluster debug buffer in OnPreCull and the box drawing in OnDrawGizmos.
        /// </summary>
        public bool debugClusters = false;

        public Texture2D brokenWindowNormal;
        public Texture2D emissiveStaccatoLUT;

        /// <summary>
        /// Always true in a player build; inside the editor it follows the useClusteredEditor
        /// field.
        /// </summary>
        bool UseClusteredEditor => !Application.isEditor || useClusteredEditor;

        private TerrainMaterialSetup _terrainMaterialSetup;
        private TerrainMaterialSetup terrainMaterialSetup
        {
            get
            {
                if(currentTerrain != null && _terrainMaterialSetup == null)
                {
                    _terrainMaterialSetup = currentTerrain.GetComponent<TerrainMaterialSetup>();
                }
                return _terrainMaterialSetup;
            }
        }

        /// <summary>
        /// Found by a scene-wide FindObjectOfType, then cached; SetTerrainQuality passes the
        /// terrain level on to it.
        /// </summary>
        private TerrainClipRoot _terrainRoot;

        private TerrainClipRoot terrainRoot
        {
            get
            {
                if (_terrainRoot == null)
                {
                    _terrainRoot = FindObjectOfType<TerrainClipRoot>();
                }
                return _terrainRoot;
            }
        }

        /// <summary>
        /// The tree renderer, light and post-process components below are taken from this same
        /// GameObject and cached after the first non-null lookup.
        /// </summary>
        private RenderTrees _treeRenderer;

        private RenderTrees treeRenderer
        {
            get
            {
                if (_treeRenderer == null)
                {
                    _treeRenderer = GetComponent<RenderTrees>();
                }
                return _treeRenderer;
            }
        }

        private EnvironmentOverlays _envOverlays;

        private EnvironmentOverlays envOverlays
        {
            get
            {
                if (_envOverlays == null)
                {
                    _envOverlays = GetComponent<EnvironmentOverlays>();
                }
                return _envOverlays;
            }
        }

        private PostProcessingBehaviour _postProcessStack;

        private PostProcessingBehaviour postProcessStack
        {
            get
            {
                if(_postProcessStack == null)
                {
                    _postProcessStack = GetComponent<PostProcessingBehaviour>();
                }
                return _postProcessStack;
            }
        }

        /// <summary>
        /// The simGame flag on this component, not this class's own simGame field, selects the
        /// light-array mode, the tile-ID kernel, tree-quality skipping and the short shadow
        /// distance.
        /// </summary>
        private BTPostProcess _tonemapper;

        private BTPostProcess tonemapper
        {
            get
            {
                if (_tonemapper == null)
                {
                    _tonemapper = GetComponent<BTPostProcess>();
                }
                return _tonemapper;
            }
        }

        private StreamingController _streamingController;

        private StreamingController streamingController
        {
            get
            {
                if (_streamingController == null)
                {
                    _streamingController = GetComponent<StreamingController>();
                }
                return _streamingController;
            }
        }

        /// <summary>
        /// Found by a scene-wide search rather than on this GameObject; OnEnable and OnPreCull use
        /// it only for non-portrait, non-simGame cameras.
        /// </summary>
        private BTSunlight _btSunlight;

        private BTSunlight btSunlight
        {
            get
            {
                if (_btSunlight == null)
                {
                    _btSunlight = FindObjectOfType<BTSunlight>();
                }
                return _btSunlight;
            }
        }

        /// <summary>
        /// Loaded from Resources on first use and bound each frame as _BlueNoise2D; OnDisable drops
        /// the reference so it is loaded again on the next access.
        /// </summary>
        private Texture2D _blueNoise2D;
        private Texture2D blueNoise2D
        {
            get
            {
                if (_blueNoise2D == null)
                {
                    _blueNoise2D = Resources.Load<Texture2D>("Bluenoise64/LDR_LLL1_0_bilinear");
                }
                return _blueNoise2D;
            }
        }

#region "Clustered Lighting"
        /// <summary>
        /// Number of depth slices per screen tile; it sets the depth of tileEntries, the light and
        /// debug buffer sizes, and the Z thread-group count of the cluster dispatch.
        /// </summary>
        private static readonly int numClusters = 8;
        /// <summary>
        /// Nine ascending boundaries between 0 and 1 that enclose the eight slices, e.g. slice 0
        /// runs from 0.00001 to 0.035 and slice 7 from 0.5 to 1. The whole array goes out as
        /// _BT_ClusterBounds; only the first eight values go to the compute shader.
        /// </summary>
        public float[] clusterDivisions = new float[] 
        {
            0.00001f,
            0.035f,
            0.055f,
            0.07f,
            0.1f,
            0.15f,
            0.3f,
            0.5f,
            1f
        };
        /// <summary>
        /// Both are passed unchanged to BTLightController for the legacy and clustered light lists.
        /// </summary>
        public float lightDistance = 512f;
        public float lightTransition = 256f;

        /// <summary>
        /// Copied to the camera in OnEnable and OnValidate.
        /// </summary>
        public OpaqueSortMode cameraSortMode = OpaqueSortMode.FrontToBack;
        /// <summary>
        /// Used as the byte stride of lightSpriteArgsBuffer.
        /// </summary>
        const int linkedListSize = 16;
        const int maxLightsPerTile = 24;

        /// <summary>
        /// Tile edge in pixels: 16 on Metal, 32 elsewhere. At 1920×1080 that gives 60×34 tiles at
        /// 32 px (1080/32 = 33.75, rounded up) and 120×68 tiles at 16 px.
        /// </summary>
        public static int tileSize
        {
            get
            {
                if(SystemInfo.graphicsDeviceType == GraphicsDeviceType.Metal)
                {
                    return 16;
                }
                else
                {
                    return 32;
                }
            }
        }

        /// <summary>
        /// GPU buffers created on first access by the getters below and released in OnDisable.
        /// </summary>
        ComputeBuffer _lightEnvironmentBuffer;
        ComputeBuffer _lightMatricies;
        ComputeBuffer _lightSpriteBuffer;
        ComputeBuffer _lightSpriteArgsBuffer;
        ComputeBuffer lightBuffer;
        ComputeBuffer debugBuffer;
        ComputeBuffer _cullBuffer;
        ComputeBuffer _offsetBuffer;

        /// <summary>
        /// A single zero; offsetBuffer uploads it every time its getter runs.
        /// </summary>
        uint[] zeroUint = new uint[1];

        /// <summary>
        /// Tile counts computed in OnPreCull from the current camera's pixel size and tileSize.
        /// </summary>
        int tilesWidth;
        int tilesHeight;

        int[] lightSpriteArgs = new int[] {6, 0, 0, 0};

        /// <summary>
        /// Capacity, in sprites, of lightSpriteBuffer and lightSpriteArgsBuffer.
        /// </summary>
        public static readonly int maxLightSprites = 4096;

        /// <summary>
        /// A one-uint buffer that is set back to zero on every get. The reset happens on the CPU
        /// when OnPreCull binds it while recording, not as a command inside the buffer.
        /// </summary>
        ComputeBuffer offsetBuffer
        {
            get
            {
                if(_offsetBuffer == null)
                {
                    _offsetBuffer = new ComputeBuffer(1, 4);
                }
                _offsetBuffer.SetData(zeroUint);
                return _offsetBuffer;
            }
        }

        /// <summary>
        /// One 48-byte record per possible light (BTLightController.MaxLights);
        /// BTLightController.GetLightArray fills it and the cluster kernel reads it as _CullBuffer.
        /// </summary>
        ComputeBuffer cullBuffer
        {
            get
            {
                if(_cullBuffer == null)
                {
                    _cullBuffer = new ComputeBuffer(BTLightController.MaxLights, 24 + 24);
                }
                return _cullBuffer;
            }
        }

        /// <summary>
        /// One BTLight.LightStructSize record per light, uploaded each frame from GetLightArray's
        /// result and bound as _BT_LightBuffer.
        /// </summary>
        ComputeBuffer lightEnvironmentBuffer
        {
            get
            {
                if (_lightEnvironmentBuffer == null)
                {
                    _lightEnvironmentBuffer = new ComputeBuffer(BTLightController.MaxLights, BTLight.LightStructSize);
                }
                return _lightEnvironmentBuffer;
            }
        }

        /// <summary>
        /// Eight 4-byte values per sprite, i.e. a 32-byte stride, for up to maxLightSprites
        /// entries; only written when a frame has at least one sprite.
        /// </summary>
        ComputeBuffer lightSpriteBuffer
        {
            get
            {
                if (_lightSpriteBuffer == null)
                {
                    _lightSpriteBuffer = new ComputeBuffer(maxLightSprites, (3 + 3 + 1 + 1) * 4);
                }
                return _lightSpriteBuffer;
            }
        }

        ComputeBuffer lightSpriteArgsBuffer
        {
            get
            {
                if (_lightSpriteArgsBuffer == null)
                {
                    _lightSpriteArgsBuffer = new ComputeBuffer(maxLightSprites, linkedListSize);
                }
                return _lightSpriteArgsBuffer;
            }
        }

        /// <summary>
        /// One 64-byte 4×4 float matrix per light, passed to GetLightArray to fill.
        /// </summary>
        ComputeBuffer lightMatricies
        {
            get
            {
                if (_lightMatricies == null)
                {
                    _lightMatricies = new ComputeBuffer(BTLightController.MaxLights, 64);
                }
                return _lightMatricies;
            }
        }

        /// <summary>
        /// Sizes the per-cluster light index list at 32 uint slots per cell and reallocates only
        /// when the cell count changes. For 60×34 tiles × 8 slices that is 16,320 cells, or 522,240
        /// entries (about 2 MB). It also binds the buffer globally as _BT_LinkListBuffer on every
        /// call.
        /// </summary>
        ComputeBuffer GetLightBuffer(int width, int height, int depth)
        {
            if (lightBuffer != null && lightBuffer.count != width * height * depth * 32)
            {
                lightBuffer.Release();
                lightBuffer = null;
            }
            if (lightBuffer == null)
            {
                lightBuffer = new ComputeBuffer(width * height * depth * 32, 4);
            }
            Shader.SetGlobalBuffer("_BT_LinkListBuffer", lightBuffer);

            return lightBuffer;
        }

        /// <summary>
        /// One 28-byte record per cell, laid out like DebugAABB (two Vector3s and a float), so
        /// OnDrawGizmos can read it back directly.
        /// </summary>
        ComputeBuffer GetDebugBuffer(int width, int height, int depth)
        {
            if (debugBuffer != null && debugBuffer.count != width * height * depth)
            {
                debugBuffer.Release();
                debugBuffer = null;
            }
            if (debugBuffer == null)
            {
                debugBuffer = new ComputeBuffer(width * height * depth, 28);
            }
            return debugBuffer;
        }

        /// <summary>
        /// Each material below is built on first access from a hidden shader through InitMaterial
        /// and destroyed in OnDisable.
        /// </summary>
        Material _tileMaterial;
        Material tileMaterial
        {
            get
            {
                InitMaterial(ref _tileMaterial, "Hidden/BT-DrawLights");
                return _tileMaterial;
            }
        }

        Material _lightMaterial;
        Material lightMaterial
        {
            get
            {
                InitMaterial(ref _lightMaterial, "Hidden/BT-LightBounds");

                return _lightMaterial;
            }
        }

        Material _shadowParam;
        Material shadowParam
        {
            get
            {
                InitMaterial(ref _shadowParam, "Hidden / BT - SaveShadowParams");
                return _shadowParam;
            }
        }

        Material _depthDownsampleMaterial;

        Material depthDownsampleMaterial
        {
            get
            {
                InitMaterial(ref _depthDownsampleMaterial, "Hidden/BT-DepthDownsample");
                return _depthDownsampleMaterial;
            }
        }

        Material _blurMaterial;
        Material blurMaterial
        {
            get
            {
                InitMaterial(ref _blurMaterial, "Hidden/BT-Blur");
                return _blurMaterial;
            }
        }

        Material _lightSpriteMaterial;

        Material lightSpriteMaterial
        {
            get
            {
                InitMaterial(ref _lightSpriteMaterial, "Hidden/BT-LightQuad");

                return _lightSpriteMaterial;
            }
        }

        /// <summary>
        /// Creates the material only when the reference is null, so repeated getter calls reuse one
        /// instance.
        /// </summary>
        private void InitMaterial(ref Material mat, string shaderName)
        {
            if (mat == null)
            {
                Shader shader = Shader.Find(shaderName);
                mat = new Material(shader);
            }
        }

        /// <summary>
        /// The camera on this GameObject. OnPreCull can run for a different camera through
        /// Camera.current, and the clustered branch compares the two.
        /// </summary>
        Camera _thisCamera;
        Camera thisCamera
        {
            get
            {
                if (_thisCamera == null)
                {
                    _thisCamera = GetComponent<Camera>();
                }
                return _thisCamera;
            }
        }

        /// <summary>
        /// A 3D integer render texture with one texel per tile and slice, written by the cluster
        /// kernel as _OutputTex and bound globally as _BT_ListEntries.
        /// </summary>
        RenderTexture tileEntries;
        /// <summary>
        /// Report double the counts computed in OnPreCull, e.g. 60 tiles across gives 120.
        /// </summary>
        public int TilesWidth => tilesWidth * 2;
        public int TilesHeight => tilesHeight * 2;

        public bool usePoissonDisc = false;
        public bool enableVolumetrics;

        /// <summary>
        /// A 1×1 fully transparent Alpha8 texture bound as _ShadowDummyTex. Apply(false, true)
        /// uploads it without mips and marks it no longer readable.
        /// </summary>
        Texture2D _dummyTex;
        Texture2D dummyTex
        {
            get
            {
                if (_dummyTex == null)
                {
                    _dummyTex = new Texture2D(1, 1, TextureFormat.Alpha8, false, true);
                    _dummyTex.filterMode = FilterMode.Point;
                    _dummyTex.SetPixel(0, 0, new Color(0f, 0f, 0f, 0f));
                    _dummyTex.Apply(false, true);
                }
                return _dummyTex;
            }
        }

        /// <summary>
        /// Fetched from the game's compute shader cache on first access, and the kernel indices are
        /// stored at the same time. clusterKernel and depthKernel are only valid once this getter
        /// has run; C# evaluates arguments left to right, so calls that pass clusterCompute before
        /// a kernel index get the fresh value.
        /// </summary>
        ComputeShader _clusterCompute;
        int clusterKernel;
        int depthKernel;
        ComputeShader clusterCompute
        {
            get
            {
                if (_clusterCompute == null)
                {
                    _clusterCompute = UnityGameInstance.BattleTechGame.DataManager.ComputeShaderCache.GetShader("ClusteredLighting");
                    clusterKernel = _clusterCompute.FindKernel("LightClusters");
                    depthKernel = _clusterCompute.FindKernel("DepthDownsample");
                }
                return _clusterCompute;
            }
        }

        /// <summary>
        /// Same lazy pattern for the material-ID tiling shader. idKernel is used for simGame
        /// cameras and combatIDKernel for all others.
        /// </summary>
        ComputeShader _tileIDCompute;
        int idKernel;
        int combatIDKernel;
        ComputeShader tileIDCompute
        {
            get
            {
                if (_tileIDCompute == null)
                {
                    _tileIDCompute = UnityGameInstance.BattleTechGame.DataManager.ComputeShaderCache.GetShader("MaterialIDTile");
                    idKernel = _tileIDCompute.FindKernel("MatIDTile");
                    combatIDKernel = _tileIDCompute.FindKernel("MatIDTileCombat");
                }
                return _tileIDCompute;
            }
        }

        public Camera sceneCamera;

        /// <summary>
        /// Shader property IDs resolved once, so the per-frame code avoids string lookups for these
        /// names.
        /// </summary>
        private static class Uniforms
        {
            internal static readonly int _BT_DetailDistance = Shader.PropertyToID("_BT_DetailDistance");
            internal static readonly int _BT_Gamma = Shader.PropertyToID("_BT_Gamma");
            internal static readonly int _BT_PreIntegratedSSS = Shader.PropertyToID("_BT_PreIntegratedSSS");
            internal static readonly int _BT_SkinTransmission = Shader.PropertyToID("_BT_SkinTransmission");

            internal static readonly int _DepthDownsample = Shader.PropertyToID("_DepthDownsample");
            internal static readonly int _TileID = Shader.PropertyToID("_TileID");

            internal static readonly int _TerrainBias = Shader.PropertyToID("_TerrainBias");
            internal static readonly int _CameraDepthTexture2 = Shader.PropertyToID("_CameraDepthTexture2");

            internal static readonly int _ScreenSpaceShadowmap = Shader.PropertyToID("_ScreenSpaceShadowmap");
            internal static readonly int _BT_ListEntries = Shader.PropertyToID("_BT_ListEntries");

            internal static readonly int _BT_BlurTexture = Shader.PropertyToID("_BT_BlurTexture");
            internal static readonly int _BT_DestructionMask = Shader.PropertyToID("_BT_DestructionMask");
            internal static readonly int _BT_IrradianceMask = Shader.PropertyToID("_BT_IrradianceMask");

            internal static readonly int _FootstepScale = Shader.PropertyToID("_FootstepScale");

            internal static readonly int _BT_BrokenWindowNormal = Shader.PropertyToID("_BT_BrokenWindowNormal");
            internal static readonly int _BT_EmissiveStaccatoLUT = Shader.PropertyToID("_BT_EmissiveStaccatoLUT");
        }

        /// <summary>
        /// Holds one camera's set of command buffers and the fixed camera events they are attached
        /// at. The owning renderer clears it and refills it every frame.
        /// </summary>
        private class CustomCommandBuffers
        {
            public Camera camera;
            public bool sceneCamera;

            /// <summary>
            /// Makes Attach and Detach idempotent; a second Attach returns without adding duplicate
            /// buffers.
            /// </summary>
            bool attached = false;

            //======================
            //Begin Command Buffers
            //======================

            public CommandBuffer depthPrePassBuffer;
            public CommandBuffer deferredDecalsBuffer;

            public CommandBuffer lightInstancingBuffer;
            public CommandBuffer lightListGenerateBuffer;
            public CommandBuffer lightListRenderBuffer;
            public CommandBuffer lightLegacyBuffer;

            public CommandBuffer screenBlurBuffer;
            public CommandBuffer screenBlurBuffer2;
            public CommandBuffer waterGbufferBuffer;
            public CommandBuffer waterDepthBuffer;

            public CommandBuffer occlusionVolumeBuffer;
            public CommandBuffer buildingMaskBuffer;
            public CommandBuffer irradianceVolumeBuffer;

            /// <summary>
            /// Static, so every constructor rewrites the same IDs; the values do not depend on the
            /// camera.
            /// </summary>
            private static int shNormalsID;
            public static int shBlurTempID;

            //======================
            //End Command Buffers
            //======================

            static readonly CameraEvent terrainDepthPrepass = CameraEvent.BeforeGBuffer;
            /// <summary>
            /// Decals, water depth, occlusion and irradiance all run before reflections, after the
            /// G-buffer is filled. Light lists are generated after reflections and applied after
            /// lighting. The blurs run after opaque image effects and after the final pass.
            /// </summary>
            static readonly CameraEvent deferredDecalsEvent = CameraEvent.BeforeReflections;
            static readonly CameraEvent lightInstancingEvent = CameraEvent.AfterLighting;
            static readonly CameraEvent lightListGenerateEvent = CameraEvent.AfterReflections;
            static readonly CameraEvent lightListRenderEvent = CameraEvent.AfterLighting;
            static readonly CameraEvent lightLegacyEvent = CameraEvent.AfterLighting;
            static readonly CameraEvent screenBlurEvent = CameraEvent.AfterFinalPass;
            static readonly CameraEvent screenBlur2Event = CameraEvent.AfterImageEffectsOpaque;
            static readonly CameraEvent waterGbufferEvent = CameraEvent.AfterFinalPass; 
            static readonly CameraEvent waterDepthEvent = CameraEvent.BeforeReflections;
            static readonly CameraEvent uiEvent = CameraEvent.AfterForwardAlpha;
            static readonly CameraEvent occlusionVolumeEvent = CameraEvent.BeforeReflections;
            static readonly CameraEvent buildingMaskEvent = CameraEvent.BeforeGBuffer;
            static readonly CameraEvent irradianceEvent = CameraEvent.BeforeReflections;

            /// <summary>
            /// Decals render into GBuffer0–2 and the camera target as multiple render targets, with
            /// the camera's depth attached for testing.
            /// </summary>
            static readonly RenderTargetIdentifier[] deferredDecalsTarget =
            {
                BuiltinRenderTextureType.GBuffer0,
                BuiltinRenderTextureType.GBuffer1,
                BuiltinRenderTextureType.GBuffer2,
                BuiltinRenderTextureType.CameraTarget,
            };

            /// <summary>
            /// Water SSR data goes into the normal/specular G-buffer planes and the reflections
            /// target.
            /// </summary>
            internal static readonly RenderTargetIdentifier[] waterTarget =
            {
                BuiltinRenderTextureType.GBuffer1,
                BuiltinRenderTextureType.GBuffer2,
                BuiltinRenderTextureType.Reflections,
            };

            /// <summary>
            /// Each buffer name starts with the camera name so the buffers can be told apart per
            /// camera when inspecting a frame.
            /// </summary>
            public CustomCommandBuffers(Camera camera)
            {
                this.camera = camera;

                depthPrePassBuffer = new CommandBuffer();
                depthPrePassBuffer.name = camera.name + " :: Terrain Depth Prepass Buffer";

                deferredDecalsBuffer = new CommandBuffer();
                deferredDecalsBuffer.name = camera.name + " :: Deferred Decals Buffer";

                lightLegacyBuffer = new CommandBuffer();
                lightLegacyBuffer.name = camera.name + " :: Legacy Light Buffer";

                lightInstancingBuffer = new CommandBuffer();
                lightInstancingBuffer.name = camera.name + " :: Light Instancing Buffer";

                lightListGenerateBuffer = new CommandBuffer();
                lightListGenerateBuffer.name = camera.name + " :: Light List Generation Buffer";

                lightListRenderBuffer = new CommandBuffer();
                lightListRenderBuffer.name = camera.name + " :: Light List Render Buffer";

                screenBlurBuffer = new CommandBuffer();
                screenBlurBuffer.name = camera.name + " :: Screen Blur Buffer";

                screenBlurBuffer2 = new CommandBuffer();
                screenBlurBuffer2.name = camera.name + " :: Screen Blur Buffer 2";

                waterDepthBuffer = new CommandBuffer();
                waterDepthBuffer.name = camera.name + " :: Water Depth Buffer";

                waterGbufferBuffer = new CommandBuffer();
                waterGbufferBuffer.name = camera.name + " :: Water GBuffer Buffer";

                occlusionVolumeBuffer = new CommandBuffer();
                occlusionVolumeBuffer.name = camera.name + " :: Occlusion Volume Buffer";

                buildingMaskBuffer = new CommandBuffer();
                buildingMaskBuffer.name = camera.name + " :: Camera Mask Buffer";

                irradianceVolumeBuffer = new CommandBuffer();
                irradianceVolumeBuffer.name = camera.name + " :: Radiance Volume Buffer";

                shNormalsID = Shader.PropertyToID("_NormalsCopy");
                shBlurTempID = Shader.PropertyToID("_BlurTemp");
            }

            /// <summary>
            /// Empties every buffer and then records the fixed preambles that later per-frame draws
            /// depend on, so it must run before DrawDecals and AddWater each frame. The decal
            /// buffer copies GBuffer2 into _NormalsCopy before binding GBuffer2 as a target, so
            /// decal shaders can read the normals they overwrite.
            /// </summary>
            public void Clear()
            {
                depthPrePassBuffer.Clear();
                deferredDecalsBuffer.Clear();
                lightLegacyBuffer.Clear();
                lightInstancingBuffer.Clear();
                lightListGenerateBuffer.Clear();
                lightListRenderBuffer.Clear();
                screenBlurBuffer.Clear();
                screenBlurBuffer2.Clear();
                waterGbufferBuffer.Clear();
                waterDepthBuffer.Clear();
                occlusionVolumeBuffer.Clear();
                buildingMaskBuffer.Clear();
                irradianceVolumeBuffer.Clear();

                // Dividing by 1 keeps the copy at the camera's full pixel size; the 10-10-10-2
                // format matches a normals G-buffer plane.
                deferredDecalsBuffer.GetTemporaryRT(shNormalsID, camera.pixelWidth / 1, camera.pixelHeight / 1, 0, FilterMode.Bilinear, RenderTextureFormat.ARGB2101010, RenderTextureReadWrite.Linear);
                deferredDecalsBuffer.Blit(BuiltinRenderTextureType.GBuffer2, shNormalsID);
                deferredDecalsBuffer.SetRenderTarget(deferredDecalsTarget, BuiltinRenderTextureType.CameraTarget);

                // Width and height of -1 mean camera pixel size; the resolved depth is copied into
                // a float texture that AddWater then draws water depth into.
                waterDepthBuffer.GetTemporaryRT(Uniforms._CameraDepthTexture2, -1, -1, 0, FilterMode.Bilinear, RenderTextureFormat.RFloat, RenderTextureReadWrite.Linear);
                waterDepthBuffer.Blit(BuiltinRenderTextureType.ResolvedDepth, Uniforms._CameraDepthTexture2);

                waterGbufferBuffer.SetRenderTarget(waterTarget, BuiltinRenderTextureType.CameraTarget);

                occlusionVolumeBuffer.SetRenderTarget(BuiltinRenderTextureType.GBuffer0, BuiltinRenderTextureType.CameraTarget);
            }

            /// <summary>
            /// The decal and depth-aware blur buffers are attached for every camera. The other
            /// scene buffers are attached for non-simGame cameras, and only blur and water for a
            /// simGame or rendererless scene-view camera. The UI buffer is attached only for
            /// playing game cameras, and lighting gets either the three clustered buffers or the
            /// legacy buffer.
            /// </summary>
            public void Attach()
            {
                if (attached)
                {
                    return;
                }
                // The renderer is looked up on the camera itself, so a camera without
                // BTCustomRenderer counts as non-simGame-less and takes the scene-view or plain
                // branch.
                BTCustomRenderer customRenderer = camera.GetComponent<BTCustomRenderer>();
                attached = true;
                // Asks Unity to clear stencil after the lighting pass.
                camera.clearStencilAfterLightingPass = true;
                camera.AddCommandBuffer(deferredDecalsEvent, deferredDecalsBuffer);
                if (customRenderer != null && !customRenderer.simGame)
                {
                    camera.AddCommandBuffer(screenBlurEvent, screenBlurBuffer);
                    camera.AddCommandBuffer(terrainDepthPrepass, depthPrePassBuffer);
                    camera.AddCommandBuffer(waterGbufferEvent, waterGbufferBuffer);
                    camera.AddCommandBuffer(waterDepthEvent, waterDepthBuffer);

                    camera.AddCommandBuffer(occlusionVolumeEvent, occlusionVolumeBuffer);
                    camera.AddCommandBuffer(buildingMaskEvent, buildingMaskBuffer);
                    camera.AddCommandBuffer(irradianceEvent, irradianceVolumeBuffer);
                }
                else if (camera.cameraType == CameraType.SceneView)
                {
                    camera.AddCommandBuffer(screenBlurEvent, screenBlurBuffer);
                    camera.AddCommandBuffer(waterGbufferEvent, waterGbufferBuffer);
                    camera.AddCommandBuffer(waterDepthEvent, waterDepthBuffer);
                }
                camera.AddCommandBuffer(screenBlur2Event, screenBlurBuffer2);
                if (camera.cameraType == CameraType.Game && Application.isPlaying && customRenderer != null && !customRenderer.simGame)
                {
                    camera.AddCommandBuffer(uiEvent, LazySingletonBehavior<ElementManager>.Instance.uiCommandBuffer);
                }
                if (camera.cameraType == CameraType.Game && customRenderer != null && customRenderer.UseClusteredLighting())
                {
                    camera.AddCommandBuffer(lightInstancingEvent, lightInstancingBuffer);
                    camera.AddCommandBuffer(lightListGenerateEvent, lightListGenerateBuffer);
                    camera.AddCommandBuffer(lightListRenderEvent, lightListRenderBuffer);
                }
                else
                {
                    camera.AddCommandBuffer(lightLegacyEvent, lightLegacyBuffer);
                }
            }

            /// <summary>
            /// Removes the buffers that Attach may have added. The caller's isSimgame decides
            /// whether the UI buffer is removed, and the lighting branch re-evaluates
            /// UseClusteredLighting at this moment.
            /// </summary>
            public void Detach(bool isSimgame)
            {
                if (!attached)
                {
                    return;
                }
                // Marked detached before the camera check, so a set whose camera was destroyed
                // will not try again.
                attached = false;

                // Unity's overloaded bool test: a destroyed camera reads as false, even though the
                // C# reference is still set.
                if (!camera)
                    return;

                camera.RemoveCommandBuffer(deferredDecalsEvent, deferredDecalsBuffer);
                camera.RemoveCommandBuffer(screenBlurEvent, screenBlurBuffer);
                camera.RemoveCommandBuffer(screenBlur2Event, screenBlurBuffer2);
                camera.RemoveCommandBuffer(terrainDepthPrepass, depthPrePassBuffer);
                camera.RemoveCommandBuffer(waterGbufferEvent, waterGbufferBuffer);
                camera.RemoveCommandBuffer(waterDepthEvent, waterDepthBuffer);
                camera.RemoveCommandBuffer(occlusionVolumeEvent, occlusionVolumeBuffer);
                camera.RemoveCommandBuffer(buildingMaskEvent, buildingMaskBuffer);
                camera.RemoveCommandBuffer(irradianceEvent, irradianceVolumeBuffer);

                if (camera.cameraType == CameraType.Game && Application.isPlaying && !isSimgame && LazySingletonBehavior<ElementManager>.Instance.HasCommandBuffer)
                {
                    camera.RemoveCommandBuffer(uiEvent, LazySingletonBehavior<ElementManager>.Instance.uiCommandBuffer);
                }

                BTCustomRenderer customRenderer = camera.GetComponent<BTCustomRenderer>();
                if (camera.cameraType == CameraType.Game && customRenderer != null && customRenderer.UseClusteredLighting())
                {
                    camera.RemoveCommandBuffer(lightInstancingEvent, lightInstancingBuffer);
                    camera.RemoveCommandBuffer(lightListGenerateEvent, lightListGenerateBuffer);
                    camera.RemoveCommandBuffer(lightListRenderEvent, lightListRenderBuffer);
                }
                else
                {
                    camera.RemoveCommandBuffer(lightLegacyEvent, lightLegacyBuffer);
                }
            }
        }

        /// <summary>
        /// Static, so one map is shared by every BTCustomRenderer. Disabling any one instance
        /// detaches and forgets every camera's buffers.
        /// </summary>
        static Dictionary<Camera, CustomCommandBuffers> _customBufferMap;

        static Dictionary<Camera, CustomCommandBuffers> customBufferMap
        {
            get
            {
                if (_customBufferMap == null)
                    _customBufferMap = new Dictionary<Camera, CustomCommandBuffers>();

                return _customBufferMap;
            }
        }

        /// <summary>
        /// Returns the camera's existing set or creates and attaches a new one; it returns null
        /// only when the camera is null.
        /// </summary>
        CustomCommandBuffers UseCamera(Camera camera)
        {
            CustomCommandBuffers customBuffers = null;
            if (!customBufferMap.TryGetValue(camera, out customBuffers))
            {
                customBuffers = AddBuffersForCamera(camera);
            }
            return customBuffers;
        }

        /// <summary>
        /// Attach is called even for a set that is already stored, which is harmless because of its
        /// attached guard.
        /// </summary>
        CustomCommandBuffers AddBuffersForCamera(Camera camera)
        {
            if (camera == null)
            {
                return null;
            }

            CustomCommandBuffers customBuffers;
            if (!customBufferMap.TryGetValue(camera, out customBuffers))
            {
                customBuffers = new CustomCommandBuffers(camera);
                customBufferMap.Add(camera, customBuffers);
            }
            customBuffers.Attach();
            return customBuffers;
        }

        void ClearBuffers(Camera camera)
        {
            CustomCommandBuffers customBuffers = UseCamera(camera);
            if (customBuffers != null)
            {
                customBuffers.Clear();
            }
        }

        /// <summary>
        /// Only forgets the sets. OnDisable detaches them first so no camera is left holding these
        /// buffers.
        /// </summary>
        void DestroyBuffers()
        {
            customBufferMap.Clear();
        }

        /// <summary>
        /// Clustered lighting needs compute shader support, a non-portrait camera and a non-Linux
        /// OS; in the editor it also needs useClusteredEditor.
        /// </summary>
        public bool UseClusteredLighting()
        {
            return SystemInfo.supportsComputeShaders && !portraitCam && SystemInfo.operatingSystemFamily != OperatingSystemFamily.Linux && UseClusteredEditor;
        }
#endregion

        /// <summary>
        /// Adds water gbuffer and depth injection.
        /// </summary>
        public void AddWater(Camera camera, Renderer waterRenderer, Material waterInjectionMaterial)
        {
            // Draws added here last only until the next ClearBuffers, so a caller has to add them
            // again every frame after OnPreCull's clear. Pass 1 writes water depth into the depth
            // copy made in Clear, pass 2 writes into GBuffer1, and pass 0 adds SSR data only when
            // SSR is on.
            CustomCommandBuffers customBuffers = UseCamera(camera);
            if (customBuffers == null) {
                return;
            }
            CommandBuffer cameraBuffer = customBuffers.waterDepthBuffer;
            cameraBuffer.SetRenderTarget(Uniforms._CameraDepthTexture2, BuiltinRenderTextureType.CameraTarget);
            cameraBuffer.DrawRenderer(waterRenderer, waterInjectionMaterial, 0, 1);

            cameraBuffer.SetRenderTarget(BuiltinRenderTextureType.GBuffer1, BuiltinRenderTextureType.CameraTarget);

            cameraBuffer.DrawRenderer(waterRenderer, waterInjectionMaterial, 0, 2);

            if (postProcessStack.useSSR)
            {
                customBuffers.waterGbufferBuffer.DrawRenderer(waterRenderer, waterInjectionMaterial, 0, 0);
            }
        }

        void DrawOcclusion(Camera camera)
        {
        }

        /// <summary>
        /// Cleared in OnDisable and set by SetAllQualitySettings, so quality and particle scaling
        /// are applied once per enable.
        /// </summary>
        bool qualitySet = false;

        /// <summary>
        /// Renders pass 0 of the volume's material from the camera target into a screen-size R8
        /// mask, then composites it back onto the target with pass 1. Nothing is recorded when no
        /// IrradianceVolume exists.
        /// </summary>
        void DrawIrradiance(Camera camera)
        {
            if (!IrradianceVolume.HasInstance)
            {
                return;
            }

            CustomCommandBuffers customBuffers = UseCamera(camera);

            if (customBuffers == null)
                return;

            IrradianceVolume.Instance.CheckTextures();

            CommandBuffer irrBuffer = customBuffers.irradianceVolumeBuffer;
            irrBuffer.GetTemporaryRT(Uniforms._BT_IrradianceMask, -1, -1, 0, FilterMode.Bilinear, RenderTextureFormat.R8, RenderTextureReadWrite.Linear, 1);
            irrBuffer.Blit(BuiltinRenderTextureType.CameraTarget, Uniforms._BT_IrradianceMask, IrradianceVolume.Instance.IrradianceMaterial, 0);
            irrBuffer.Blit(Uniforms._BT_IrradianceMask, BuiltinRenderTextureType.CameraTarget, IrradianceVolume.Instance.IrradianceMaterial, 1);
        }

        /// <summary>
        /// Builds a screen-size R8 mask cleared to zero and draws each destructible building in the
        /// wipe list with its shared material. GetTemporaryRT also exposes the mask to later passes
        /// as the global _BT_DestructionMask. Nothing is recorded when the list is null or empty.
        /// </summary>
        void DrawBuildingMask(Camera camera)
        {
            if (DestructibleUrbanBuilding.WipeList == null || DestructibleUrbanBuilding.WipeList.Count == 0)
                return;

            CustomCommandBuffers customBuffers = UseCamera(camera);

            if (customBuffers == null)
                return;

            CommandBuffer decalBuffer = customBuffers.buildingMaskBuffer;
            decalBuffer.GetTemporaryRT(Uniforms._BT_DestructionMask, -1, -1, 0, FilterMode.Bilinear, RenderTextureFormat.R8, RenderTextureReadWrite.Linear, 1);
            decalBuffer.SetRenderTarget(Uniforms._BT_DestructionMask);
            decalBuffer.ClearRenderTarget(false, true, new Color(0, 0, 0, 0));

            for (int i = 0; i < DestructibleUrbanBuilding.WipeList.Count; i++)
            {
                decalBuffer.DrawRenderer(DestructibleUrbanBuilding.WipeList[i], DestructibleUrbanBuilding.WipeList[i].sharedMaterial);
            }
        }

        /// <summary>
        /// Appends this frame's decal draws after Clear's normal-copy preamble. The urban flag
        /// comes from the terrain's biome skin and selects the footstep material and scale.
        /// </summary>
        void DrawDecals(Camera camera)
        {
            CustomCommandBuffers customBuffers = UseCamera(camera);

            if (customBuffers == null)
                return;

            bool urban = false;
            if (terrainGenerator != null && terrainGenerator.biome.biomeSkin == Biome.BIOMESKIN.urbanHighTech)
            {
                urban = true;
            }

            CommandBuffer decalBuffer = customBuffers.deferredDecalsBuffer;
            if (!skipDecals)
            {
                BTDecal.DecalController.ProcessCommandBuffer(decalBuffer, camera);
            }

            // Footsteps and scorches are instanced draws of the full decal mesh, made only while
            // playing with effects quality above 0. Urban footsteps are drawn at scale 2, others
            // at 1.
            if (Application.isPlaying && effectsQuality > 0)
            {
                int footstepCount;
                Matrix4x4[] footstepMatricies = FootstepManager.Instance.ProcessFootsteps(out footstepCount, urban);
                Material footMat = urban ? FootstepManager.Instance.urbanFootstepMaterial : FootstepManager.Instance.footstepMaterial;
                decalBuffer.SetGlobalFloat(Uniforms._FootstepScale, urban ? 2f : 1f);
                decalBuffer.DrawMeshInstanced(BTDecal.DecalMesh.DecalMeshFull, 0, footMat, 0, footstepMatricies, footstepCount);

                int scorchCount;
                Matrix4x4[] scorchMatricies = FootstepManager.Instance.ProcessScorches(out scorchCount);
                decalBuffer.DrawMeshInstanced(BTDecal.DecalMesh.DecalMeshFull, 0, FootstepManager.Instance.scorchMaterial, 0, scorchMatricies, scorchCount);
            }
        }

        /// <summary>
        /// Legacy path: BTLightController records its light draws into this camera's legacy buffer.
        /// </summary>
        void DrawLightsLegacy(Camera camera)
        {
            CustomCommandBuffers customBuffers = UseCamera(camera);

            if (customBuffers == null)
                return;

            BTLightController.ProcessCommandBufferLegacy(customBuffers.lightLegacyBuffer, camera, tonemapper.simGame, portraitCam, lightDistance, lightTransition);
        }

        /// <summary>
        /// Expands an indexed mesh into one float4 position per index, so the buffer can be read
        /// without an index buffer. Each point is rotated a quarter turn about Y: (x, y, z) becomes
        /// (z, y, -x, 1), e.g. (1, 0, 0) becomes (0, 0, -1, 1). A null mesh leaves meshBuffer
        /// unchanged.
        /// </summary>
        static void CreateMeshBuffer(Mesh mesh, ref ComputeBuffer meshBuffer)
        {
            if (mesh == null)
                return;

            int[] indices = mesh.GetIndices(0);

            Vector3[] posArray = mesh.vertices;
            Vector4[] posOut = new Vector4[indices.Length];

            for (int i = 0; i < posOut.Length; i++)
            {
                Vector3 pos = posArray[indices[i]];
                posOut[i] = new Vector4(pos.z, pos.y, -pos.x, 1f);
            }

            meshBuffer = new ComputeBuffer(indices.Length, 16);
            meshBuffer.SetData(posOut);
        }

        public Mesh sphereMesh;
        public Mesh coneMesh;
        public Mesh cubeMesh;
        public Texture2D preIntegratedSSS;
        public Texture2D skinTransmission;

        /// <summary>
        /// Recreates the tile texture when it is missing, lost, or its width or height changed.
        /// Volume depth is not compared, so callers must keep passing numClusters. It has random
        /// write so the compute kernel can write it, and point filtering because its texels are
        /// integer entries.
        /// </summary>
        void CreateTileRT(int width, int height, int depth)
        {
            if (tileEntries == null || !tileEntries.IsCreated() || tileEntries.width != width || tileEntries.height != height)
            {
                DestroyImmediate(tileEntries);
                tileEntries = new RenderTexture(width, height, 0, RenderTextureFormat.ARGBInt, RenderTextureReadWrite.Linear);
                tileEntries.dimension = TextureDimension.Tex3D;
                tileEntries.volumeDepth = depth;
                tileEntries.wrapMode = TextureWrapMode.Clamp;
                tileEntries.filterMode = FilterMode.Point;
                tileEntries.useMipMap = false;
                tileEntries.enableRandomWrite = true;
                tileEntries.Create();
            }
            Shader.SetGlobalTexture(Uniforms._BT_ListEntries, tileEntries);
        }

        /// <summary>
        /// Records two half-resolution separable blurs, e.g. 960×540 for a 1920×1080 camera. Each
        /// copies the camera target into _BT_BlurTexture, blurs vertically into _BlurTemp and
        /// horizontally back. The result stays in _BT_BlurTexture as a global, and only the
        /// temporary is released.
        /// </summary>
        void ProcessBlurBuffer(Camera currentCamera)
        {
            CustomCommandBuffers customBuffers = UseCamera(currentCamera);

            if (customBuffers == null)
                return;

            CommandBuffer commandBuffer = customBuffers.screenBlurBuffer;
            // Resolves to the same ID as CustomCommandBuffers.shBlurTempID.
            int secondaryBlurBuffer = Shader.PropertyToID("_BlurTemp");
            commandBuffer.GetTemporaryRT(Uniforms._BT_BlurTexture, currentCamera.pixelWidth / 2, currentCamera.pixelHeight / 2, 0, FilterMode.Bilinear, RenderTextureFormat.RGB111110Float, RenderTextureReadWrite.Linear);
            commandBuffer.GetTemporaryRT(secondaryBlurBuffer, currentCamera.pixelWidth / 2, currentCamera.pixelHeight / 2, 0, FilterMode.Bilinear, RenderTextureFormat.RGB111110Float, RenderTextureReadWrite.Linear);
            commandBuffer.Blit(BuiltinRenderTextureType.CameraTarget, Uniforms._BT_BlurTexture);

            commandBuffer.SetGlobalVector("_Direction", new Vector4(0f, 1f, 0f, 0f));
            commandBuffer.SetGlobalFloat("_BlurSize", 1f);
            commandBuffer.Blit(Uniforms._BT_BlurTexture, secondaryBlurBuffer, blurMaterial, 0);

            commandBuffer.SetGlobalVector("_Direction", new Vector4(1f, 0f, 0f, 0f));
            commandBuffer.Blit(secondaryBlurBuffer, Uniforms._BT_BlurTexture, blurMaterial, 0);

            commandBuffer.ReleaseTemporaryRT(secondaryBlurBuffer);

            // The second blur runs after opaque image effects and turns on the _DEPTHAWARE keyword
            // before its passes.
            CommandBuffer screenBlurBuffer2 = customBuffers.screenBlurBuffer2;
            screenBlurBuffer2.GetTemporaryRT(Uniforms._BT_BlurTexture, currentCamera.pixelWidth / 2, currentCamera.pixelHeight / 2, 0, FilterMode.Bilinear, RenderTextureFormat.RGB111110Float, RenderTextureReadWrite.Linear);
            screenBlurBuffer2.GetTemporaryRT(secondaryBlurBuffer, currentCamera.pixelWidth / 2, currentCamera.pixelHeight / 2, 0, FilterMode.Bilinear, RenderTextureFormat.RGB111110Float, RenderTextureReadWrite.Linear);
            screenBlurBuffer2.Blit(BuiltinRenderTextureType.CameraTarget, Uniforms._BT_BlurTexture);

            screenBlurBuffer2.SetGlobalVector("_Direction", new Vector4(0f, 1f, 0f, 0f));
            screenBlurBuffer2.SetGlobalFloat("_BlurSize", 1f);
            screenBlurBuffer2.EnableShaderKeyword("_DEPTHAWARE");
            screenBlurBuffer2.Blit(Uniforms._BT_BlurTexture, secondaryBlurBuffer, blurMaterial, 0);

            screenBlurBuffer2.SetGlobalVector("_Direction", new Vector4(1f, 0f, 0f, 0f));
            screenBlurBuffer2.Blit(secondaryBlurBuffer, Uniforms._BT_BlurTexture, blurMaterial, 0);

            screenBlurBuffer2.ReleaseTemporaryRT(secondaryBlurBuffer);
        }


        /// <summary>
        /// Static scratch values reused by SetSHCoefficients; shSample is only used for the first
        /// probe query.
        /// </summary>
        static Vector4[] coeff = new Vector4[7];
        static SphericalHarmonicsL2 sh = new SphericalHarmonicsL2();
        static Vector3 shSample = new Vector3(0, 10, 0);

        /// <summary>
        /// Uploads every wind zone's position and property vectors plus the zone count as global
        /// shader values.
        /// </summary>
        private void SetWindZoneBuffers()
        {
            Vector4[] zonePositions, zoneProps;

            BTWindZone.BTWindZoneController.GetZones(out zonePositions, out zoneProps);

            Shader.SetGlobalVectorArray("_BT_WindZonePos", zonePositions);
            Shader.SetGlobalVectorArray("_BT_WindZoneProps", zoneProps);
            Shader.SetGlobalFloat("_BT_WindZoneCount", BTWindZone.BTWindZoneController.NumZones);
        }

        /// <summary>
        /// Averages the light probes over an 8×8 grid and publishes the result as the BT_SH*
        /// globals. It returns early when there is no active terrain.
        /// </summary>
        public void SetSHCoefficients()
        {
            if (Terrain.activeTerrain == null)
                return;

            if (coeff == null)
            {
                coeff = new Vector4[7];
            }    

            // The probe sampled here is discarded by the Clear below; accumulation starts from
            // zero.
            LightProbes.GetInterpolatedProbe(shSample, null, out sh);
            sh.Clear();
            SphericalHarmonicsL2 shTemp;
            // 1/8 is exact in float, so each loop runs exactly 8 times, giving world X/Z from
            // -1024 to 768 in 256-unit steps (0.875 × 2048 − 1024 = 768). Each sample is taken 10
            // units above the terrain height and weighted 1/64.
            for (float x = 0f; x < 1.0f; x += 1f / 8f)
            {
                for (float z = 0f; z < 1.0f; z += 1f / 8f)
                {
                    Vector3 startPos = new Vector3(x * 2048f - 1024f, 0f, z * 2048f - 1024f);
                    startPos.y = Terrain.activeTerrain.SampleHeight(startPos) + 10f;
                    LightProbes.GetInterpolatedProbe(startPos, null, out shTemp);

                    sh += shTemp * (1f / 64f);
                }
            }

            //Coefficients
            for (int i = 0; i < 3; i++)
            {
                // Packs the nine coefficients per colour into seven vectors in the same layout as
                // Unity's unity_SHAr…unity_SHC: linear terms with the constant minus the sixth
                // quadratic term, then the quadratic terms with that term tripled, and finally the
                // last quadratic term for R, G and B.
                coeff[i][0] = sh[i, 3];
                coeff[i][1] = sh[i, 1];
                coeff[i][2] = sh[i, 2];
                coeff[i][3] = sh[i, 0] - sh[i, 6];

                coeff[i + 3][0] = sh[i, 4];
                coeff[i + 3][1] = sh[i, 5];
                coeff[i + 3][2] = 3.0f * sh[i, 6];
                coeff[i + 3][3] = sh[i, 7];
            }

            coeff[6][0] = sh[0, 8];
            coeff[6][1] = sh[1, 8];
            coeff[6][2] = sh[2, 8];
            coeff[6][3] = 1f;

            Shader.SetGlobalVector("BT_SHAr", coeff[0]);
            Shader.SetGlobalVector("BT_SHAg", coeff[1]);
            Shader.SetGlobalVector("BT_SHAb", coeff[2]);
            Shader.SetGlobalVector("BT_SHBr", coeff[3]);
            Shader.SetGlobalVector("BT_SHBg", coeff[4]);
            Shader.SetGlobalVector("BT_SHBb", coeff[5]);
            Shader.SetGlobalVector("BT_SHC", coeff[6]);
        }

        public float lightPositionThreshold = 0.01f;
        public float lightRotationThreshold = 0.01f;
        public float lightIntensityThreshold = 1f;
        /// <summary>
        /// OnPreCull blends _C from exponentialCLow toward exponentialC as the sun rises above the
        /// horizon, or uses exponentialC alone when there is no MoodController.
        /// </summary>
        public float exponentialC = 80;
        public float exponentialCLow = 10;
        public float poissonRange = 700f;

        /// <summary>
        /// Uploaded each clustered frame as _BT_PreviousVP; it is not saved with the component.
        /// </summary>
        [NonSerialized]
        Matrix4x4 previousVP = Matrix4x4.zero;

        public float shadowBlur = 1f;
        public int volumeResolution = 64;

        /// <summary>
        /// Flags decals to be skipped on macOS when the GPU name matches one specific model.
        /// </summary>
        void Awake()
        {
            renderingStarted = false;
            skipDecals = SystemInfo.operatingSystemFamily == OperatingSystemFamily.MacOSX && SystemInfo.graphicsDeviceName.Contains("GeForce GT 755M");
        }

        /// <summary>
        /// Linear remap: Remap(5, 0, 10, 100, 200) = 150. Equal low1 and high1 divide by zero,
        /// which gives infinity or NaN in float maths rather than an exception.
        /// </summary>
        public static float Remap(float value, float low1, float high1, float low2, float high2)
        {
            return low2 + (value - low1) * (high2 - low2) / (high1 - low1);
        }
        
        void OnEnable()
        {
            renderingStarted = false;
            // Lighting quality later sets the tier again, to Tier2 at level 0.
            Graphics.activeTier = GraphicsTier.Tier3;
            thisCamera.opaqueSortMode = cameraSortMode;
            if (!portraitCam && !simGame && btSunlight != null)
            {
                // Sunlight command buffers are skipped when no graphics device exists, as in
                // headless runs.
                if (SystemInfo.graphicsDeviceType != GraphicsDeviceType.Null)
                {
                    btSunlight.AddCommandBuffers();
                }
            }
        }

        public void SetReadWriteTargets(bool clear)
        {

        }

        /// <summary>
        /// Public entry point so other code can run the per-frame setup without Unity's camera
        /// callback.
        /// </summary>
        public void FirePreCull()
        {
            OnPreCull();
        }

        /// <summary>
        /// Per-frame setup, in this order: global textures and keywords, one-time quality, clearing
        /// this camera's buffers, SH and wind, tile counts, then recording every pass. The
        /// clustered light setup comes last and only for this component's own clustered game
        /// camera.
        /// </summary>
        private void OnPreCull()
        {
            if (paused)
            {
                return;
            }

            if (portraitCam)
            {
                Shader.EnableKeyword("_PORTRAITCAM");
            }
            else
            {
                Shader.DisableKeyword("_PORTRAITCAM");
            }

            // Camera.current is the camera being rendered, which may be a scene-view camera;
            // outside a render callback it falls back to this GameObject's camera.
            Camera currentCamera = (Camera.current != null) ? Camera.current : GetComponent<Camera>();

            // Re-records the sun's screen-space buffer to copy the active target into an R8
            // _ScreenSpaceShadowmap.
            if (!simGame && !portraitCam && btSunlight != null)
            {
                btSunlight.screenSpaceBuffer.Clear();
                btSunlight.screenSpaceBuffer.GetTemporaryRT(Uniforms._ScreenSpaceShadowmap, -1, -1, 0, FilterMode.Bilinear, RenderTextureFormat.R8, RenderTextureReadWrite.Linear);
                btSunlight.screenSpaceBuffer.Blit(BuiltinRenderTextureType.CurrentActive, Uniforms._ScreenSpaceShadowmap);
            }

            Shader.SetGlobalTexture("_ShadowDummyTex", dummyTex);

            if (brokenWindowNormal != null)
            {
                Shader.SetGlobalTexture(Uniforms._BT_BrokenWindowNormal, brokenWindowNormal);
            }

            if (emissiveStaccatoLUT != null)
            {
                Shader.SetGlobalTexture(Uniforms._BT_EmissiveStaccatoLUT, emissiveStaccatoLUT);
            }

            // Quality is applied before the particle scaling below, because SetVFXMultiplier reads
            // the effectsQuality that SetEffectsQuality stores.
            if (!qualitySet)
            {
                SetAllQualitySettings(AdvancedGraphicsSettings.UseBuiltInSettings);

                //Reduce amount of particles by half, unless effects quality is on at level 3
                if (Application.isPlaying)
                {
                    // Each direct child of Parent_FX is scaled with its whole subtree;
                    // particleList stops a child from being scaled twice.
                    GameObject VFXParentObject = GameObject.Find("Parent_FX");

                    if (VFXParentObject != null)
                    {
                        for (int i = 0; i < VFXParentObject.transform.childCount; i++)
                        {
                            SetVFXMultiplier(VFXParentObject.transform.GetChild(i).gameObject);
                        }
                    }

                    //Atmospheric Particles
                    GameObject structureObject = GameObject.Find("Parent_Structures");

                    if (structureObject != null)
                    {
                        // This local array hides the static particleList field. Each system found
                        // under Parent_Structures is scaled through its own GameObject.
                        ParticleSystem[] particleList = structureObject.GetComponentsInChildren<ParticleSystem>();
                        foreach (ParticleSystem p in particleList)
                        {
                            SetVFXMultiplier(p);
                        }
                    }
                }
            }

            // Runs every frame after quality setup, so on macOS portrait cameras the low lighting
            // keywords override whatever SetLightingQuality chose.
            if (portraitCam && SystemInfo.operatingSystemFamily == OperatingSystemFamily.MacOSX)
            {
                Shader.DisableKeyword("_LIGHTQUAL_HIGH");
                Shader.DisableKeyword("_LIGHTQUAL_MED");
                Shader.EnableKeyword("_LIGHTQUAL_LOW");
            }

            if (preIntegratedSSS)
            {
                Shader.SetGlobalTexture(Uniforms._BT_PreIntegratedSSS, preIntegratedSSS);
            }

            if (skinTransmission)
            {
                Shader.SetGlobalTexture(Uniforms._BT_SkinTransmission, skinTransmission);
            }

            if (Application.isPlaying && currentCamera.cameraType == CameraType.Game)
            {
                if (CameraFadeManager.HasInstance)
                {
                    CameraFadeManager.Instance.UpdateBuildingFades(currentCamera);
                }
            }

            //Clear instance buffers (for now)
            ClearBuffers(currentCamera);

            // In a player the SH average is computed only on the first frame after start or
            // enable; in the editor it is recomputed every frame.
            if (!renderingStarted || Application.isEditor)
            {
                SetSHCoefficients();
            }

            renderingStarted = true;

            SetWindZoneBuffers();

            //Standard shader uniforms
            Shader.SetGlobalTexture("_BlueNoise2D", blueNoise2D);
            // _ScreenSize is (width, height, 1/width, 1/height), e.g. (1920, 1080, 0.00052,
            // 0.00093).
            Shader.SetGlobalVector("_ScreenSize", new Vector4(currentCamera.pixelWidth, currentCamera.pixelHeight, 1f / currentCamera.pixelWidth, 1f / currentCamera.pixelHeight));
            if (tempLUT != null)
            {
                Shader.SetGlobalTexture("_ColorTempLUT", tempLUT);
            }
            
            //Clustered lighting uniforms
            tilesWidth = Mathf.CeilToInt(currentCamera.pixelWidth / (float)tileSize);
            // Tile counts must be set before the draw calls below and the clustered setup, which
            // size their targets from them.
            tilesHeight = Mathf.CeilToInt(currentCamera.pixelHeight / (float)tileSize);

            //Draw command buffers for the given camera
            CustomCommandBuffers customBuffers = UseCamera(currentCamera);

            // Pass order only affects recording order inside shared buffers; each buffer runs at
            // its own camera event.
            if (customBuffers != null)
            {
                DrawBuildingMask(currentCamera);

                DrawOcclusion(currentCamera);

                DrawDecals(currentCamera);

                DrawIrradiance(currentCamera);

                ProcessBlurBuffer(currentCamera);

                // This tests this component's camera type, while the legacy draws go to the
                // current camera's buffer.
                if (!UseClusteredLighting() || thisCamera.cameraType != CameraType.Game)
                {
                    DrawLightsLegacy(currentCamera);
                }
            }

            //Code to trick an image effect into reconstructing position from depth.
            Vector3 camPoint = currentCamera.ViewportPointToRay(new Vector3(1f, 1f, 0f)).direction;
            // Turns the ray through the viewport's top-right corner into view space and scales it
            // so |z| = 1. The result holds the tangents of the half field of view, e.g. about
            // (1.026, 0.577, -1) for a 60° vertical FOV at 16:9, which shaders use to rebuild
            // positions from depth.
            camPoint = currentCamera.worldToCameraMatrix.MultiplyVector(camPoint);
            camPoint = camPoint / Mathf.Abs(camPoint.z);
            Shader.SetGlobalVector("_GlobalProjection", camPoint);

            //Update Slots
            if(Application.isPlaying)
            {
                // Rebuilds the UI element command buffer that Attach added at the
                // AfterForwardAlpha event.
                LazySingletonBehavior<ElementManager>.Instance.RefreshCommandBuffer();
            }

            //Bail for Scene view
            if (currentCamera.cameraType == CameraType.SceneView )
            {
                return;
            }

            // Below this point the work applies only to this component's own camera when clustered
            // lighting is on.
            if (currentCamera != thisCamera || !UseClusteredLighting())
            {
                return;
            }
            
            //Clustered lighting shader uniforms
            Shader.SetGlobalMatrix("_BT_PreviousVP", previousVP);
            // GL.GetGPUProjectionMatrix with renderIntoTexture true gives the matrix in the API's
            // clip-space convention for render targets.
            Matrix4x4 viewProjection = GL.GetGPUProjectionMatrix(currentCamera.projectionMatrix, true) * currentCamera.worldToCameraMatrix;
            Shader.SetGlobalMatrix("_BT_InvVP", viewProjection.inverse);

            if (MoodController.HasInstance)
            {
                float rawSunRot = MoodController.Instance.CurrentMood.sunXRotation;
                // shadowInter rises from 0 to 1 as the sun's X rotation goes from 5 to 10 degrees,
                // and the second factor fades it out again as the rotation nears 360. At 7.5° it
                // is 0.5, so _C = lerp(10, 80, 0.5) = 45 with the defaults; at 355° the second
                // factor is 0 and _C = 10.
                float shadowInter = Mathf.Clamp01((rawSunRot - 5) / (5));
                rawSunRot = Mathf.Abs(rawSunRot - 360);
                shadowInter *= Mathf.Clamp01((rawSunRot - 5) / (5));
                Shader.SetGlobalFloat("_C", Mathf.Lerp(exponentialCLow, exponentialC, shadowInter));
            }
            else
            {
                Shader.SetGlobalFloat("_C", exponentialC);
            }
            Shader.SetGlobalFloat("_PoissonRange", poissonRange);

            if (usePoissonDisc)
            {
                Shader.EnableKeyword("_POISSON");
            }
            else
            {
                Shader.DisableKeyword("_POISSON");
            }
            
            // Already known to be true here, since the method returned earlier otherwise.
            if (UseClusteredLighting() && thisCamera.cameraType == CameraType.Game)
            {    
                //Set Grid Size and Textures
                CreateTileRT(tilesWidth, tilesHeight, numClusters); 

                Shader.SetGlobalFloat("_BTLightingTileWidth", tilesWidth);
                Shader.SetGlobalFloat("_BTLightingTileHeight", tilesHeight);
                Shader.SetGlobalFloat("_BTLightingTileSize", tileSize);
                Shader.SetGlobalFloat("_BTScreenWidth", currentCamera.pixelWidth);
                Shader.SetGlobalFloat("_BTScreenHeight", currentCamera.pixelHeight);

                //Prepare buffer arrays
                Vector4 lightCount4;
                
                BTLightController.LightSprite[] sprites;
                int spriteCount = 0;
                // GetLightArray fills cullBuffer and lightMatricies, reports light counts in
                // lightCount4 and returns the sprite list, and its array is uploaded as the light
                // environment buffer.
                lightEnvironmentBuffer.SetData(BTLightController.GetLightArray(currentCamera, tonemapper.simGame, cullBuffer, lightMatricies, out lightCount4, portraitCam, lightDistance, lightTransition, out sprites, out spriteCount));

                Shader.SetGlobalBuffer("_BT_LightBuffer", lightEnvironmentBuffer);
                Shader.SetGlobalMatrix("_BT_ViewProjection", GL.GetGPUProjectionMatrix(currentCamera.projectionMatrix, true) * currentCamera.worldToCameraMatrix);
                Shader.SetGlobalMatrix("_BT_CameraToWorld", currentCamera.cameraToWorldMatrix);

                Shader.SetGlobalFloatArray("_BT_ClusterBounds", clusterDivisions);

                // With no sprites the sprite buffer keeps its previous contents, and the sprite
                // draw below is skipped.
                if(spriteCount >0)
                {
                    lightSpriteBuffer.SetData(sprites);

                    Shader.SetGlobalBuffer("_BT_LightSpriteBuffer", lightSpriteBuffer);
                }

                if (customBuffers != null)
                {

                    // Falls back to a four-channel float format on hardware without single-channel
                    // float render textures.
                    RenderTextureFormat rFormat = SystemInfo.SupportsRenderTextureFormat(RenderTextureFormat.RFloat) ? RenderTextureFormat.RFloat : RenderTextureFormat.ARGBFloat;
                    // Tile-resolution depth target with random write enabled, filled by the depth
                    // kernel with one thread group per tile.
                    customBuffers.lightListGenerateBuffer.GetTemporaryRT(Uniforms._DepthDownsample, tilesWidth, tilesHeight, 0, FilterMode.Point, rFormat, RenderTextureReadWrite.Linear, 1, true);
                    customBuffers.lightListGenerateBuffer.SetComputeTextureParam(clusterCompute, depthKernel, "_CameraDepthTexture", BuiltinRenderTextureType.ResolvedDepth);
                    customBuffers.lightListGenerateBuffer.SetComputeTextureParam(clusterCompute, depthKernel, "_OutputDepth", Uniforms._DepthDownsample);

                    customBuffers.lightListGenerateBuffer.DispatchCompute(clusterCompute, depthKernel, tilesWidth, tilesHeight, 1);

                    // Unity's _ZBufferParams in the non-reversed form: x = 1 − far/near, y =
                    // far/near, z = x/far, w = y/far. For near 1 and far 1000 that is (-999, 1000,
                    // -0.999, 1).
                    Vector4 zBufferParams = new Vector4(1.0f - thisCamera.farClipPlane / thisCamera.nearClipPlane, thisCamera.farClipPlane / thisCamera.nearClipPlane, (1.0f - thisCamera.farClipPlane / thisCamera.nearClipPlane) / thisCamera.farClipPlane, (thisCamera.farClipPlane / thisCamera.nearClipPlane) / thisCamera.farClipPlane);
                    // Same layout as Unity's _ScreenParams: (width, height, 1 + 1/width, 1 +
                    // 1/height).
                    Vector4 screenParams = new Vector4(thisCamera.pixelWidth, thisCamera.pixelHeight, 1.0f + 1.0f / thisCamera.pixelWidth, 1.0f + 1.0f / thisCamera.pixelHeight);
                    customBuffers.lightListGenerateBuffer.SetComputeVectorParam(clusterCompute, "_ZBuffer", zBufferParams);
                    customBuffers.lightListGenerateBuffer.SetComputeVectorParam(clusterCompute, "_ScreenParams", screenParams);

                    // The cull data uploaded by GetLightArray, the offset counter reset to 0 by
                    // its getter, and the per-cell list sized for the current tiles.
                    customBuffers.lightListGenerateBuffer.SetComputeBufferParam(clusterCompute, clusterKernel, "_CullBuffer", cullBuffer);
                    customBuffers.lightListGenerateBuffer.SetComputeBufferParam(clusterCompute, clusterKernel, "_Offset", offsetBuffer);
                    customBuffers.lightListGenerateBuffer.SetComputeBufferParam(clusterCompute, clusterKernel, "_LightBuffer", GetLightBuffer(tilesWidth, tilesHeight, numClusters));
                    // OnDrawGizmos reads this buffer back, and it is allocated only while
                    // debugClusters is on.
                    if (debugClusters)
                    {
                        customBuffers.lightListGenerateBuffer.SetComputeBufferParam(clusterCompute, clusterKernel, "_DebugBuffer", GetDebugBuffer(tilesWidth, tilesHeight, numClusters));
                    }
                    //BUFFER PARAMS
                    customBuffers.lightListGenerateBuffer.SetComputeTextureParam(clusterCompute, clusterKernel, "_OutputTex", tileEntries);
                    customBuffers.lightListGenerateBuffer.SetComputeTextureParam(clusterCompute, clusterKernel, "_CameraDepthTexture", Uniforms._DepthDownsample);

                    //FLOAT PARAMS
                    customBuffers.lightListGenerateBuffer.SetComputeVectorParam(clusterCompute, "_ClusterBounds0", new Vector4(clusterDivisions[0], clusterDivisions[1], clusterDivisions[2], clusterDivisions[3]));
                    customBuffers.lightListGenerateBuffer.SetComputeVectorParam(clusterCompute, "_ClusterBounds1", new Vector4(clusterDivisions[4], clusterDivisions[5], clusterDivisions[6], clusterDivisions[7]));
                    customBuffers.lightListGenerateBuffer.SetComputeVectorParam(clusterCompute, "_LightCount", lightCount4);

                    customBuffers.lightListGenerateBuffer.SetComputeFloatParam(clusterCompute, "_NearPlane", currentCamera.nearClipPlane);
                    customBuffers.lightListGenerateBuffer.SetComputeFloatParam(clusterCompute, "_FarPlane", currentCamera.farClipPlane);
                    
                    customBuffers.lightListGenerateBuffer.SetComputeFloatParam(clusterCompute, "_BTLightingTileWidth", tilesWidth);
                    customBuffers.lightListGenerateBuffer.SetComputeFloatParam(clusterCompute, "_BTLightingTileHeight", tilesHeight);

                    // The projection and view matrices are passed row by row as vectors.
                    Matrix4x4 cameraprojection = GL.GetGPUProjectionMatrix(currentCamera.projectionMatrix, true);
                    customBuffers.lightListGenerateBuffer.SetComputeVectorParam(clusterCompute, "_CameraProjection0", cameraprojection.GetRow(0));
                    customBuffers.lightListGenerateBuffer.SetComputeVectorParam(clusterCompute, "_CameraProjection1", cameraprojection.GetRow(1));
                    customBuffers.lightListGenerateBuffer.SetComputeVectorParam(clusterCompute, "_CameraProjection2", cameraprojection.GetRow(2));
                    customBuffers.lightListGenerateBuffer.SetComputeVectorParam(clusterCompute, "_CameraProjection3", cameraprojection.GetRow(3));

                    Matrix4x4 cameraMatrix = currentCamera.worldToCameraMatrix;
                    customBuffers.lightListGenerateBuffer.SetComputeVectorParam(clusterCompute, "_WorldToCamera0", cameraMatrix.GetRow(0));
                    customBuffers.lightListGenerateBuffer.SetComputeVectorParam(clusterCompute, "_WorldToCamera1", cameraMatrix.GetRow(1));
                    customBuffers.lightListGenerateBuffer.SetComputeVectorParam(clusterCompute, "_WorldToCamera2", cameraMatrix.GetRow(2));
                    customBuffers.lightListGenerateBuffer.SetComputeVectorParam(clusterCompute, "_WorldToCamera3", cameraMatrix.GetRow(3));

                    
                    // The same half-FOV tangent vector as _GlobalProjection above, computed from
                    // this component's camera for the compute shader.
                    Vector3 camPointExpensive = thisCamera.ViewportPointToRay(new Vector3(1f, 1f, 0f)).direction;
                    camPointExpensive = thisCamera.worldToCameraMatrix.MultiplyVector(camPointExpensive);
                    camPointExpensive = camPointExpensive / Mathf.Abs(camPointExpensive.z);
                    customBuffers.lightListGenerateBuffer.SetComputeVectorParam(clusterCompute, "_GlobalProjection", camPointExpensive);

                    // One thread group per tile and slice: tilesWidth × tilesHeight × 8.
                    customBuffers.lightListGenerateBuffer.DispatchCompute(clusterCompute, clusterKernel, tilesWidth, tilesHeight, numClusters);

                    // simGame cameras use the plain material-ID kernel; every other camera uses
                    // the combat kernel.
                    int TileIDKernel = (tonemapper != null && tonemapper.simGame) ? idKernel : combatIDKernel;

                    //Quality for basing the tile ids
                    if (BTLightController.quality > 0)
                    {
                        RenderTextureFormat idFormat = SystemInfo.SupportsRenderTextureFormat(RenderTextureFormat.R8) ? RenderTextureFormat.R8 : RenderTextureFormat.ARGB32;
                        customBuffers.lightListRenderBuffer.GetTemporaryRT(Uniforms._TileID, tilesWidth, tilesHeight, 0, FilterMode.Point, idFormat, RenderTextureReadWrite.Linear, 1, true);
                        customBuffers.lightListRenderBuffer.SetComputeTextureParam(tileIDCompute, TileIDKernel, "_GBuffer2", BuiltinRenderTextureType.GBuffer2);
                        customBuffers.lightListRenderBuffer.SetComputeTextureParam(tileIDCompute, TileIDKernel, "_OutputTex", Uniforms._TileID);
                        customBuffers.lightListRenderBuffer.DispatchCompute(tileIDCompute, TileIDKernel, tilesWidth, tilesHeight, 1);

                        customBuffers.lightListRenderBuffer.SetGlobalFloat("_MatIDMask", 0f);
                        customBuffers.lightListRenderBuffer.EnableShaderKeyword("_SIMPLE_PASS");
                        customBuffers.lightListRenderBuffer.Blit(BuiltinRenderTextureType.GBuffer0, BuiltinRenderTextureType.CameraTarget, tileMaterial);

                        customBuffers.lightListRenderBuffer.SetGlobalFloat("_MatIDMask", 1f);
                        customBuffers.lightListRenderBuffer.DisableShaderKeyword("_SIMPLE_PASS");
                        customBuffers.lightListRenderBuffer.Blit(BuiltinRenderTextureType.GBuffer0, BuiltinRenderTextureType.CameraTarget, tileMaterial);
                    }
                    //Quality for binning everything, needed for simgame
                    else
                    {
                        // At quality 0 every tile is marked white, one value for all tiles, and a
                        // single lighting draw is made. It uses the simple pass except on portrait
                        // cameras.
                        customBuffers.lightListRenderBuffer.GetTemporaryRT(Uniforms._TileID, tilesWidth, tilesHeight, 0, FilterMode.Point, RenderTextureFormat.R8, RenderTextureReadWrite.Linear, 1, true);
                        customBuffers.lightListRenderBuffer.SetRenderTarget(Uniforms._TileID);
                        customBuffers.lightListRenderBuffer.ClearRenderTarget(false, true, Color.white);

                        customBuffers.lightListRenderBuffer.SetGlobalFloat("_MatIDMask", 1f);
                        if (portraitCam)
                        {
                            customBuffers.lightListRenderBuffer.DisableShaderKeyword("_SIMPLE_PASS");
                        }
                        else
                        {
                            customBuffers.lightListRenderBuffer.EnableShaderKeyword("_SIMPLE_PASS");
                        }
                        customBuffers.lightListRenderBuffer.Blit(BuiltinRenderTextureType.GBuffer0, BuiltinRenderTextureType.CameraTarget, tileMaterial);
                    }

                    //spot and point light quads
                    if(spriteCount > 0)
                    {
                        // Six vertices per instance, two triangles forming one quad, drawn once
                        // for each light sprite.
                        customBuffers.lightListRenderBuffer.DrawProcedural(Matrix4x4.identity, lightSpriteMaterial, 0, MeshTopology.Triangles, 6, spriteCount);
                    }
                }
            } //end if using clustered lighting
        }

        public void AddPrepassRenderer(Camera currentCamera, Renderer prepassRenderer, Material mat)
        {
            // A null camera makes UseCamera return null, so this line throws. Like the other
            // draws, it lasts only until the next ClearBuffers.
            UseCamera(currentCamera).depthPrePassBuffer.DrawRenderer(prepassRenderer, mat, 0, 0);
        }

        private void OnValidate()
        {
            thisCamera.opaqueSortMode = cameraSortMode;
        }

        public bool useClusteredEditor = true;

        /// <summary>
        /// Reads the cluster debug buffer back from the GPU, which waits for it, and draws a box
        /// for every cell that has at least one light. The array is sized from the current tile
        /// counts, which must match the size the buffer was created with.
        /// </summary>
        private void OnDrawGizmos()
        {
            if (!debugClusters)
            {
                return;
            }

            Camera sceneCam = GetComponent<Camera>();
            DebugAABB[] debugArray = new DebugAABB[tilesWidth * tilesHeight * numClusters];
            if (debugBuffer == null)
                return;

            debugBuffer.GetData(debugArray);

            for (int i = 0; i < debugArray.Length; i++)
            {
                // Cell bounds come from center ± extents in the compute shader's space.
                Vector3 minCorner = debugArray[i].center - debugArray[i].extents;
                Vector3 maxCorner = debugArray[i].center + debugArray[i].extents;

                // Z is negated before the camera-to-world transform, since Unity's view space
                // looks down -Z.
                minCorner.z *= -1;
                maxCorner.z *= -1;

                // The six remaining box corners, built from the opposite corners minCorner and maxCorner.
                Vector3 corner1 = new Vector3(minCorner.x, minCorner.y, maxCorner.z);
                Vector3 corner2 = new Vector3(minCorner.x, maxCorner.y, minCorner.z);
                Vector3 corner3 = new Vector3(maxCorner.x, minCorner.y, minCorner.z);
                Vector3 corner4 = new Vector3(minCorner.x, maxCorner.y, maxCorner.z);
                Vector3 corner5 = new Vector3(maxCorner.x, minCorner.y, maxCorner.z);
                Vector3 corner6 = new Vector3(maxCorner.x, maxCorner.y, minCorner.z);

                minCorner = sceneCam.cameraToWorldMatrix.MultiplyPoint3x4(minCorner);
                maxCorner = sceneCam.cameraToWorldMatrix.MultiplyPoint3x4(maxCorner);
                corner1 = sceneCam.cameraToWorldMatrix.MultiplyPoint3x4(corner1);
                corner2 = sceneCam.cameraToWorldMatrix.MultiplyPoint3x4(corner2);
                corner3 = sceneCam.cameraToWorldMatrix.MultiplyPoint3x4(corner3);
                corner4 = sceneCam.cameraToWorldMatrix.MultiplyPoint3x4(corner4);
                corner5 = sceneCam.cameraToWorldMatrix.MultiplyPoint3x4(corner5);
                corner6 = sceneCam.cameraToWorldMatrix.MultiplyPoint3x4(corner6);

                // Empty cells are skipped only after their corners are transformed.
                if(debugArray[i].numLights < 1)
                {
                    continue;
                }

                Mesh debugBox = new Mesh();
                debugBox.vertices = new Vector3[] { minCorner, maxCorner, corner1, corner2, corner3, corner4, corner5, corner6 };
                // Twelve triangles, two for each of the six box faces, indexing the eight vertices
                // in the order listed above.
                debugBox.triangles = new int[] {0, 7, 4, 0, 3, 7, 5, 1, 3, 3, 1, 7, 7, 1, 4, 4, 1, 6, 5, 3, 2, 2, 3, 0, 0, 4, 2, 2, 4, 6, 1, 5, 2, 6, 1, 2};
                debugBox.RecalculateNormals();
                Gizmos.color = Color.white;
                Gizmos.DrawMesh(debugBox);
            }
        }

        /// <summary>
        /// Matches the 28-byte stride of the debug buffer: six floats for the bounds and one for
        /// the light count.
        /// </summary>
        public struct DebugAABB
        {
            public Vector3 center;
            public Vector3 extents;
            public float numLights;
        }

        /// <summary>
        /// Resets the static and quality flags and detaches the buffers of every camera in the
        /// shared map, including those added by other instances. It then releases the GPU buffers,
        /// materials and textures this instance created, so the getters build new ones on the next
        /// enable.
        /// </summary>
        void OnDisable()
        {
            renderingStarted = false;
            qualitySet = false;
            Shader.DisableKeyword("_BT_VFXLIGHT");

            foreach (CustomCommandBuffers customBuffer in customBufferMap.Values)
            {
                customBuffer.Detach(simGame);
            }

            DestroyBuffers();

            // Clearing the shared wipe list means DrawBuildingMask records nothing until buildings
            // are added again.
            if (DestructibleUrbanBuilding.WipeList != null)
                DestructibleUrbanBuilding.WipeList.Clear();

            if (_lightEnvironmentBuffer != null)
            {
                _lightEnvironmentBuffer.Release();
                _lightEnvironmentBuffer = null;
            }

            if(_lightSpriteBuffer != null)
            {
                _lightSpriteBuffer.Release();
                _lightSpriteBuffer = null;
            }
            
            if(_lightSpriteArgsBuffer != null)
            {
                _lightSpriteArgsBuffer.Release();
                _lightSpriteArgsBuffer = null;
            }

            if (_lightMatricies != null)
            {
                _lightMatricies.Release();
                _lightMatricies = null;
            }

            if (_tileMaterial)
            {
                DestroyImmediate(_tileMaterial);
                _tileMaterial = null;
            }
            if (_lightMaterial)
            {
                DestroyImmediate(_lightMaterial);
                _lightMaterial = null;
            }

            if (_lightSpriteMaterial)
            {
                DestroyImmediate(_lightSpriteMaterial);
                _lightSpriteMaterial = null;
            }

            if (_shadowParam)
            {
                DestroyImmediate(shadowParam);
                _shadowParam = null;
            }
            if (_blurMaterial)
            {
                DestroyImmediate(_blurMaterial);
                _blurMaterial = null;
            }

            if (_dummyTex != null)
            {
                DestroyImmediate(_dummyTex);
                _dummyTex = null;
            }

            if (_offsetBuffer != null)
            {
                _offsetBuffer.Release();
                _offsetBuffer = null;
            }
            if (_cullBuffer != null)
            {
                _cullBuffer.Release();
                _cullBuffer = null;
            }
            if (lightBuffer != null)
            {
                lightBuffer.Release();
                lightBuffer = null;
            }
            if (debugBuffer != null)
            {
                debugBuffer.Release();
                debugBuffer = null;
            }
            if (tileEntries != null)
            {
                DestroyImmediate(tileEntries);
                tileEntries = null;
            }

            if (particleList != null)
            {
                particleList.Clear();
            }
            // Only the reference is dropped; the asset belongs to Resources and is loaded again on
            // next use.
            _blueNoise2D = null;
            BTLightController.Cleanup();
        }

        /// <summary>
        /// The built-in path takes Unity's current quality level. AO, motion blur and anti-aliasing
        /// are clamped to 0 or 1, and reflection uses the level minus 3, so SSR turns on only from
        /// level 4: level 5 gives 2 (on), level 3 gives 0 (off). The other path reads each value
        /// from the local user settings.
        /// </summary>
        public void SetAllQualitySettings(bool useBuiltin)
        {
            if (Application.isPlaying)
                Debug.Log("BTCustomRenderer::SetAllQualitySettings using " + (useBuiltin ? "built in settings": "BT application settings"));
            if (tonemapper != null)
            {
                // The post-process stack follows the tonemapper's simGame flag.
                postProcessStack.isSim = tonemapper.simGame;
            }
            // Lets up to four frames be queued ahead on the GPU.
            QualitySettings.maxQueuedFrames = 4;
            if (useBuiltin)
            {
                int qualityLevel = QualitySettings.GetQualityLevel();
                int matchedQualityLevel = QualitySettings.GetQualityLevel();
                if (matchedQualityLevel > 1)
                    matchedQualityLevel = 1;

                // The built-in path sends gamma 0 and turns vsync on.
                SetGamma(0f);
                SetTerrainQuality(qualityLevel);
                SetTreeQuality(qualityLevel);
                SetGeometryQuality(qualityLevel);
                SetLightingQuality(qualityLevel);
                SetShadowQuality(qualityLevel);
                SetAmbientOcclusionQuality(matchedQualityLevel);
                SetMotionBlurQuality(matchedQualityLevel);
                SetAntiAliasingQuality(matchedQualityLevel);
                SetReflectionQuality(qualityLevel-3);
                SetTextureQuality(qualityLevel);
                SetEffectsQuality(qualityLevel);
                SetVSyncQuality(1);
                SetUIQuality(qualityLevel);
                SetBloomQuality(qualityLevel);
            }
            else
            {
                LocalUserSettings LocalSettings = ActiveOrDefaultSettings.LocalSettings;
                if (Application.isPlaying)
                    Debug.Log("BTCustomRenderer::SetAllQualitySettings Setting target display to " + thisCamera.targetDisplay);
                SetGamma(LocalSettings.gamma);
                AdvancedGraphicsSettings advancedSettings = LocalSettings.advancedSettings;
                SetTerrainQuality(advancedSettings.TerrainQuality);
                SetTreeQuality(advancedSettings.TreeQuality);
                SetGeometryQuality(advancedSettings.MeshQuality);
                SetLightingQuality(advancedSettings.LightingQuality);
                SetShadowQuality(advancedSettings.ShadowQuality);
                SetMotionBlurQuality(advancedSettings.MotionBlurEnabled);
                SetAntiAliasingQuality(advancedSettings.AntialiasingEnabled);
                SetAmbientOcclusionQuality(advancedSettings.AmbientOcclusionEnabled);
                SetReflectionQuality(advancedSettings.ReflectionEnabled);
                SetTextureQuality(advancedSettings.TextureQuality);
                SetEffectsQuality(advancedSettings.EffectsQuality);
                SetVSyncQuality(advancedSettings.VsyncEnabled);
                SetUIQuality(advancedSettings.HighQualityUIEnabled);
                SetBloomQuality(advancedSettings.BloomQuality);
            }
            qualitySet = true;
        }

        public void SetBloomQuality(int quality)
        {
            bloomQuality = quality;
        }

        /// <summary>
        /// Only level 3 renders VFX at full resolution. Levels 2 and 3 share the high particle
        /// settings, 1 is medium, and 0 or below is low and also reverts every WaterGenerator while
        /// playing.
        /// </summary>
        public void SetEffectsQuality(int quality)
        {
            effectsQuality = quality;

            if (quality == 3)
            {
                postProcessStack.useHalfVFX = false;
            }
            else
            {
                postProcessStack.useHalfVFX = true;
            }

            if (quality >= 2)
            {
                //High Effects Quality
                QualitySettings.particleRaycastBudget = 4096;
                QualitySettings.softParticles = true;
                Shader.DisableKeyword("_EFFECTS_MED");
                Shader.DisableKeyword("_EFFECTS_LOW");
            }
            else if (quality == 1)
            {
                //Medium Effects Quality
                QualitySettings.particleRaycastBudget = 2048;
                QualitySettings.softParticles = true;
                Shader.EnableKeyword("_EFFECTS_MED");
                Shader.DisableKeyword("_EFFECTS_LOW");
            }
            else
            {
                //Low Effects Quality
                QualitySettings.particleRaycastBudget = 1024;
                QualitySettings.softParticles = false;
                Shader.DisableKeyword("_EFFECTS_MED");
                Shader.EnableKeyword("_EFFECTS_LOW");

                //Low Effects Quality forces a revert on all water terrain
                if(Application.isPlaying)
                {
                    WaterGenerator[] waterGenerators = FindObjectsOfType<WaterGenerator>();
                    for(int i = 0; i < waterGenerators.Length; i++)
                    {
                        waterGenerators[i].Revert();
                    }
                }
            }
        }

        public static void SetVFXMultiplier(ParticleSystem vfxParent)
        {
            SetVFXMultiplier(vfxParent.gameObject);
        }

        /// <summary>
        /// Scales the emission rates and burst counts of every particle system under the object: by
        /// 1 at effects quality 2 or 3, 0.8 at 1 and 0.5 at 0. The multipliers use *=, so each
        /// object is scaled only once while it stays in particleList. For example, a burst of 25 at
        /// 0.5 becomes 12, because RoundToInt rounds 12.5 to the even number.
        /// </summary>
        public static void SetVFXMultiplier(GameObject go)
        {
            float modifier = 1f;

            if (effectsQuality == 1)
            {
                modifier = 0.8f;
            }
            else if (effectsQuality == 0)
            {
                modifier = 0.5f;
            }

            if (particleList == null)
            {
                particleList = new List<GameObject>();
            }

            if (particleList.Contains(go))
                return;

            ParticleSystem[] systems = go.GetComponentsInChildren<ParticleSystem>();
            particleList.Add(go);
            foreach (ParticleSystem p in systems)
            {
                ParticleSystem.EmissionModule em = p.emission;
                em.rateOverDistanceMultiplier *= modifier;
                em.rateOverTimeMultiplier *= modifier;

                if (em.burstCount > 0)
                {
                    ParticleSystem.Burst[] bursts = new ParticleSystem.Burst[em.burstCount];
                    em.GetBursts(bursts);
                    for (int i = 0; i < em.burstCount; i++)
                    {
                        // Counts are rounded back to short, which the Burst fields require.
                        bursts[i].maxCount = (short)Mathf.RoundToInt(bursts[i].maxCount * modifier);
                        bursts[i].minCount = (short)Mathf.RoundToInt(bursts[i].minCount * modifier);
                    }
                    em.SetBursts(bursts);
                }
            }
        }

        /// <summary>
        /// Returns without changing anything unless both an active terrain and EnvironmentOverlays
        /// exist. Higher levels lower the heightmap pixel error and raise the detail and overlay
        /// distances: 15/1000/600 at 2 or above, 30/750/400 at 1, and 50/500/250 below.
        /// </summary>
        public void SetTerrainQuality(int quality)
        {
            if (currentTerrain == null || envOverlays == null)
            {
                return;
            }

            if (quality >= 2)
            {
                currentTerrain.heightmapPixelError = 15;
                currentTerrain.detailObjectDistance = 1000f;
                Shader.SetGlobalFloat(Uniforms._BT_DetailDistance, 1000f);
                envOverlays.terrainDistance = 600;
            }
            else if (quality == 1)
            {
                currentTerrain.heightmapPixelError = 30;
                currentTerrain.detailObjectDistance = 750f;
                Shader.SetGlobalFloat(Uniforms._BT_DetailDistance, 750f);
                envOverlays.terrainDistance = 400;
            }
            else
            {
                currentTerrain.heightmapPixelError = 50;
                envOverlays.terrainDistance = 250;
                currentTerrain.detailObjectDistance = 500f;
                Shader.SetGlobalFloat(Uniforms._BT_DetailDistance, 500f);
            }

            if(terrainRoot != null)
            {
                terrainRoot.Quality = quality;
            }
        }

        /// <summary>
        /// Skipped for simGame and when there is no RenderTrees. Draw distance is 850, 600 or 300,
        /// and only the lowest level enables the low-quality tree keyword.
        /// </summary>
        public void SetTreeQuality(int quality)
        {
            if (tonemapper && tonemapper.simGame)
            {
                return;
            }

            if (treeRenderer == null)
            {
                return;
            }

            if (quality >= 2)
            {
                treeRenderer.distanceRange = 850;
                Shader.DisableKeyword("_TREE_LOWQUAL");
            }
            else if (quality == 1)
            {
                treeRenderer.distanceRange = 600;
                Shader.DisableKeyword("_TREE_LOWQUAL");
            }
            else
            {
                treeRenderer.distanceRange = 300;
                Shader.EnableKeyword("_TREE_LOWQUAL");
            }
        }

        /// <summary>
        /// Sets both Unity's global MSAA and UIMSAA.
        /// </summary>
        public static void SetUIQuality(int quality)
        {
            if(quality == 0)
            {
                //Low quality gets 2x MSAA
                QualitySettings.antiAliasing = 2;
                UIMSAA = 2;
            }
            else
            {
                //Both Medium and High get 4x MSAA
                QualitySettings.antiAliasing = 4;
                UIMSAA = 4;
            }
        }

        /// <summary>
        /// A higher LOD bias keeps detailed LODs at longer distances: 2.5, 1.75 or 1.25, with a
        /// matching shader keyword for medium and low.
        /// </summary>
        public void SetGeometryQuality(int quality)
        {
            if (quality >= 2)
            {
                QualitySettings.lodBias = 2.5f;
                Shader.DisableKeyword("_GEO_MEDIUM");
                Shader.DisableKeyword("_GEO_LOW");
            }
            else if (quality == 1)
            {
                QualitySettings.lodBias = 1.75f;
                Shader.EnableKeyword("_GEO_MEDIUM");
                Shader.DisableKeyword("_GEO_LOW");
            }
            else
            {
                QualitySettings.lodBias = 1.25f;
                Shader.DisableKeyword("_GEO_MEDIUM");
                Shader.EnableKeyword("_GEO_LOW");
            }
        }

        public void SetLightingQuality(int quality)
        {
            // The controller keeps the requested level; only the keywords and tier below use the
            // clamped one.
            BTLightController.quality = quality;

            //Attenuate quality when not running clusters
            if(!UseClusteredLighting())
            {
                // Without clusters, level 2 or above is treated as 1, e.g. 2 gives the medium
                // keywords and no VFX lighting.
                quality = Math.Min(quality, 1);
            }

            if (quality >= 2 && Application.isPlaying)
            {
                Shader.EnableKeyword("_BT_VFXLIGHT");
            }
            else
            {
                Shader.DisableKeyword("_BT_VFXLIGHT");
            }

            if (quality >= 2)
            {
                Shader.EnableKeyword("_LIGHTQUAL_HIGH");
                Shader.DisableKeyword("_LIGHTQUAL_MED");
                Shader.DisableKeyword("_LIGHTQUAL_LOW");
                Graphics.activeTier = GraphicsTier.Tier3;
            }
            else if (quality == 1)
            {
                Shader.DisableKeyword("_LIGHTQUAL_HIGH");
                Shader.EnableKeyword("_LIGHTQUAL_MED");
                Shader.DisableKeyword("_LIGHTQUAL_LOW");
                Graphics.activeTier = GraphicsTier.Tier3;
            }
            else
            {
                Shader.DisableKeyword("_LIGHTQUAL_HIGH");
                Shader.DisableKeyword("_LIGHTQUAL_MED");
                Shader.EnableKeyword("_LIGHTQUAL_LOW");
                // Only the lowest level drops to Tier2, and while playing it also turns off the
                // sun's high-quality mode.
                Graphics.activeTier = GraphicsTier.Tier2;
                if(Application.isPlaying && MoodController.HasInstance)
                    MoodController.Instance.GetComponentInChildren<BTSunlight>().highQuality = false;
            }
        }

        /// <summary>
        /// Level 3 uses very high shadow resolution, level 2 high, both at 2048 with four cascades
        /// and screen-space shadows on. Level 1 uses 1024 with four cascades, and below that 512
        /// with two cascades split at a third. simGame then caps the distance at 128.
        /// </summary>
        public void SetShadowQuality(int quality)
        {
            BTLightController.shadowQuality = quality;
            if (quality == 3)
            {
                QualitySettings.shadows = ShadowQuality.All;
                QualitySettings.shadowResolution = ShadowResolution.VeryHigh;
                QualitySettings.shadowProjection = ShadowProjection.StableFit;
                QualitySettings.shadowDistance = 2048f;
                QualitySettings.shadowCascades = 4;
                QualitySettings.shadowCascade4Split = new Vector3(0.2f, 0.4f, 0.7f);
                
                postProcessStack.useScreenSpaceShadows = true;
                if (!postProcessStack.enabled)
                {
                    postProcessStack.enabled = true;
                }
            }
            else if (quality == 2)
            {
                QualitySettings.shadows = ShadowQuality.All;
                QualitySettings.shadowResolution = ShadowResolution.High;
                QualitySettings.shadowProjection = ShadowProjection.StableFit;
                QualitySettings.shadowDistance = 2048f;
                QualitySettings.shadowCascades = 4;
                QualitySettings.shadowCascade4Split = new Vector3(0.2f, 0.4f, 0.7f);

                postProcessStack.useScreenSpaceShadows = true;
                if (!postProcessStack.enabled)
                {
                    postProcessStack.enabled = true;
                }
            }
            else if (quality == 1)
            {
                QualitySettings.shadows = ShadowQuality.All;
                QualitySettings.shadowResolution = ShadowResolution.Medium;
                QualitySettings.shadowProjection = ShadowProjection.StableFit;
                QualitySettings.shadowDistance = 1024f;
                QualitySettings.shadowCascades = 4;
                QualitySettings.shadowCascade4Split = new Vector3(0.2f, 0.4f, 0.7f);

                postProcessStack.useScreenSpaceShadows = false;
            }
            else
            {
                QualitySettings.shadows = ShadowQuality.All;
                QualitySettings.shadowResolution = ShadowResolution.Low;
                QualitySettings.shadowProjection = ShadowProjection.StableFit;
                QualitySettings.shadowDistance = 512f;
                QualitySettings.shadowCascades = 2;
                QualitySettings.shadowCascade2Split = 0.33f;

                postProcessStack.useScreenSpaceShadows = false;
            }

            if(tonemapper.simGame)
            {
                QualitySettings.shadowDistance = 128f;
            }
        }

        /// <summary>
        /// The AO, motion blur, anti-aliasing and reflection setters share one rule: 1 or above
        /// turns the feature on and enables the stack, 0 turns the feature off and leaves the stack
        /// enabled. Each logs an error and returns if there is no post-process stack.
        /// </summary>
        public void SetAmbientOcclusionQuality(int quality)
        {
            if (postProcessStack == null)
            {
                Debug.LogError("Scene Camera or UTILITY object is missing Post Process Stack - Please Revert Prefab!");
                return;
            } else if (quality >= 1)
            {
                postProcessStack.useAmbientOcclusion = true;
                if(!postProcessStack.enabled)
                {
                    postProcessStack.enabled = true;
                }
            }
            else
            {
                postProcessStack.useAmbientOcclusion = false;
            }
        }

        public void SetMotionBlurQuality(int quality)
        {
            if (postProcessStack == null)
            {
                Debug.LogError("Scene Camera or UTILITY object is missing Post Process Stack - Please Revert Prefab!");
                return;
            }
            else if (quality >= 1)
            {
                postProcessStack.useMotionBlur = true;
                if (!postProcessStack.enabled)
                {
                    postProcessStack.enabled = true;
                }
            }
            else
            {
                postProcessStack.useMotionBlur = false;
            }
        }

        public void SetAntiAliasingQuality(int quality)
        {
            if (postProcessStack == null)
            {
                Debug.LogError("Scene Camera or UTILITY object is missing Post Process Stack - Please Revert Prefab!");
                return;
            }
            else if (quality >= 1)
            {
                postProcessStack.useAntiAliasing = true;
                if (!postProcessStack.enabled)
                {
                    postProcessStack.enabled = true;
                }
            }
            else
            {
                postProcessStack.useAntiAliasing = false;
            }
        }

        public void SetReflectionQuality(int quality)
        {
            if (postProcessStack == null)
            {
                Debug.LogError("Scene Camera or UTILITY object is missing Post Process Stack - Please Revert Prefab!");
                return;
            }
            else if (quality >= 1)
            {
                postProcessStack.useSSR = true;
                if (!postProcessStack.enabled)
                {
                    postProcessStack.enabled = true;
                }
            }
            else
            {
                postProcessStack.useSSR = false;
            }
        }

        public void SetTextureQuality(int quality)
        {
            // Skips mip levels by quality: 0 skips 2 (quarter resolution), 1 skips 1, and 2 or
            // above keeps full resolution. Lower levels also raise _TerrainBias from 1 to 1.5 or
            // 2, and level 0 disables forced anisotropic filtering.
            QualitySettings.masterTextureLimit = 2 - Math.Min(quality, 2);
            if (quality >= 2)
            {
                QualitySettings.anisotropicFiltering = AnisotropicFiltering.ForceEnable;
                Shader.SetGlobalFloat(Uniforms._TerrainBias, 1f);
            }
            else if (quality == 1)
            {
                QualitySettings.anisotropicFiltering = AnisotropicFiltering.ForceEnable;
                Shader.SetGlobalFloat(Uniforms._TerrainBias, 1.5f);
            }
            else
            {
                QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
                Shader.SetGlobalFloat(Uniforms._TerrainBias, 2f);
            }
        }

        /// <summary>
        /// Menus force vsync on. With vsync off the frame rate is capped at 120; with it on, -1
        /// restores the platform default.
        /// </summary>
        public static void SetVSyncQuality(int quality)
        {
            if (MenuCamera.isMenu)
            {
                quality = 1;
            }

            if (quality >= 1)
            {
                QualitySettings.vSyncCount = 1;
                Application.targetFrameRate = -1;
            }
            else
            {
                QualitySettings.vSyncCount = 0;
                Application.targetFrameRate = 120;
            }
        }

        /// <summary>
        /// The value is passed to shaders unchanged as _BT_Gamma.
        /// </summary>
        public static void SetGamma(float gamma)
        {
            Shader.SetGlobalFloat(Uniforms._BT_Gamma, gamma);
        }
    }
}
