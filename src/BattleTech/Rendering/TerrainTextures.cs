/*
 * Bakes the active terrain into GPU textures and publishes them as global shader textures so other
 * shaders can sample terrain data. Init samples the heightmap into a height texture and a normal
 * texture, records the lowest and highest heights, takes splat maps from a TerrainTextureContainer
 * or the terrain material, and builds a hidden top-down camera. Each Update then re-renders
 * radiance through that camera when the mood, quality or a flag asks for it, and rebuilds a
 * light-probe texture array. It also creates the flow and sky-visibility textures from the height
 * texture, renders albedo and normal when no container exists, and binds everything globally.
 * OnDestroy frees the textures and materials this component created.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;

namespace BattleTech.Rendering
{
    /// <summary>
    /// Depends on Terrain.activeTerrain existing. Height-derived textures (flow, sky visibility)
    /// stay absent until Init has run, because their setup methods return early while terrainHeight
    /// is null.
    /// </summary>
    public class TerrainTextures : MonoBehaviour
    {
        /// <summary>
        /// Caches Terrain.activeTerrain on first use. Unity's overloaded null check also treats a
        /// destroyed terrain as null, so a later access fetches the current active terrain again.
        /// </summary>
        private Terrain activeTerrain
        {
            get
            {
                if (_activeTerrain == null) _activeTerrain = Terrain.activeTerrain;
                return  _activeTerrain;
            }
        }
        
        /// <summary>
        /// Static flag other code can poll. Set only by Awake in play mode and cleared by
        /// OnDestroy, so in edit mode it stays false.
        /// </summary>
        public static bool hasInstance { get; private set; }
        
        /// <summary>
        /// Starts true so the first Update enters the radiance branch and builds the probe array
        /// without waiting for MoodUpdated.
        /// </summary>
        private bool moodChanged = true;
        /// <summary>
        /// Edge length of the albedo and normal render targets produced by RenderAlbedoNormal.
        /// </summary>
        private static readonly int albedoSize = 2048;
        /// <summary>
        /// Full-quality radiance resolution. SetupRadianceRT halves it to 64 when
        /// BTLightController.quality is low.
        /// </summary>
        private static readonly int radianceSize = 128;

        /// <summary>
        /// Property IDs resolved once through Shader.PropertyToID, so the per-frame
        /// Shader.SetGlobal* calls avoid a string lookup each time.
        /// </summary>
        private static class Uniforms
        {
            internal static readonly int _BT_TerrainHeight = Shader.PropertyToID("_BT_TerrainHeight");
            internal static readonly int _BT_TerrainNormalTex = Shader.PropertyToID("_BT_TerrainNormalTex");
            internal static readonly int _BT_TerrainAlbedo = Shader.PropertyToID("_BT_TerrainAlbedo");
            internal static readonly int _BT_TerrainNormal = Shader.PropertyToID("_BT_TerrainNormal");
            internal static readonly int _BT_TerrainSplat0 = Shader.PropertyToID("_BT_TerrainSplat0");
            internal static readonly int _BT_TerrainSplat1 = Shader.PropertyToID("_BT_TerrainSplat1");
            internal static readonly int _BT_TerrainRadiance = Shader.PropertyToID("_BT_TerrainRadiance");
            internal static readonly int _BT_TerrainDirectionality = Shader.PropertyToID("_BT_TerrainDirectionality");
            internal static readonly int _BT_TerrainSize = Shader.PropertyToID("_BT_TerrainSize");
            internal static readonly int _BT_ProbeArray = Shader.PropertyToID("_BT_ProbeArray");
            internal static readonly int _BT_TerrainFlow = Shader.PropertyToID("_BT_TerrainFlow");
            internal static readonly int _BT_TerrainSky = Shader.PropertyToID("_BT_TerrainSky");
        }
        /// <summary>
        /// Probe texels per side across the 2048-unit terrain square. If probeSpacing were 16, this
        /// would give 128 texels, one every 16 world units.
        /// </summary>
        private static readonly int probeSize = 2048 / (int)LightprobeGenerator.probeSpacing;
        
        //subcomponents
        private Camera terrainCamera;
        private GameObject terrainCameraGO;
        private Terrain _activeTerrain;
        /// <summary>
        /// When the terrain carries this component, its albedo, normal and splat textures are used
        /// directly. RenderAlbedoNormal is then skipped, and OnDestroy leaves those textures alone.
        /// </summary>
        private TerrainTextureContainer textureContainer;


        /// <summary>
        /// Minimum and maximum heightmap samples found by TerrainHeightToTexture, later packed into
        /// _BT_TerrainSize.
        /// </summary>
        public float lowPoint { get; private set; }
        public float highPoint { get; private set; }

        //environment textures

        private Texture2D terrainHeight;
        private Texture2D terrainNormalTex;
        private RenderTexture terrainAlbedo;
        private RenderTexture terrainNormal;
        /// <summary>
        /// Radiance colour and its directionality are rendered together as two targets of one
        /// camera pass, so both must share the same resolution.
        /// </summary>
        private RenderTexture terrainRadiance;
        private RenderTexture terrainRadianceDir;
        /// <summary>
        /// 128x128 texture derived from terrainHeight through the BT-TerrainFlow shader. It is
        /// rebuilt only when it is missing, lost or the wrong size.
        /// </summary>
        private RenderTexture terrainFlow;
        
        private RenderTexture terrainSkyVisibilty;
        
        //lightprobe data
        private Texture2DArray probeTexArray;
        
        //data from splatmap
        private Texture2D terrainSplat0, terrainSplat1;

        //render textures
        private RenderTexture albedoRT, normalRT;

        /// <summary>
        /// When true, Update re-renders radiance and rebuilds the probe array on every frame
        /// instead of only after a change.
        /// </summary>
        public bool constantRadianceUpdate;

        //FLAT COLOR PARAMETERS
        public bool use1PxDistantTextures;
        public bool use1PxSplatTextures;
        public bool use1PxHeightTexture;
        public bool use1PxNormalTexture;
        /// <summary>
        /// When true, CalculateTerrainSky recreates and re-renders the sky visibility texture every
        /// frame.
        /// </summary>
        public bool skyConstantUpdate;
        /// <summary>
        /// Edge length of the sky visibility texture. Changing it at runtime makes
        /// CalculateTerrainSky rebuild the texture on the next Update.
        /// </summary>
        public int skySize = 512;
        private Texture2D test1PxTexture;
        private bool generatedTerrainHeight = true;

        /// <summary>
        /// Shaders are found lazily by name and cached. They are never destroyed here, whereas the
        /// two materials below are, because this component creates them.
        /// </summary>
        private Shader ambientShader
        {
            get
            {
                if (_ambientShader == null)
                {
                    _ambientShader = Shader.Find("Hidden/BT-TerrainAmbient");
                }
                return _ambientShader;
            }
        }

        private Shader albedoNormalShader
        {
            get
            {
                if (_albedoNormalShader == null)
                {
                    _albedoNormalShader = Shader.Find("Hidden/BT-Terrain-PrePass3");
                }
                return _albedoNormalShader;
            }
        }

        /// <summary>
        /// Created on first use from the Hidden/BT-TerrainFlow shader and destroyed in OnDestroy.
        /// </summary>
        private Material gradientMaterial
        {
            get
            {
                if (_gradientMaterial == null)
                {
                    _gradientMaterial = new Material(Shader.Find("Hidden/BT-TerrainFlow"));
                }
                return _gradientMaterial;
            }
        }

        /// <summary>
        /// Created on first use from the Hidden/BT-SkyVisibility shader and destroyed in OnDestroy.
        /// </summary>
        private Material skyVisibilityMaterial
        {
            get
            {
                if (_skyVisibilityMaterial == null)
                {
                    _skyVisibilityMaterial = new Material(Shader.Find("Hidden/BT-SkyVisibility"));
                }
                return _skyVisibilityMaterial;
            }
        }

        private Shader _ambientShader;
        private Shader _albedoNormalShader;
        private Material _gradientMaterial;
        private Material _skyVisibilityMaterial;


        /// <summary>
        /// Marks the radiance and probe data as stale. The work happens on the next Update, so
        /// several calls within one frame cost a single re-render.
        /// </summary>
        public void MoodUpdated()
        {
            moodChanged = true;
        }

        /// <summary>
        /// Returns false without doing anything until terrainHeight exists. Otherwise it recreates
        /// and fills the flow texture only when needed, and returns true in that case. Update
        /// ignores the return value.
        /// </summary>
        bool SetupTerrainFlowRT()
        {
            if (terrainHeight == null) return false;
            int flowSize = 128;
            bool resized = false;
                if (terrainFlow == null || !terrainFlow.IsCreated() || terrainFlow.width != flowSize ||
                    terrainFlow.height != flowSize)
                {
                    DestroyImmediate(terrainFlow);
                    terrainFlow = new RenderTexture(flowSize, flowSize, 0, RenderTextureFormat.ARGB2101010, RenderTextureReadWrite.Linear);
                    terrainFlow.name = "Terrain Flow : " + flowSize + "x" + flowSize;
                    terrainFlow.wrapMode = TextureWrapMode.Clamp;
                    terrainFlow.useMipMap = true;
                    terrainFlow.autoGenerateMips = false;
                    terrainFlow.Create();


                    // The height texture is the Blit source, so the flow shader's pass 0 reads
                    // heights and writes the result into the whole flow target. Mips are then
                    // built by hand because autoGenerateMips is off.
                    Graphics.Blit(terrainHeight, terrainFlow, gradientMaterial, 0);
                    terrainFlow.GenerateMips();

                    resized = true;
                }
            
                return resized;
        }
        
        /// <summary>
        /// Ensures both radiance targets exist at the resolution for the current quality setting.
        /// It returns true if either one was recreated, which tells Update that a re-render is
        /// needed.
        /// </summary>
        bool SetupRadianceRT()
        {
            // For example, switching quality to low changes res from 128 to 64, so both targets
            // are recreated on the next call and the radiance pass re-runs.
            int res = BTLightController.quality != QualitySetting.low ? radianceSize : radianceSize / 2;

            bool resized = false;

            if (terrainRadiance == null || !terrainRadiance.IsCreated() || terrainRadiance.width != res ||
                terrainRadiance.height != res)
            {
                DestroyImmediate(terrainRadiance);
                terrainRadiance = new RenderTexture(res, res, 0, RenderTextureFormat.RGB111110Float, RenderTextureReadWrite.Linear);
                terrainRadiance.name = "Terrain Radiance : " + res + "x" + res;
                terrainRadiance.wrapMode = TextureWrapMode.Clamp;
                terrainRadiance.useMipMap = true;
                terrainRadiance.autoGenerateMips = false;
                terrainRadiance.Create();

                resized = true;
            }

            // Checked separately from terrainRadiance, so losing only one of the two targets still
            // recreates it and reports a resize.
            if (terrainRadianceDir == null || !terrainRadianceDir.IsCreated() || terrainRadianceDir.width != res ||
                terrainRadianceDir.height != res)
            {
                DestroyImmediate(terrainRadianceDir);
                terrainRadianceDir = new RenderTexture(res, res, 0, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Linear);
                terrainRadianceDir.name = "Terrain Radiance Directionality : " + res + "x" + res;
                terrainRadianceDir.wrapMode = TextureWrapMode.Clamp;
                terrainRadianceDir.useMipMap = true;
                terrainRadianceDir.autoGenerateMips = false;
                terrainRadianceDir.Create();

                resized = true;
            }


            return resized;
        }

        void CopyRT(RenderTexture source, ref Texture2D destination, TextureFormat format, string name)
        {
            destination = new Texture2D(source.width, source.height, format, true, true);
            destination.filterMode = FilterMode.Trilinear;
            destination.wrapMode = TextureWrapMode.Clamp;
            destination.name = name + ": " + source.width + "x" + source.height;

            var supportsAsyncDownload = SystemInfo.copyTextureSupport;

            RenderTexture.active = source;
            destination.ReadPixels(new Rect(0, 0, source.width, source.height), 0, 0);

            RenderTexture.active = null;

            destination.Compress(false);
            destination.Apply(true, true);

            source.Release();
        }

        /// <summary>
        /// Renders the terrain camera into whatever targets the caller set, with the terrain forced
        /// to full detail. The three terrain settings are restored afterwards, so the visible
        /// terrain keeps its own settings.
        /// </summary>
        void RenderTerrainCamera()
        {
            float treeDist = activeTerrain.treeDistance;
            // Zero tree distance keeps trees out of the baked image.
            activeTerrain.treeDistance = 0;

            float heightmapPixelError = activeTerrain.heightmapPixelError;
            // Zero pixel error makes the terrain use its finest heightmap detail for this render.
            activeTerrain.heightmapPixelError = 0;

            bool drawHeightmap = activeTerrain.drawHeightmap;
            activeTerrain.drawHeightmap = true;

            terrainCamera.Render();
            // Clears the camera's target after rendering so the textures it drew into stay free
            // for sampling.
            terrainCamera.targetTexture = null;

            activeTerrain.treeDistance = treeDist;
            activeTerrain.heightmapPixelError = heightmapPixelError;
            activeTerrain.drawHeightmap = drawHeightmap;
        }

        /// <summary>
        /// Renders terrain albedo and normal in one pass through the BT-Terrain-PrePass3
        /// replacement shader. The result is two 2048x2048 targets with manually generated mips.
        /// </summary>
        void RenderAlbedoNormal()
        {
            terrainAlbedo = new RenderTexture(albedoSize, albedoSize, 16, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Linear);
            terrainAlbedo.name = "Terrain Base Albedo " + albedoSize + "x" + albedoSize;
            terrainAlbedo.useMipMap = true;
            terrainAlbedo.autoGenerateMips = false;

            terrainNormal = new RenderTexture(albedoSize, albedoSize, 0, RenderTextureFormat.ARGB2101010, RenderTextureReadWrite.Linear);
            terrainNormal.name = "Terrain Base Normal " + albedoSize + "x" + albedoSize;
            terrainNormal.useMipMap = true;
            terrainNormal.autoGenerateMips = false;

            // Multiple render targets: colour output 0 goes to albedo and output 1 to normal. Both
            // share the albedo texture's 16-bit depth buffer, the only one of the two that has
            // depth.
            var mrts = new RenderBuffer[2] {terrainAlbedo.colorBuffer, terrainNormal.colorBuffer};
            terrainCamera.SetReplacementShader(albedoNormalShader, "");
            terrainCamera.SetTargetBuffers(mrts, terrainAlbedo.depthBuffer);

            RenderTerrainCamera();


            terrainAlbedo.GenerateMips();
            terrainNormal.GenerateMips();
        }

        /// <summary>
        /// Returns early while either radiance target is missing. On the very first Update,
        /// moodChanged short-circuits the SetupRadianceRT call, so this pass does nothing that
        /// frame. The next frame then creates the targets and triggers the render.
        /// </summary>
        void RenderRadianceRT()
        {
            if (terrainRadiance == null || terrainRadianceDir == null) return;
            // Replacement shader with an empty tag makes every terrain object draw with the
            // BT-TerrainAmbient shader, writing radiance to target 0 and directionality to target
            // 1.
            terrainCamera.SetReplacementShader(ambientShader, "");
            var mrts = new RenderBuffer[2] {terrainRadiance.colorBuffer, terrainRadianceDir.colorBuffer};
            terrainCamera.SetTargetBuffers(mrts, terrainRadiance.depthBuffer);
            RenderTerrainCamera();
            if (terrainRadiance != null)
            {
                terrainRadiance.GenerateMips();
                
            }
            if (terrainRadianceDir != null)
            {
                terrainRadianceDir.GenerateMips();
            }
        }

        /// <summary>
        /// Binds every baked texture and the height range to global shader properties on each
        /// Update, and turns on the _PROBEARRAY keyword. OnDestroy turns that keyword back off.
        /// </summary>
        void SetGlobalTextures()
        {


            Shader.SetGlobalTexture(Uniforms._BT_TerrainSplat0, terrainSplat0);
            Shader.SetGlobalTexture(Uniforms._BT_TerrainSplat1, terrainSplat1);
                
            // With a container, its pre-made albedo and normal textures are published. Otherwise
            // the ones rendered by RenderAlbedoNormal are published.
            if (textureContainer != null)
            {
                Shader.SetGlobalTexture(Uniforms._BT_TerrainAlbedo, textureContainer.albedoTexture);
                Shader.SetGlobalTexture(Uniforms._BT_TerrainNormal, textureContainer.normalTexture);
                
            }
            else
            {
                Shader.SetGlobalTexture(Uniforms._BT_TerrainAlbedo, terrainAlbedo);
                Shader.SetGlobalTexture(Uniforms._BT_TerrainNormal, terrainNormal);
              
            }

            Shader.SetGlobalTexture(Uniforms._BT_TerrainHeight, terrainHeight);
            Shader.SetGlobalTexture(Uniforms._BT_TerrainNormalTex, terrainNormalTex);

            Shader.SetGlobalTexture(Uniforms._BT_TerrainRadiance, terrainRadiance);
            Shader.SetGlobalTexture(Uniforms._BT_TerrainDirectionality, terrainRadianceDir);

            // Packs low, high and midpoint heights. For example, low 10 and high 90 give (10, 90,
            // 50, 1).
            Shader.SetGlobalVector(Uniforms._BT_TerrainSize, new Vector4(lowPoint, highPoint, (lowPoint + highPoint) / 2, 1f));

            Shader.SetGlobalTexture(Uniforms._BT_ProbeArray, probeTexArray);
            Shader.EnableKeyword("_PROBEARRAY");

            Shader.SetGlobalTexture(Uniforms._BT_TerrainFlow, terrainFlow);
            Shader.SetGlobalTexture(Uniforms._BT_TerrainSky, terrainSkyVisibilty);
        }

        /// <summary>
        /// Samples the scene's light probes on a probeSize x probeSize grid over the 2048-unit
        /// square centred on the origin. It stores three coefficient vectors per sample, one per
        /// colour channel, in the three layers of a half-float texture array.
        /// </summary>
        void UpdateProbeArray()
        {
            // The array is reused across calls and only rebuilt when probeSize no longer matches
            // its size, so repeated mood updates just overwrite its pixels.
            if (probeTexArray == null || probeTexArray.width != probeSize || probeTexArray.height != probeSize)
            {
                probeTexArray = new Texture2DArray(probeSize, probeSize, 3, TextureFormat.RGBAHalf, false, true);
                probeTexArray.name = "Lightprobe Texture Array: " + probeTexArray.width + "x" + probeTexArray.height + "x" + probeTexArray.depth;
            }

            Color[] px0 = new Color[probeSize * probeSize];
            Color[] px1 = new Color[probeSize * probeSize];
            Color[] px2 = new Color[probeSize * probeSize];
            SphericalHarmonicsL2 sh;
            Vector4[] _SHAr = new Vector4[7];

            for (int x = 0; x < probeSize; x++)
            {
                for (int y = 0; y < probeSize; y++)
                {
                    // Row-major index with x as the column. The grid maps onto world x and z from
                    // -1024 up to just under 1024. With probeSize 128, x = 64 gives world x = 0.
                    int i = x + probeSize * y;
                    Vector3 pos = new Vector3(x / (float) probeSize * 2048 - 1024, 0, y / (float) probeSize * 2048 - 1024);
                    // Samples 22 units above the terrain surface at that point: 20 here plus 2 on
                    // the next line.
                    pos.y = activeTerrain.SampleHeight(pos) + 20;
                    pos.y += 2;
                    LightProbes.GetInterpolatedProbe(pos, null, out sh);
                    // For each colour channel, x, y and z take coefficients 3, 1 and 2 of the
                    // interpolated probe. The w component takes coefficient 0 minus coefficient 6.
                    for (int rgb = 0; rgb < 3; rgb++)
                    {
                        _SHAr[rgb].x = sh[rgb, 3];
                        _SHAr[rgb].y = sh[rgb, 1];
                        _SHAr[rgb].z = sh[rgb, 2];
                        _SHAr[rgb].w = (sh[rgb, 0] - sh[rgb, 6]);
                    }
                    for (int rgb = 0; rgb < 3; rgb++)
                    {
                        _SHAr[rgb + 3].x = sh[rgb, 4];
                        _SHAr[rgb + 3].y = sh[rgb, 5];
                        _SHAr[rgb + 3].z = 3 * sh[rgb, 6];
                        _SHAr[rgb + 3].w = sh[rgb, 7];
                    }
                    _SHAr[6].x = sh[0, 8];
                    _SHAr[6].y = sh[1, 8];
                    _SHAr[6].z = sh[2, 8];
                    _SHAr[6].w = 1;

                    // Layer 0 receives the red vector, layer 1 green and layer 2 blue.
                    px0[i] = _SHAr[0];
                    px1[i] = _SHAr[1];
                    px2[i] = _SHAr[2];
                }
            }

            // Each layer is uploaded at mip 0. Apply then sends the array to the GPU.
            probeTexArray.SetPixels(px0, 0, 0);
            probeTexArray.SetPixels(px1, 1, 0);
            probeTexArray.SetPixels(px2, 2, 0);
            probeTexArray.Apply();
        }


        /// <summary>
        /// Creates a disabled camera, so it draws only when RenderTerrainCamera calls Render
        /// explicitly. It looks straight down at the origin from 2048 units up, seeing only the
        /// Terrain layer.
        /// </summary>
        void SetupCamera()
        {
            terrainCameraGO = new GameObject();
            terrainCameraGO.name = "Terrain Camera";
            terrainCamera = terrainCameraGO.AddComponent<Camera>();
            terrainCameraGO.transform.position = new Vector3(0f, 2048f, 0f);
            terrainCameraGO.transform.LookAt(Vector3.zero);
            // Disabling the camera keeps it out of normal frame rendering.
            terrainCamera.enabled = false;
            terrainCamera.orthographic = true;

            terrainCamera.renderingPath = RenderingPath.Forward;
            terrainCamera.allowHDR = true;

            terrainCamera.clearFlags = CameraClearFlags.SolidColor;
            terrainCamera.backgroundColor = Color.black;

            terrainCamera.nearClipPlane = 1f;
            // The near plane of 1 and far plane of 4096 from a height of 2048 cover world heights
            // from 2047 down to -2048.
            terrainCamera.farClipPlane = 4096;

            terrainCamera.cullingMask = 1 << LayerMask.NameToLayer("Terrain");
            terrainCamera.useOcclusionCulling = false;
            // An orthographic size of 1024 is half the view height, so the camera sees a 2048x2048
            // square centred on the origin. This matches the grid used by UpdateProbeArray.
            terrainCamera.orthographicSize = 1024;
        }



        /// <summary>
        /// Reads the heightmap into a 1025x1025 half-float height texture and the interpolated
        /// normals into a 1024x1024 RGB texture. It tracks the lowest and highest heights along the
        /// way, then publishes both textures globally. Previous textures are destroyed first, so
        /// calling this again does not keep old copies alive.
        /// </summary>
        void TerrainHeightToTexture()
        {
            generatedTerrainHeight = true;
            System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
            sw.Start();

            TerrainData terrainData = activeTerrain.terrainData;

            if (terrainHeight != null)
                DestroyImmediate(terrainHeight);

            if (terrainNormalTex != null)
                DestroyImmediate(terrainNormalTex);


            // 1025 matches the sample count per side that the loop below reads with GetHeight.
            terrainHeight = new Texture2D(1025, 1025, TextureFormat.RHalf, true, true);
            terrainHeight.wrapMode = TextureWrapMode.Clamp;
            terrainHeight.name = "Terrain Height: " + terrainHeight.width + "x" + terrainHeight.height;

            terrainNormalTex = new Texture2D(1024, 1024, TextureFormat.RGB24, true, true);
            terrainNormalTex.wrapMode = TextureWrapMode.Clamp;
            terrainNormalTex.name = "Terrain Normal: " + terrainNormalTex.width + "x" + terrainNormalTex.height;

            // 1050625 is 1025 x 1025 height texels. 1048576 is 1024 x 1024 normal texels.
            var heightPixels = new Color[1050625];
            var normalPixels = new Color[1048576];

            // The running min starts at 2048 and the max at 0. Each sample then lowers lowPoint or
            // raises highPoint, so heights of 5 and 120 end with lowPoint 5 and highPoint 120.
            lowPoint = 2048;
            highPoint = 0;

            for (int x = 0; x < 1025; x++)
            {
                for (int y = 0; y < 1025; y++)
                {
                    int width = x;
                    int height = y;


                    float h = terrainData.GetInterpolatedHeight(width / 1025f, height / 1025f);

                    // GetHeight reads the raw heightmap sample at integer index (x, y), and that
                    // value is what gets stored.
                    h = terrainData.GetHeight(width, height);


                    heightPixels[x + (1025 * y)] = new Color(h, h, h, h);
                    lowPoint = Mathf.Min(lowPoint, h);
                    highPoint = Mathf.Max(highPoint, h);
                }
            }

            for (int x = 0; x < 1024; x++)
            {
                for (int y = 0; y < 1024; y++)
                {
                    int width = x;
                    int height = y;

                    Vector3 normal = terrainData.GetInterpolatedNormal(width / 1024f, height / 1024f);

                    // Remaps each normal component from -1..1 into 0..1. An upward normal (0, 1,
                    // 0) is stored as (0.5, 1, 0.5).
                    normalPixels[x + (1024 * y)] = new Color(normal.x * 0.5f + 0.5f, normal.y * 0.5f + 0.5f,
                        normal.z * 0.5f + 0.5f, 0f);
                }
            }

            terrainHeight.SetPixels(heightPixels);
            // Builds mips and makes the height texture non-readable, freeing its CPU copy once
            // uploaded.
            terrainHeight.Apply(true, true);

            Shader.SetGlobalTexture(Uniforms._BT_TerrainHeight, terrainHeight);

            terrainNormalTex.SetPixels(normalPixels);
            // Keeps the normal texture readable because Compress on the next line needs its CPU
            // pixel data.
            terrainNormalTex.Apply(true, false);

            terrainNormalTex.Compress(true);
            Shader.SetGlobalTexture(Uniforms._BT_TerrainNormalTex, terrainNormalTex);

            sw.Stop();
        }

        void CalculateTerrainSky()
        {
            // skyConstantUpdate rebuilds and recomputes the texture every frame. Otherwise this
            // runs only when the texture is missing or skySize has changed.
            // Skipped until Init has produced the height and normal textures.
            if (terrainHeight == null || terrainNormalTex == null) return;
            if(terrainSkyVisibilty == null || terrainSkyVisibilty.width != skySize || terrainSkyVisibilty.height != skySize || skyConstantUpdate)
            {
                DestroyImmediate(terrainSkyVisibilty);
                terrainSkyVisibilty = new RenderTexture(skySize, skySize, 0, RenderTextureFormat.R8, RenderTextureReadWrite.Linear);
                terrainSkyVisibilty.name = "Terrain Sky Visibility: " + skySize + "x" + skySize;
                terrainSkyVisibilty.useMipMap = true;
                terrainSkyVisibilty.autoGenerateMips = false;
                terrainSkyVisibilty.Create();


                // Graphics.Blit passes the height texture as _MainTex, while the normal texture is
                // supplied separately under _NormalTex.
                skyVisibilityMaterial.SetTexture("_NormalTex", terrainNormalTex);
                Graphics.Blit(terrainHeight, terrainSkyVisibilty, skyVisibilityMaterial, 0);


                terrainSkyVisibilty.GenerateMips();
            }
        }

        void TerrainSplatsToTexture()
        {
            TerrainData terrainData = activeTerrain.terrainData;

            if (terrainSplat0 != null)
                DestroyImmediate(terrainSplat0);
            if (terrainSplat1 != null)
                DestroyImmediate(terrainSplat1);


            terrainSplat0 = new Texture2D(terrainData.alphamapWidth, terrainData.alphamapHeight, TextureFormat.ARGB32, true, true);
            terrainSplat1 = new Texture2D(terrainData.alphamapWidth, terrainData.alphamapHeight, TextureFormat.ARGB32, true, true);
            terrainSplat0.name = "Terrain Splat 0";
            terrainSplat1.name = "Terrain Splat 1";

            var splat0pixels = new Color32[terrainData.alphamapWidth * terrainData.alphamapHeight];
            var splat1pixels = new Color32[terrainData.alphamapWidth * terrainData.alphamapHeight];

            var alphaMap = terrainData.GetAlphamaps(0, 0, terrainData.alphamapWidth, terrainData.alphamapHeight);

            for (int x = 0; x < terrainData.alphamapWidth; x++)
            {
                for (int y = 0; y < terrainData.alphamapHeight; y++)
                {
                    splat0pixels[y + terrainData.alphamapHeight * x] = new Color32((byte) (alphaMap[x, y, 0] * 255), (byte) (alphaMap[x, y, 1] * 255), (byte) (alphaMap[x, y, 2] * 255), (byte) (alphaMap[x, y, 3] * 255));
                    splat1pixels[y + terrainData.alphamapHeight * x] = new Color32((byte) (alphaMap[x, y, 4] * 255), (byte) (alphaMap[x, y, 5] * 255), (byte) (alphaMap[x, y, 6] * 255), (byte) (alphaMap[x, y, 7] * 255));
                }
            }

            terrainSplat0.SetPixels32(splat0pixels);
            terrainSplat1.SetPixels32(splat1pixels);

            terrainSplat0.Apply(true, true);
            terrainSplat1.Apply(true, true);
        }

        /// <summary>
        /// Takes references to splat textures owned elsewhere, either the container's textures or
        /// the _ControlA and _ControlB textures of the terrain's material template. OnDestroy
        /// therefore does not destroy them.
        /// </summary>
        void GatherTerrainSplats()
        {
            if (textureContainer != null)
            {
                terrainSplat0 = textureContainer.splat0Texture;
                terrainSplat1 = textureContainer.splat1Texture;
            }
            else
            {
                var mat = activeTerrain.materialTemplate;
                // The cast requires those material slots to hold Texture2D assets.
                terrainSplat0 = (Texture2D) mat.GetTexture("_ControlA");
                terrainSplat1 = (Texture2D) mat.GetTexture("_ControlB");
            }
        }

        void CleanTerrain()
        {
    
        }

        /// <summary>
        /// Must be called after an active terrain exists. The container is looked up first because
        /// GatherTerrainSplats and Update both branch on it. Height baking comes before the camera
        /// setup, because Update's flow and sky steps depend on terrainHeight.
        /// </summary>
        public void Init()
        {
            textureContainer = activeTerrain.GetComponent<TerrainTextureContainer>();
            TerrainHeightToTexture();
            GatherTerrainSplats();
            SetupCamera();
            CleanTerrain();
        }

        /// <summary>
        /// Only in play mode does this set hasInstance. It then disables EnvironmentOverlays on the
        /// main camera if that camera and component are present.
        /// </summary>
        void Awake()
        {
            if (!Application.isPlaying) return;
            hasInstance = true;
            if (Camera.main == null) return;
            var overlays = Camera.main.GetComponent<EnvironmentOverlays>();
            if (overlays != null) overlays.Disable();
        }

        /// <summary>
        /// Repeats the overlay disabling every time the component is enabled, and does so in edit
        /// mode too, since there is no isPlaying check here.
        /// </summary>
        void OnEnable()
        {
            if (Camera.main == null) return;
            var overlays = Camera.main.GetComponent<EnvironmentOverlays>();
            if (overlays != null) overlays.Disable();
        }


        /// <summary>
        /// Per-frame driver. It recreates the camera if missing, refreshes radiance and probes when
        /// stale, and fills in missing albedo, normal, flow and sky textures. It then rebinds all
        /// globals.
        /// </summary>
        void Update()
        {
            if (terrainCameraGO == null) SetupCamera();
            // Because || short-circuits, SetupRadianceRT runs only when moodChanged is false. A
            // pending mood change therefore renders with the existing targets, and resizing waits
            // until the next frame.
            if (moodChanged || SetupRadianceRT() || constantRadianceUpdate)
            {
                moodChanged = false;
                RenderRadianceRT();
                UpdateProbeArray();
            }

            // Albedo and normal are rendered only without a container, and only when missing or no
            // longer created on the GPU.
            if (textureContainer == null)
            {
                if (terrainAlbedo == null || terrainNormal == null || !terrainAlbedo.IsCreated() || !terrainNormal.IsCreated())
                    RenderAlbedoNormal();
            }
            SetupTerrainFlowRT();
            CalculateTerrainSky();
            SetGlobalTextures();
        }

        /// <summary>
        /// Releases the textures and materials created here and turns off the _PROBEARRAY keyword.
        /// Splat textures and container textures are left untouched, since this component only
        /// references them.
        /// </summary>
        void OnDestroy()
        {
            hasInstance = false;
            Shader.DisableKeyword("_PROBEARRAY");

            if (terrainHeight != null && generatedTerrainHeight)
            {
                DestroyImmediate(terrainHeight);
                terrainHeight = null;
            }

            if (terrainNormalTex != null && generatedTerrainHeight)
            {
                DestroyImmediate(terrainNormalTex);
                terrainNormalTex = null;
            }

            // Albedo and normal are destroyed only on the no-container path, the one where
            // RenderAlbedoNormal creates them.
            if (textureContainer == null)
            {
                if (terrainAlbedo != null)
                {
                    DestroyImmediate(terrainAlbedo);
                    terrainAlbedo = null;
                }

                if (terrainNormal != null)
                {
                    DestroyImmediate(terrainNormal);
                    terrainNormal = null;
                }
            }

            if (terrainRadiance != null)
            {
                DestroyImmediate(terrainRadiance);
                terrainRadiance = null;
            }

            if (terrainRadianceDir != null)
            {
                DestroyImmediate(terrainRadianceDir);
                terrainRadianceDir = null;
            }


            if (probeTexArray != null)
            {
                DestroyImmediate(probeTexArray);
                probeTexArray = null;
            }

            // The lazily created materials are destroyed here as well. Their null-guarded property
            // getters would create fresh ones if they were used again.
            if (_gradientMaterial != null)
            {
                DestroyImmediate(_gradientMaterial);
                _gradientMaterial = null;
            }
            if (terrainFlow != null)
            {
                DestroyImmediate(terrainFlow);
                terrainFlow = null;
            }
            if (_skyVisibilityMaterial != null)
            {
                DestroyImmediate(_skyVisibilityMaterial);
                _skyVisibilityMaterial = null;
            }
            
            if (terrainSkyVisibilty != null)
            {
                DestroyImmediate(terrainSkyVisibilty);
                terrainSkyVisibilty = null;
            }
        }
    }
}
