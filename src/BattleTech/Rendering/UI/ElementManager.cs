/*
 * Collects UI effect objects (creep outlines, sweep decals, bleeps, movement dots and sweeps) that
 * register themselves while enabled. Their draws are recorded into one CommandBuffer that renders
 * into a screen-sized texture, which is published to shaders as _BT_ElementUI. Creep renderers are
 * drawn first into a temporary target. The UI texture is then cleared, decals, bleeps, instanced
 * dots and sweeps are drawn into it, and the temporary target is blitted in last through the sobel
 * material. The recording is rebuilt from the current lists on every read of uiCommandBuffer or
 * call to RefreshCommandBuffer, so list changes show only after such a rebuild.
 */
namespace BattleTech.Rendering.UI
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.Rendering;
    using ZENVORIA;
    using BattleTech.Rendering;
    using BattleTech.Rendering.UrbanWarfare;
    using BattleTech.UI;

    /// <summary>
    /// A lazily created singleton that the element components reach through ElementManager.Instance
    /// from their OnEnable and OnDisable.
    /// </summary>
    public class ElementManager : LazySingletonBehavior<ElementManager>
    {
        /// <summary>
        /// Shader property IDs are looked up once. _BT_Temp01 names the temporary creep target
        /// inside the command buffer, and _BT_ElementUI names the global texture that exposes
        /// gameUIRT to shaders.
        /// </summary>
        static class Uniforms
        {
            internal static readonly int _BT_Temp01 = Shader.PropertyToID("_BT_Temp01");
            internal static readonly int _BT_ElementUI = Shader.PropertyToID("_BT_ElementUI");
        }

        /// <summary>
        /// Transparent black with zero alpha; both targets are cleared to it, so pixels no element
        /// touches stay fully transparent.
        /// </summary>
        static Color32 clearColor = new Color32(0, 0, 0, 0);

        /// <summary>
        /// Reads the field directly, so unlike the uiCommandBuffer property it neither creates the
        /// buffer nor triggers a rebuild.
        /// </summary>
        public bool HasCommandBuffer { get { return _uiCommandBuffer != null; } }

        /// <summary>
        /// Registration lists are filled by the components' OnEnable and drained by their
        /// OnDisable, and every rebuild walks them. Nothing here removes duplicates, so each
        /// component's added flag is what keeps it from being listed twice.
        /// </summary>
        List<UIBleep> bleepContainer = new List<UIBleep>();
        List<UISweep> sweepContainer = new List<UISweep>();
        List<BTUIDecal> sweepDecalContainer = new List<BTUIDecal>();
        List<UICreep> creepContainer = new List<UICreep>();
        List<UIMovementDot> dotContainer = new List<UIMovementDot>();

        private Material _creepMaterial;

        private Material _sobelMaterial;

        /// <summary>
        /// Caps the null-material error at 100 messages; Clear does not reset it, so the cap holds
        /// for the life of this component.
        /// </summary>
        private int log100Count;

        private Material creepMaterial
        {
            get
            {
                if (_creepMaterial == null)
                {
                    _creepMaterial = new Material(Shader.Find("Hidden/BT-MechSobelGenerate"));
                }

                return _creepMaterial;
            }
        }

        /// <summary>
        /// Created on first use from the hidden sobel shader and destroyed by Clear; it supplies
        /// pass 0 for the final Blit.
        /// </summary>
        private Material sobelMaterial
        {
            get
            {
                if (_sobelMaterial == null)
                {
                    _sobelMaterial = new Material(Shader.Find("Hidden/BT-MechSobel"));
                }

                return _sobelMaterial;
            }
        }

        private Camera _mainCamera;

        /// <summary>
        /// Caches Camera.main. Unity's null comparison is also true for a destroyed camera, so a
        /// replaced main camera is looked up again on the next access.
        /// </summary>
        private Camera mainCamera
        {
            get
            {
                if (_mainCamera == null)
                {
                    _mainCamera = Camera.main;
                }

                return _mainCamera;
            }
        }

        RenderTexture _gameUIRT;

        /// <summary>
        /// Every read runs ValidateGameUIRT, so callers get a texture matching the current camera
        /// size and UI MSAA setting, which may be a newly created object.
        /// </summary>
        public RenderTexture gameUIRT
        {
            get
            {
                ValidateGameUIRT();

                return _gameUIRT;
            }
        }

        /// <summary>
        /// Recreates the texture when it is missing or has lost its GPU contents (IsCreated false).
        /// It is also recreated when its size or MSAA differs from the main camera's pixel size
        /// (screen size without a camera) or from BTCustomRenderer.UIMSAA. For example, a 1920x1080
        /// texture is kept while the camera stays 1920x1080, but after a resize to 1280x720 it is
        /// destroyed and a 1280x720 one is created.
        /// </summary>
        private void ValidateGameUIRT()
        {
            int width = mainCamera == null ? Screen.width : mainCamera.pixelWidth;
            int height = mainCamera == null ? Screen.height : mainCamera.pixelHeight;
            if (_gameUIRT == null
                || !_gameUIRT.IsCreated()
                || _gameUIRT.width != width
                || _gameUIRT.height != height
                || _gameUIRT.antiAliasing != BTCustomRenderer.UIMSAA)
            {
                DestroyImmediate(_gameUIRT);
                // Uses a 16-bit depth buffer and 8-bit ARGB colour read and written in linear
                // space; DontSave keeps it out of scene serialization.
                _gameUIRT = new RenderTexture(width, height, 16, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Linear)
                {
                    name = "Game UI RT " + width + "x" + height,
                    filterMode = FilterMode.Bilinear,
                    wrapMode = TextureWrapMode.Clamp,
                    anisoLevel = 0,
                    useMipMap = false,
                    hideFlags = HideFlags.DontSave,
                    antiAliasing = BTCustomRenderer.UIMSAA
                };
                _gameUIRT.Create();
            }
        }

        private static Shader _mechShader;

        /// <summary>
        /// These four shader lookups are cached statics; Clear nulls them, so the next access runs
        /// Shader.Find again. Their names are the same strings that UICreep.CheckShader matches.
        /// </summary>
        public static Shader mechShader
        {
            get
            {
                if (_mechShader == null)
                {
                    _mechShader = Shader.Find("BattleTech Mech Standard");
                }

                return _mechShader;
            }
        }

        private static Shader _standardShader;

        public static Shader standardShader
        {
            get
            {
                if (_standardShader == null)
                {
                    _standardShader = Shader.Find("BattleTech Standard");
                }

                return _standardShader;
            }
        }

        private static Shader _buildingShader;

        public static Shader buildingShader
        {
            get
            {
                if (_buildingShader == null)
                {
                    _buildingShader = Shader.Find("Urban/Urban Building");
                }

                return _buildingShader;
            }
        }

        private static Shader _whiteboxShader;

        public static Shader whiteboxShader
        {
            get
            {
                if (_whiteboxShader == null)
                {
                    _whiteboxShader = Shader.Find("Custom/WorldUVShader");
                }

                return _whiteboxShader;
            }
        }

        CommandBuffer _uiCommandBuffer;

        /// <summary>
        /// Reading this property creates the buffer on first use and then re-records it from the
        /// current lists on every access. A read therefore costs a full rebuild and reflects the
        /// lists at that moment.
        /// </summary>
        public CommandBuffer uiCommandBuffer
        {
            get
            {
                if (_uiCommandBuffer == null)
                {
                    _uiCommandBuffer = new CommandBuffer();
                    _uiCommandBuffer.name = "UI Command Buffer";
                }

                RefreshCommandBufferInt();

                return _uiCommandBuffer;
            }
        }

        /// <summary>
        /// Only the instance accepted by SingletonInit initializes. Clear runs first, so it starts
        /// from empty lists and reset shader caches before the texture and buffer are built and the
        /// message subscription is made.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            if (SingletonInit(true))
            {
                Clear();
                ValidateGameUIRT();
                RefreshCommandBuffer();
                SubscribeMessages(true);
            }
        }

        /// <summary>
        /// Unsubscribes from the message center; it does not call Clear, so the owned texture and
        /// materials are not destroyed here.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();

            SubscribeMessages(false);
        }

        #region message center handling

        /// <summary>
        /// The same call subscribes or unsubscribes depending on the flag, which keeps Awake and
        /// OnDestroy symmetric.
        /// </summary>
        void SubscribeMessages(bool subscribe)
        {
            UnityGameInstance.BattleTechGame.MessageCenter.Subscribe(
                MessageCenterMessageType.OnCombatGameDestroyed,
                ClearCombatState,
                subscribe
                );
        }

        /// <summary>
        /// When a combat game is destroyed, every registered element and owned GPU resource is
        /// dropped. Components that are still enabled keep their added flag set, so they are not
        /// listed again until they are disabled and re-enabled.
        /// </summary>
        void ClearCombatState(MessageCenterMessage message)
        {
            Clear();
        }

        #endregion

        #region command buffer

        /// <summary>
        /// Reading uiCommandBuffer already creates and re-records the buffer, and the explicit call
        /// then records again; both recordings come from the same current lists.
        /// </summary>
        public void RefreshCommandBuffer()
        {
            uiCommandBuffer.Clear();

            RefreshCommandBufferInt();
        }

        /// <summary>
        /// Assumes _uiCommandBuffer exists, which the uiCommandBuffer getter ensures before calling
        /// it. Reading gameUIRT here re-publishes the texture globally, so after a resize the
        /// shader global and the recorded target both point at the new texture.
        /// </summary>
        void RefreshCommandBufferInt()
        {
            Shader.SetGlobalTexture(Uniforms._BT_ElementUI, gameUIRT);

            _uiCommandBuffer.Clear();

            // A width and height of -1 size the temporary target to the camera's pixel size, with
            // a 24-bit depth buffer so creep meshes depth-test against each other.
            _uiCommandBuffer.GetTemporaryRT(Uniforms._BT_Temp01, -1, -1, (int)DepthBits.Depth24, FilterMode.Bilinear, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Linear);

            _uiCommandBuffer.SetRenderTarget(Uniforms._BT_Temp01);
            // Clearing depth to 1 and colour to transparent leaves only the creep geometry
            // recorded below in this target.
            _uiCommandBuffer.ClearRenderTarget(true, true, clearColor, 1.0f);

            // draw creep mesh renderers to creep target
            for (int i = 0; i < creepContainer.Count; i++)
            {
                UICreep creep = creepContainer[i];

                for (int j = 0; j < creep.renderCache.Count; j++)
                {
                    UICreep.RenderCacheObject renderCache = creep.renderCache[j];

                    // Renderers that are gone, have no material, or use the _STIPPLE_FADE keyword
                    // are left out of the creep target.
                    if(renderCache.renderer == null || renderCache.renderer.sharedMaterial == null || renderCache.renderer.sharedMaterial.IsKeywordEnabled("_STIPPLE_FADE") == true)
                        continue;

                    bool canDraw = renderCache.renderer != null;

                    // Buildings draw only while selected, and other creeps draw only while their
                    // renderer is enabled and active. These checks run at record time, so a call
                    // such as UICreep.Select takes effect at the next rebuild.
                    if (creep.isBuilding)
                    {
                        canDraw &= creep.isSelected;
                    }
                    else
                    {
                        canDraw &= renderCache.renderer.gameObject.activeInHierarchy && renderCache.renderer.enabled;
                    }

                    if (canDraw)
                    {
                        // Each submesh is drawn with the single cached material and the pass
                        // chosen by UICreep.CheckShader (5, or 1 for the whitebox shader).
                        for (int submesh = 0; submesh < renderCache.numSubmesh; submesh++)
                        {
                            _uiCommandBuffer.DrawRenderer(renderCache.renderer, renderCache.material, submesh, renderCache.pass);
                        }
                    }
                }
            }

            // Switching to gameUIRT and clearing it leaves the draws below and the final blit as
            // its only content; the creep target stays available as _BT_Temp01 for that blit.
            _uiCommandBuffer.SetRenderTarget(gameUIRT);
            _uiCommandBuffer.ClearRenderTarget(true, true, clearColor, 1.0f);

            // draw sweep decals
            for (int i = 0; i < sweepDecalContainer.Count; i++)
            {
                BTUIDecal decal = sweepDecalContainer[i];

                // A decal without a material is skipped and reported, at most 100 times in total.
                if (decal.DecalMaterial == null)
                {
                    if (log100Count < 100)
                    {
                        Debug.LogError(string.Format("Null material found for sweep: {0}", decal.name), decal.gameObject);
                        log100Count++;
                    }
                }
                else
                {
                    // Each decal draws the shared full decal mesh at its world transform, using
                    // its own property block.
                    _uiCommandBuffer.DrawMesh(BTDecal.DecalMesh.DecalMeshFull, decal.transform.localToWorldMatrix, decal.DecalMaterial, 0, 0, decal.DecalPropertyBlock);
                }
            }

            // draw bleeps
            for (int i = 0; i < bleepContainer.Count; i++)
            {
                UIBleep bleep = bleepContainer[i];

                // Bleeps missing their renderer or material are skipped; for the rest, all passes
                // (-1) of submesh 0 are drawn.
                if (bleep != null && bleep.bleepRenderer != null && bleep.bleepMaterial != null)
                {
                    _uiCommandBuffer.DrawRenderer(bleep.bleepRenderer, bleep.bleepMaterial, 0, -1);
                }
            }

            // draw dots
            int normalCount = 0;
            int waterCount = 0;
            int forestCount = 0;
            int roughCount = 0;
            int roadCount = 0;
            int specialCount = 0;
            int dangerousCount = 0;
            // Dots are bucketed by type into preallocated matrix arrays, one TRS per dot built
            // from world position, world rotation and local scale. The counts say how many leading
            // entries are valid, and stale entries past them are ignored. A dot whose type matches
            // none of the seven branches is not drawn.
            for (int i = 0; i < dotContainer.Count; i++)
            {
                UIMovementDot dot = dotContainer[i];

                var xform = dot.transform;

                Matrix4x4 trs = Matrix4x4.TRS(
                    xform.position,
                    xform.rotation,
                    xform.localScale);

                if (dot.type == MovementDotMgr.DotType.Normal)
                {
                    normalTrs[normalCount] = trs;
                    normalCount++;
                }
                else if (dot.type == MovementDotMgr.DotType.Water)
                {
                    waterTrs[waterCount] = trs;
                    waterCount++;
                }
                else if (dot.type == MovementDotMgr.DotType.Forest)
                {
                    forestTrs[forestCount] = trs;
                    forestCount++;
                }
                else if (dot.type == MovementDotMgr.DotType.Rough)
                {
                    roughTrs[roughCount] = trs;
                    roughCount++;
                }
                else if (dot.type == MovementDotMgr.DotType.Road)
                {
                    roadTrs[roadCount] = trs;
                    roadCount++;
                }
                else if (dot.type == MovementDotMgr.DotType.Special)
                {
                    specialTrs[specialCount] = trs;
                    specialCount++;
                }
                else if (dot.type == MovementDotMgr.DotType.Dangerous)
                {
                    dangerousTrs[dangerousCount] = trs;
                    dangerousCount++;
                }
            }

            // Each non-empty bucket becomes one instanced draw. The literal index passed to
            // GetMaterial and GetMesh must equal that DotType's integer value, because
            // UIMovementDot stores them at (int)type. A bucket whose mesh or material was never
            // captured is skipped.
            if (normalCount > 0)
            {
                Material mat = UIMovementDot.GetMaterial(0);
                Mesh mesh = UIMovementDot.GetMesh(0);

                if (mat != null && mesh != null)
                {
                    _uiCommandBuffer.DrawMeshInstanced(mesh, 0, mat, 0, normalTrs, normalCount);
                }
            }

            if (forestCount > 0)
            {
                Material mat = UIMovementDot.GetMaterial(1);
                Mesh mesh = UIMovementDot.GetMesh(1);

                if (mat != null && mesh != null)
                {
                    _uiCommandBuffer.DrawMeshInstanced(mesh, 0, mat, 0, forestTrs, forestCount);
                }
            }

            if (waterCount > 0)
            {
                Material mat = UIMovementDot.GetMaterial(2);
                Mesh mesh = UIMovementDot.GetMesh(2);

                if (mat != null && mesh != null)
                {
                    _uiCommandBuffer.DrawMeshInstanced(mesh, 0, mat, 0, waterTrs, waterCount);
                }
            }

            if (roughCount > 0)
            {
                Material mat = UIMovementDot.GetMaterial(3);
                Mesh mesh = UIMovementDot.GetMesh(3);

                if (mat != null && mesh != null)
                {
                    _uiCommandBuffer.DrawMeshInstanced(mesh, 0, mat, 0, roughTrs, roughCount);
                }
            }

            if (roadCount > 0)
            {
                Material mat = UIMovementDot.GetMaterial(4);
                Mesh mesh = UIMovementDot.GetMesh(4);

                if (mat != null && mesh != null)
                {
                    _uiCommandBuffer.DrawMeshInstanced(mesh, 0, mat, 0, roadTrs, roadCount);
                }
            }

            if (specialCount > 0)
            {
                Material mat = UIMovementDot.GetMaterial(5);
                Mesh mesh = UIMovementDot.GetMesh(5);

                if (mat != null && mesh != null)
                {
                    _uiCommandBuffer.DrawMeshInstanced(mesh, 0, mat, 0, specialTrs, specialCount);
                }
            }

            if (dangerousCount > 0)
            {
                Material mat = UIMovementDot.GetMaterial(6);
                Mesh mesh = UIMovementDot.GetMesh(6);

                if (mat != null && mesh != null)
                {
                    _uiCommandBuffer.DrawMeshInstanced(mesh, 0, mat, 0, dangerousTrs, dangerousCount);
                }
            }

            // draw sweeps
            for (int i = 0; i < sweepContainer.Count; i++)
            {
                UISweep sweep = sweepContainer[i];

                // Disabled sweep renderers are skipped. Enabled ones draw all passes of submesh 0
                // with their shared material in list order, so lasers, kept at the end, are drawn
                // last.
                if (sweep.sweepRenderer.enabled)
                {
                    _uiCommandBuffer.DrawRenderer(sweep.sweepRenderer, sweep.sweepRenderer.sharedMaterial, 0, -1);
                }
            }

            // The final step blits the creep target into gameUIRT through pass 0 of the sobel
            // material, after every other element has been drawn.
            _uiCommandBuffer.Blit(Uniforms._BT_Temp01, gameUIRT, sobelMaterial, 0);
        }

        #endregion

        #region add/remove

        /// <summary>
        /// Each Add appends and returns true; components store that result as their added flag.
        /// </summary>
        public bool Add(UIBleep t)
        {
            bleepContainer.Add(t);

            return true;
        }

        public bool Add(UISweep t)
        {
            // Non-lasers go to the front and lasers to the back, so every laser is drawn after
            // every non-laser. Non-lasers end up in reverse registration order: adding A then B
            // gives B, A.
            if (t.laser) // If this is a laser always draw on top.
            {
                sweepContainer.Add(t);
            }
            else // Save this part of the array for lasers since lasers usually draw on top
            {
                sweepContainer.Insert(0, t);
            }
            
            return true;//Needed hackery to draw them in the correct order.
        }

        public bool Add(BTUIDecal t)
        {
            sweepDecalContainer.Add(t);

            return true;
        }

        public bool Add(UICreep t)
        {
            creepContainer.Add(t);

            return true;
        }

        public bool Add(UIMovementDot t)
        {
            dotContainer.Add(t);

            return true;
        }

        /// <summary>
        /// List.Remove drops only the first matching entry and does nothing for an absent one.
        /// </summary>
        public void Remove(UIBleep t)
        {
            bleepContainer.Remove(t);
        }

        public void Remove(UISweep t)
        {
            sweepContainer.Remove(t);
        }

        public void Remove(BTUIDecal t)
        {
            sweepDecalContainer.Remove(t);
        }

        public void Remove(UICreep t)
        {
            creepContainer.Remove(t);
        }
        
        public void Remove(UIMovementDot t)
        {
            dotContainer.Remove(t);
        }

        #endregion

        #region general

        /// <summary>
        /// Destroys the texture and materials this class created, detaches decal materials and
        /// empties every list. It also forgets the cached shaders, camera and command buffer; the
        /// next access to gameUIRT, a material, a shader, mainCamera or uiCommandBuffer recreates
        /// it.
        /// </summary>
        public void Clear()
        {
            if (_gameUIRT != null)
            {
                DestroyImmediate(_gameUIRT);
                _gameUIRT = null;
            }

            if (_creepMaterial != null)
            {
                DestroyImmediate(_creepMaterial);
                _creepMaterial = null;
            }

            if (_sobelMaterial != null)
            {
                DestroyImmediate(_sobelMaterial);
                _sobelMaterial = null;
            }

            // Each registered decal's material reference is set to null before the list is
            // emptied.
            for (int i = 0; i < sweepDecalContainer.Count; i++)
            {
                sweepDecalContainer[i].DecalMaterial = null;
            }

            sweepDecalContainer.Clear();
            creepContainer.Clear();
            sweepContainer.Clear();
            bleepContainer.Clear();
            dotContainer.Clear();

            _mechShader = null;
            _standardShader = null;
            _buildingShader = null;
            _whiteboxShader = null;
            _mainCamera = null;
            _uiCommandBuffer = null;
        }

        #endregion

        #region arrays for instanced drawing
        /// <summary>
        /// Each array holds 1023 matrices, the most a single DrawMeshInstanced call accepts. The
        /// fill loop writes one slot per dot of that type, so each type must stay within 1023 dots.
        /// </summary>
        Matrix4x4[] normalTrs = new Matrix4x4[1023];
        Matrix4x4[] forestTrs = new Matrix4x4[1023];
        Matrix4x4[] waterTrs = new Matrix4x4[1023];
        Matrix4x4[] roughTrs = new Matrix4x4[1023];
        Matrix4x4[] roadTrs = new Matrix4x4[1023];
        Matrix4x4[] specialTrs = new Matrix4x4[1023];
        Matrix4x4[] dangerousTrs = new Matrix4x4[1023];
        #endregion
    }
}
