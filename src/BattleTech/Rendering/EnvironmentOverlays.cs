/*
 * Renders the active terrain from a fixed overhead orthographic camera into offscreen textures,
 * then publishes them as global shader values before each render of the camera carrying this
 * component, together with snow, rain and noise settings. OnPreRender drives everything. When
 * heightDirty is set or the height texture is lost, it builds the hidden camera and runs
 * TerrainRTRender. That method draws a height pass, then either adopts baked albedo and normal
 * maps from a TerrainEdge on the terrain or renders them and copies them into mipmapped
 * Texture2Ds. A separate ambient pass re-runs when ambientDirty is set, and the render-texture
 * properties recreate lost targets lazily, setting the dirty flags so the next frame redraws them.
 * If a TerrainTextures object exists at Awake or OnEnable, the disabled flag stops all terrain
 * passes and terrain texture binding.
 */
using UnityEngine;
using UnityEngine.Rendering;
using System;

namespace BattleTech.Rendering
{
    [ExecuteInEditMode]
    [ImageEffectAllowedInSceneView]
    public class EnvironmentOverlays : MonoBehaviour
    {
        /// <summary>
        /// Published as _BT_TerrainDistance only in play mode; in the editor OnPreRender publishes
        /// 20000 instead.
        /// </summary>
        [HideInInspector]
        public float terrainDistance = 1000;
        /// <summary>
        /// Set whenever a terrain render target is rebuilt; OnPreRender reruns TerrainRTRender
        /// while it is true and clears it afterwards.
        /// </summary>
        private bool heightDirty = true;
        /// <summary>
        /// Public so other code can force the ambient pass to re-render on the next OnPreRender;
        /// not serialized, so it starts true.
        /// </summary>
        [NonSerialized]
        public bool ambientDirty = true;

        /// <summary>
        /// Sets the height texture resolution and also the overhead camera's height, orthographic
        /// half-size and half far plane. With the camera at y = 1024, near 1 and far 2048, it sees
        /// 2048 world units square and heights from 1023 down to -1024.
        /// </summary>
        private const int terrainSize = 1024;
        // The internal resolution of the offline terrain textures
        private const int rtSize = 2048;
        private const int rtHeightSize = 1024;
        /// <summary>
        /// Ambient texture resolution; the property checks it together with ambientFormat, so
        /// changing either one recreates the texture.
        /// </summary>
        private const int ambientSize = 512;
        private const RenderTextureFormat ambientFormat = RenderTextureFormat.ARGBHalf;

        [Header("Snow")]
        public GameObject snowDirection;
        public Color snowColor;
        [Range(0, 1)]
        public float snowSmoothness;
        public Texture2D snowNormal;

        [Header("Noise")]
        public Texture3D noiseTexture3D;

        [Header("Rain")]
        public Texture2D raindropTexture;
        [Range(0, 1)]
        public float snowAmount;
        public bool enableSnow;

        // Terrain stuff
        [SerializeField]
        private GameObject terrainCameraObject;
        /// <summary>
        /// Not serialized; TerrainCameraCreate finds it on terrainCameraObject or adds it there.
        /// </summary>
        [NonSerialized]
        private Camera terrainCamera;
        /// <summary>
        /// Recomputed from the terrain camera in every OnPreRender and set globally as
        /// _BT_TerrainVP.
        /// </summary>
        private Matrix4x4 terrainVP;
        /// <summary>
        /// Set only by Disable and never cleared in this class, so once true the terrain passes and
        /// terrain texture binding stay off.
        /// </summary>
        private bool disabled;

        /// <summary>
        /// Returns the height target, rebuilding it when it is missing, has lost its GPU contents,
        /// or differs from terrainSize; a rebuild sets heightDirty so the next OnPreRender redraws
        /// it.
        /// </summary>
        public RenderTexture terrainHeightRT
        {
            get
            {
                if (_terrainHeightRT == null || !_terrainHeightRT.IsCreated() ||
                    _terrainHeightRT.width != terrainSize || _terrainHeightRT.height != terrainSize)
                {
                    DestroyImmediate(_terrainHeightRT);
                    // Half-float linear target, 1024 square, without mips, sampled bilinearly and
                    // clamped at the terrain border.
                    _terrainHeightRT = new RenderTexture(terrainSize, terrainSize, 0, RenderTextureFormat.ARGBHalf,
                        RenderTextureReadWrite.Linear)
                    {
                        name = "Terrain Height RT: " + terrainSize + "x" + terrainSize,
                        filterMode = FilterMode.Bilinear,
                        wrapMode = TextureWrapMode.Clamp,
                        useMipMap = false,
                        autoGenerateMips = false
                    };
                    _terrainHeightRT.Create();
                    heightDirty = true;
                }
                return _terrainHeightRT;
            }
        }

        /// <summary>
        /// Same lazy rebuild as the height target, at rtSize. Its mip levels are filled only by the
        /// explicit GenerateMips call in TerrainRTRender, since autoGenerateMips is off.
        /// </summary>
        public RenderTexture terrainAlbedoRT
        {
            get
            {
                if (_terrainAlbedoRT == null || !_terrainAlbedoRT.IsCreated() ||
                    _terrainAlbedoRT.width != rtSize || _terrainAlbedoRT.height != rtSize)
                {
                    DestroyImmediate(_terrainAlbedoRT);
                    _terrainAlbedoRT = new RenderTexture(rtSize, rtSize, 0, RenderTextureFormat.ARGB32,
                        RenderTextureReadWrite.Linear)
                    {
                        name = "Terrain Albedo RT: " + rtSize + "x" + rtSize,
                        filterMode = FilterMode.Bilinear,
                        wrapMode = TextureWrapMode.Clamp,
                        useMipMap = true,
                        autoGenerateMips = false
                    };
                    _terrainAlbedoRT.Create();
                    heightDirty = true;
                }
                return _terrainAlbedoRT;
            }
        }

        /// <summary>
        /// Normal counterpart of terrainAlbedoRT, with the same rebuild rule and the same need for
        /// GenerateMips before copying.
        /// </summary>
        public RenderTexture terrainNormalRT
        {
            get
            {
                if (_terrainNormalRT == null || !_terrainNormalRT.IsCreated() ||
                    _terrainNormalRT.width != rtSize || _terrainNormalRT.height != rtSize)
                {
                    DestroyImmediate(_terrainNormalRT);
                    _terrainNormalRT = new RenderTexture(rtSize, rtSize, 0, RenderTextureFormat.ARGB32,
                        RenderTextureReadWrite.Linear)
                    {
                        name = "Terrain Normal RT: " + rtSize + "x" + rtSize,
                        filterMode = FilterMode.Bilinear,
                        wrapMode = TextureWrapMode.Clamp,
                        useMipMap = true,
                        autoGenerateMips = false
                    };
                    _terrainNormalRT.Create();
                    heightDirty = true;
                }
                return _terrainNormalRT;
            }
        }

        private RenderTexture _terrainHeightRT;
        private RenderTexture _terrainAlbedoRT;
        private RenderTexture _terrainNormalRT;
        private RenderTexture _terrainAmbientRT;
        /// <summary>
        /// Cached from the active terrain; its baked maps replace rendering, and Disable and
        /// OnDisable never destroy the textures it holds.
        /// </summary>
        private TerrainEdge edge;

        /// <summary>
        /// Rebuilt when missing, lost, the wrong size or not in ambientFormat; a rebuild sets
        /// ambientDirty so OnPreRender renders the ambient pass into it.
        /// </summary>
        private RenderTexture terrainAmbientRT
        {
            get
            {
                if (_terrainAmbientRT == null || !_terrainAmbientRT.IsCreated() ||
                    _terrainAmbientRT.width != ambientSize || _terrainAmbientRT.height != ambientSize ||
                    _terrainAmbientRT.format != ambientFormat)
                {
                    DestroyImmediate(_terrainAmbientRT);
                    _terrainAmbientRT = new RenderTexture(ambientSize, ambientSize, 0, ambientFormat,
                        RenderTextureReadWrite.Linear)
                    {
                        name = "Terrain Ambient RT: " + ambientSize + "x" + ambientSize,
                        filterMode = FilterMode.Bilinear,
                        wrapMode = TextureWrapMode.Clamp,
                        useMipMap = false
                    };
                    _terrainAmbientRT.Create();
                    ambientDirty = true;
                }
                return _terrainAmbientRT;
            }
        }

        /// <summary>
        /// Textures bound globally as terrain normal and albedo: either the TerrainEdge's baked
        /// maps or the copies made by CopyRT.
        /// </summary>
        private Texture2D terrainNormalTex;
        private Texture2D terrainAlbedoTex;

        /// <summary>
        /// Builds a fresh mipmapped linear Texture2D of rtSize into destination, replacing the
        /// reference the caller held, and fills every mip level from source. It then releases
        /// source's GPU memory; the matching property recreates that target on its next access.
        /// </summary>
        private void CopyRT(RenderTexture source, ref Texture2D destination)
        {
            destination = new Texture2D(rtSize, rtSize, TextureFormat.ARGB32, true, true)
            {
                filterMode = FilterMode.Trilinear,
                wrapMode = TextureWrapMode.Clamp
            };
            if (SystemInfo.copyTextureSupport == CopyTextureSupport.None)
            {
                // If we don't have access to CopyTexture then ReadPixels works but is slower
                RenderTexture.active = source;
                // The final true recalculates the mip chain on the CPU from the level-0 pixels
                // just read.
                destination.ReadPixels(new Rect(0, 0, rtSize, rtSize), 0, 0, true);
                RenderTexture.active = null;
                // Note: Apply() here becomes very slow when there are a lot of extra RenderTextures active
                destination.Apply(true, true);
            }
            else
            {
                // Copies level by level on the GPU; a 2048 texture has 12 levels (2048 down to 1).
                // The levels must already hold data, which is why TerrainRTRender calls
                // GenerateMips before copying.
                for (var i = 0; i < destination.mipmapCount; i++)
                    Graphics.CopyTexture(source, 0, i, destination, 0, i);
            }
            source.Release();
        }

        /// <summary>
        /// Uses the Inspector object if set, otherwise creates a hidden, unsaved object at height
        /// terrainSize looking at the origin. Camera settings are applied only when a camera has to
        /// be added, so a camera already on an assigned object keeps its own settings.
        /// </summary>
        private void TerrainCameraCreate()
        {
            // Create the camera from scratch if its not set up in the Inspector
            if (terrainCameraObject == null)
            {
                terrainCameraObject = new GameObject();
                terrainCameraObject.name = "Terrain RenderTexture Camera";
                terrainCameraObject.hideFlags = HideFlags.HideAndDontSave;
                terrainCameraObject.transform.position = new Vector3(0, terrainSize, 0);
                terrainCameraObject.transform.LookAt(Vector3.zero);
            }
            if (terrainCamera == null) terrainCamera = terrainCameraObject.GetComponent<Camera>();

            // All of the camera's properties need to be set correctly. It shouldn't render anything in the scene, behind it or above it.
            if (terrainCamera == null)
            {
                terrainCamera = terrainCameraObject.AddComponent<Camera>();
                // Disabled so it draws only through the explicit Render calls in this class.
                terrainCamera.enabled = false;
                terrainCamera.targetTexture = terrainHeightRT;

                terrainCamera.orthographic = true;
                // Prevent this camera from doing extra rendering
                terrainCamera.renderingPath = RenderingPath.Forward;
                terrainCamera.allowHDR = true;
                terrainCamera.clearFlags = CameraClearFlags.SolidColor;
                terrainCamera.backgroundColor = Color.black;

                // Height prepass is the default replacement; each pass sets its own shader before
                // rendering.
                terrainCamera.SetReplacementShader(Shader.Find("Hidden/BT-WorldDistancePrepass"), "");

                terrainCamera.orthographicSize = terrainSize;
                terrainCamera.nearClipPlane = 1;
                terrainCamera.farClipPlane = terrainSize * 2f;

                // Limits drawing to the Terrain layer, so objects on other layers never reach the
                // offscreen textures.
                terrainCamera.cullingMask = 1 << LayerMask.NameToLayer("Terrain");
                terrainCamera.useOcclusionCulling = false;
            }
        }

        /// <summary>
        /// Requires a non-null Terrain.activeTerrain and a prepared terrainCamera, both of which
        /// OnPreRender ensures first. Renders the height pass, then either adopts the TerrainEdge's
        /// baked albedo and normal maps or renders both in one multiple-target pass and copies them
        /// into Texture2Ds.
        /// </summary>
        public void TerrainRTRender()
        {
            Terrain t = Terrain.activeTerrain;

            // Save the state of a few things so they don't get changed by the pre-passes
            t.treeDistance = 0;
            // A pixel error of 0 draws the heightmap at full detail for the pass; the old value is
            // restored after the height render.
            float pE = t.heightmapPixelError;
            t.heightmapPixelError = 0;

            bool b = t.drawHeightmap;
            // Forced on so the terrain is drawn even if its heightmap is hidden in the scene.
            t.drawHeightmap = true;

            // TERRAIN HEIGHT PASS
            // Exclude everything and only include the terrain.
            terrainCamera.SetReplacementShader(Shader.Find("Hidden/BT-WorldDistancePrepass"), "");
            terrainCamera.targetTexture = terrainHeightRT;
            terrainCamera.Render();

            // Restore the state of a few things
            t.heightmapPixelError = pE;
            t.drawHeightmap = b;

            bool earlyReturn = false;

            if (edge == null)
            {
                edge = t.GetComponent<TerrainEdge>();
            }

            // Both baked maps must be present; if either is missing, the far pass renders both.
            if (edge != null && edge.terrainAlbedo != null && edge.terrainNormal != null)
            {
                earlyReturn = true;

                terrainAlbedoTex = edge.terrainAlbedo;
                terrainNormalTex = edge.terrainNormal;

                // The getters build these targets if needed; while baked maps are in use they are
                // discarded and destroyed.
                if (terrainAlbedoRT.IsCreated())
                {
                    terrainAlbedoRT.DiscardContents();
                    Destroy(terrainAlbedoRT);
                }

                if (terrainNormalRT.IsCreated())
                {
                    terrainNormalRT.DiscardContents();
                    Destroy(terrainNormalRT);
                }
            }

            if (!earlyReturn)
            {
                // TERRAIN ALBEDO + NORMALS PASS
                RenderBuffer[] renderBuffers = new RenderBuffer[2] { terrainAlbedoRT.colorBuffer, terrainNormalRT.colorBuffer };
                // Binds both colour buffers as simultaneous targets 0 and 1, with the albedo
                // target's depth buffer.
                terrainCamera.SetReplacementShader(Shader.Find("Hidden/BT-Terrain-FarPass"), "");
                terrainCamera.SetTargetBuffers(renderBuffers, terrainAlbedoRT.depthBuffer);
                t.drawHeightmap = true;
                terrainCamera.Render();
                t.drawHeightmap = b;

                // The color render texture needs to be set up for creating mip maps
                terrainAlbedoRT.GenerateMips();
                terrainNormalRT.GenerateMips();

                // Each copy replaces the texture reference and then releases its source target.
                CopyRT(terrainAlbedoRT, ref terrainAlbedoTex);
                CopyRT(terrainNormalRT, ref terrainNormalTex);
            }

            // Trees return to a draw distance of 200 after the passes, whatever value they had
            // before.
            t.treeDistance = 200;
        }

        private void TerrainCameraCleanup()
        {
        }

        /// <summary>
        /// Marks the component disabled and destroys every render target and copied texture it
        /// made; textures belonging to the TerrainEdge are only dropped from the fields.
        /// </summary>
        public void Disable()
        {
            disabled = true;

            if (_terrainHeightRT != null)
            {
                DestroyImmediate(_terrainHeightRT);
                _terrainHeightRT = null;
            }

            if (_terrainAlbedoRT != null)
            {
                DestroyImmediate(_terrainAlbedoRT);
                _terrainAlbedoRT = null;
            }

            if (_terrainNormalRT != null)
            {
                DestroyImmediate(_terrainNormalRT);
                _terrainNormalRT = null;
            }

            if (terrainAlbedoTex != null)
            {
                // Skips destruction when the texture is the TerrainEdge's own map.
                if (edge == null || terrainAlbedoTex != edge.terrainAlbedo)
                    DestroyImmediate(terrainAlbedoTex);
                terrainAlbedoTex = null;
            }

            if (terrainNormalTex != null)
            {
                if (edge == null || terrainNormalTex != edge.terrainNormal)
                    DestroyImmediate(terrainNormalTex);
                terrainNormalTex = null;
            }

            if (_terrainAmbientRT != null)
            {
                DestroyImmediate(_terrainAmbientRT);
                _terrainAmbientRT = null;
            }

            TerrainCameraCleanup();
        }

        /// <summary>
        /// A TerrainTextures object in the scene supersedes this component, so it disables itself
        /// here and again on each enable.
        /// </summary>
        private void Awake()
        {
            heightDirty = true;
            ambientDirty = true;
            if (FindObjectOfType<TerrainTextures>() != null)
            {
                Disable();
            }
        }

        private void OnEnable()
        {
            // Forces a full redraw after re-enabling, since OnDisable destroyed the targets.
            heightDirty = true;
            ambientDirty = true;
            if (FindObjectOfType<TerrainTextures>() != null)
            {
                Disable();
            }
        }

        /// <summary>
        /// Runs before the camera carrying this component renders. It first redraws the terrain
        /// targets when dirty or lost and renders ambient when needed. Then it publishes snow,
        /// noise, rain, the terrain view-projection and the terrain textures globally.
        /// </summary>
        private void OnPreRender()
        {
            if (Application.isPlaying)
            {
                Shader.SetGlobalFloat("_BT_TerrainDistance", terrainDistance);
            }

            if (!heightDirty && Terrain.activeTerrain != null && !disabled)
            {
                // A lost or destroyed height target triggers the full terrain render even without
                // a dirty flag.
                if (_terrainHeightRT == null || !_terrainHeightRT.IsCreated())
                {
                    heightDirty = true;
                }
            }

            if (heightDirty && Terrain.activeTerrain != null && !disabled)
            {
                TerrainCameraCreate();
                TerrainRTRender();
                heightDirty = false;
            }

            if (Terrain.activeTerrain != null)
            {
                if (_terrainAmbientRT == null || !_terrainAmbientRT.IsCreated() || ambientDirty)
                {
                    if (!disabled)
                    {
                        // Reuses the terrain camera with the ambient replacement shader; the
                        // property access rebuilds the target first if needed.
                        terrainCamera.SetReplacementShader(Shader.Find("Hidden/BT-TerrainAmbient"), "");
                        terrainCamera.targetTexture = terrainAmbientRT;
                        terrainCamera.Render();
                        ambientDirty = false;
                    }
                }
            }

            // Snow
            Vector3 snowVector3 = new Vector3(0, 1, 0);
            Quaternion snowRot = Quaternion.identity;
            if (snowDirection)
            {
                // For example, an object with identity rotation has up (0,1,0), giving a snow
                // vector of (0,-1,0).
                snowVector3 = -snowDirection.transform.up.normalized;
                snowRot = snowDirection.transform.rotation;
            }

            // Rotation only, with no translation or scale.
            Matrix4x4 snowMatrix = Matrix4x4.TRS(Vector3.zero, snowRot, Vector3.one);

            // Noise
            Shader.SetGlobalTexture("_BT_NoiseTex3D", noiseTexture3D);

            // Rain
            Shader.SetGlobalTexture("_BT_RainDrop", raindropTexture);

            // When snow is off, the snow globals are not written this frame and keep any values
            // set earlier.
            if (enableSnow)
            {
                Shader.SetGlobalMatrix("_BT_WorldToSnow", snowMatrix);
                Shader.SetGlobalVector("_BT_SnowDirection", snowVector3);
                Shader.SetGlobalColor("_BT_SnowColor", snowColor);
                Shader.SetGlobalFloat("_BT_SnowSmoothness", snowSmoothness);
                Shader.SetGlobalTexture("_BT_SnowNormal", snowNormal);
                Shader.SetGlobalFloat("_BT_SnowAmount", snowAmount);
            }

            // If the terrain exists in the scene but the camera hasn't been created, create it now
            if (terrainCamera == null)
            {
                TerrainCameraCreate();
            }

            Matrix4x4 views = terrainCamera.worldToCameraMatrix;
            // Converts the projection to the graphics API's convention; false means the result is
            // not for rendering into a texture.
            Matrix4x4 proj = GL.GetGPUProjectionMatrix(terrainCamera.projectionMatrix, false);
            // Projection times view maps a world position straight into the terrain camera's clip
            // space, the same space the height pass was rendered in.
            terrainVP = proj * views;

            Shader.SetGlobalMatrix("_BT_TerrainVP", terrainVP);

            // Skipped when a TerrainTextures instance exists, leaving the terrain textures to it.
            if (!TerrainTextures.hasInstance && !disabled)
            {
                Shader.SetGlobalTexture("_BT_TerrainHeight", terrainHeightRT);
                Shader.SetGlobalTexture("_BT_TerrainAlbedo", terrainAlbedoTex);
                Shader.SetGlobalTexture("_BT_TerrainNormal", terrainNormalTex);
                Shader.SetGlobalTexture("_BT_TerrainAmbient", terrainAmbientRT);
            }

            if (Application.isPlaying)
            {
                Shader.SetGlobalFloat("_BT_TerrainDistance", terrainDistance);
            }
            else
            {
                // Set the distance really high in the editor so it updates as we move around the scene
                Shader.SetGlobalFloat("_BT_TerrainDistance", 20000);
            }
        }

        /// <summary>
        /// Releases the same resources as Disable but leaves disabled unchanged, so re-enabling
        /// rebuilds everything.
        /// </summary>
        private void OnDisable()
        {
            if (_terrainHeightRT != null)
            {
                DestroyImmediate(_terrainHeightRT);
                _terrainHeightRT = null;
            }

            if (_terrainAlbedoRT != null)
            {
                DestroyImmediate(_terrainAlbedoRT);
                _terrainAlbedoRT = null;
            }

            if (_terrainNormalRT != null)
            {
                DestroyImmediate(_terrainNormalRT);
                _terrainNormalRT = null;
            }

            if (terrainAlbedoTex != null)
            {
                if (edge == null || terrainAlbedoTex != edge.terrainAlbedo)
                    DestroyImmediate(terrainAlbedoTex);
                terrainAlbedoTex = null;
            }

            if (terrainNormalTex != null)
            {
                if (edge == null || terrainNormalTex != edge.terrainNormal)
                    DestroyImmediate(terrainNormalTex);
                terrainNormalTex = null;
            }

            if (_terrainAmbientRT != null)
            {
                DestroyImmediate(_terrainAmbientRT);
                _terrainAmbientRT = null;
            }

            TerrainCameraCleanup();
        }
    }
}
