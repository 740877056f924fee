/*
 * Renders a sun flare for this object's camera through command buffers. buf runs after forward
 * transparent rendering and draws the flare quad, one reflection quad per refProps entry and, when
 * useSunScattering is set, a half-resolution scattering pass composited onto the camera target.
 * buf2 runs before forward transparent rendering and is created only once scattering is first
 * used; it writes a half-resolution depth texture. OnPreCull creates buf on first use, asks the
 * camera for a depth texture and rebuilds the commands every frame. The getters create materials
 * and the small linear texture lazily, and OnDisable detaches both buffers and destroys them.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Rendering;

namespace BattleTech.Rendering
{
    [ExecuteInEditMode]
    public class BTSunFlare : MonoBehaviour
    {
        
        
        public Mesh quadMesh;

        public Texture2D sunburstTex;

        public Texture2D streakTex;

        /// <summary>
        /// HDR colour with alpha; the inspector allows brightness 0 to 8 and exposure 0.125 to 3.
        /// </summary>
        [ColorUsage(true, true, 0f, 8f, 0.125f, 3f)]
        public Color streakColor = Color.white;

        [ColorUsage(true, true, 0f, 8f, 0.125f, 3f)]
        public Color coreColor = Color.white;

        /// <summary>
        /// Settings for one reflection quad. SetupCommandBuffer packs them into a Vector4 as
        /// (distance, size, channel, mipLevel), which is not the field order.
        /// </summary>
        [Serializable]
        public struct ReflectionProps
        {
            [SerializeField]
            public Color color;

            [SerializeField]
            public int mipLevel;

            [SerializeField, Range(0f, 1f)]
            public float distance;
    
            /// <summary>
            /// An integer that the inspector restricts to 0..3.
            /// </summary>
            [SerializeField, Range(0f, 3f)]
            public int channel;

            [SerializeField]
            public float size;
        }

        public bool useSunScattering;

        public Texture2D scatteringTex;

        public Texture2D refTex;

        public float scatterSize = 1f;
        public Color scatterColor = Color.white;
        public float scatteringRadius = 0.5f;
        public float scatteringDensity = 0.5f;
        /// <summary>
        /// Empty by default, so no reflection quads are drawn until entries are added.
        /// </summary>
        [SerializeField]
        public ReflectionProps[] refProps = new ReflectionProps[0];

        static readonly CameraEvent flareEvent = CameraEvent.AfterForwardAlpha;
        static readonly CameraEvent depthEvent = CameraEvent.BeforeForwardAlpha;

        /// <summary>
        /// Shader property IDs looked up once and reused in every per-frame rebuild.
        /// </summary>
        private static class Uniforms
        {
            internal static int _SunburstTex = Shader.PropertyToID("_SunburstTex");
            internal static int _StreakTex = Shader.PropertyToID("_StreakTex");
            internal static int _StreakColor = Shader.PropertyToID("_StreakColor");
            internal static int _CoreColor = Shader.PropertyToID("_CoreColor");

            internal static int _ReflectionColor = Shader.PropertyToID("_ReflectionColor");
            internal static int _ReflectionProp = Shader.PropertyToID("_ReflectionProp");
            internal static int _ReflectionTex = Shader.PropertyToID("_ReflectionTex");

            internal static int _ScatteringColor = Shader.PropertyToID("_ScatteringColor");
            internal static int _ScatteringProps = Shader.PropertyToID("_ScatteringProps");
            internal static int _ScatteringTex = Shader.PropertyToID("_ScatteringTex");
            internal static int _ScatteringRT0 = Shader.PropertyToID("_ScatteringRT0");
            internal static int _ScatteringRT1 = Shader.PropertyToID("_ScatteringRT1");
            internal static int _ScatteringDepth = Shader.PropertyToID("_ScatteringDepth");
            internal static int _LinearTex = Shader.PropertyToID("_LinearTex");
          
            internal static int _Direction = Shader.PropertyToID("_Direction");
            internal static int _BlurSize = Shader.PropertyToID("_BlurSize");
            internal static int _CloudRT = Shader.PropertyToID("_CloudRT");
        }
        Camera _mainCamera;
        Material _flareMaterial;
        Material _reflectionMaterial;
        Material _scatteringMaterial;
        Material _blurMaterial;
        Material _depthMaterial;

        Texture2D _linearTex;

        private Camera mainCamera
        {
            get
            {
                if (_mainCamera == null)
                    _mainCamera = GetComponent<Camera>();

                return _mainCamera;
            }
        }
        private Material flareMaterial
        {
            get
            {
                if (_flareMaterial == null)
                    _flareMaterial = new Material(Shader.Find("Hidden/BT-SunFlare"));

                return _flareMaterial;
            }
        }
        private Material reflectionMaterial
        {
            get
            {
                if (_reflectionMaterial == null)
                    _reflectionMaterial = new Material(Shader.Find("Hidden/BT-SunFlareReflections"));

                return _reflectionMaterial;
            }
        }
        private Material scatteringMaterial
        {
            get
            {
                if (_scatteringMaterial == null)
                    _scatteringMaterial = new Material(Shader.Find("Hidden/BT-SunStreaks"));

                return _scatteringMaterial;
            }
        }
        private Material blurMaterial
        {
            get
            {
                if (_blurMaterial == null)
                    _blurMaterial = new Material(Shader.Find("Hidden/BT-Blur"));

                return _blurMaterial;
            }
        }
        private Material depthMaterial
        {
            get
            {
                if (_depthMaterial == null)
                    _depthMaterial = new Material(Shader.Find("Hidden/BT-DepthBlur"));

                return _depthMaterial;
            }
        }

        /// <summary>
        /// A 1x1 black, point-filtered texture built once on demand. buf2 binds it as _LinearTex,
        /// and OnDisable destroys it.
        /// </summary>
        private Texture2D linearTex
        {
            get
            {
                if (_linearTex == null)
                {
                    _linearTex = new Texture2D(1, 1, TextureFormat.RGB24, false)
                    {
                        name = "Linear Filter Texture",
                        filterMode = FilterMode.Point
                    };

                    _linearTex.SetPixel(0, 0, Color.black);
                    _linearTex.Apply();
                }

                return _linearTex;
            }
        }

        CommandBuffer buf;
        CommandBuffer buf2;
        public Renderer[] cloudRenderers;

        private void SetupCommandBuffer()
        {
            // Returns before Clear, so when quadMesh is missing the buffer keeps whatever it
            // recorded last. buf is null until the first OnPreCull.
            if (buf == null || quadMesh == null)
                return;

            buf.Clear();

            // A missing texture is skipped, which leaves the global binding as it was rather than
            // clearing it.
            if (sunburstTex != null)
                buf.SetGlobalTexture(Uniforms._SunburstTex, sunburstTex);

            if (streakTex != null)
                buf.SetGlobalTexture(Uniforms._StreakTex, streakTex);

            // Colours are sent in linear space.
            buf.SetGlobalColor(Uniforms._StreakColor, streakColor.linear);
            buf.SetGlobalColor(Uniforms._CoreColor, coreColor.linear);

            // The flare quad is drawn first with the identity matrix, and the reflection quads
            // that follow draw in array order.
            buf.DrawMesh(quadMesh, Matrix4x4.identity, flareMaterial);
            

            if (refProps != null && refProps.Length != 0)
            {
                // All reflections share refTex, bound once. Each iteration sets its prop vector
                // and colour before its draw, and the buffer applies them in that order.
                buf.SetGlobalTexture(Uniforms._ReflectionTex, refTex);

                for (int i = 0; i < refProps.Length; i++)
                {
                    buf.SetGlobalVector(Uniforms._ReflectionProp, new Vector4(refProps[i].distance, refProps[i].size, refProps[i].channel, refProps[i].mipLevel));
                    buf.SetGlobalVector(Uniforms._ReflectionColor, refProps[i].color);

                    buf.DrawMesh(quadMesh, Matrix4x4.identity, reflectionMaterial);
                }
            }

            if (useSunScattering)
            {
                // buf2 is created and attached the first frame scattering is on, then reused; it
                // is cleared and refilled every frame while scattering stays on.
                if (buf2 == null)
                {
                    buf2 = new CommandBuffer();
                    buf2.name = "Sun Flare Buffer";

                    mainCamera.AddCommandBuffer(depthEvent, buf2);
                }

                buf2.Clear();
                // Half resolution by integer division, so a 1921x1081 camera gives 960x540. The
                // depth target is a single float channel, filled by pass 0 of the depth material
                // with no source texture.
                buf2.GetTemporaryRT(Uniforms._ScatteringDepth, mainCamera.pixelWidth / 2, mainCamera.pixelHeight / 2, 0, FilterMode.Bilinear, RenderTextureFormat.RFloat, RenderTextureReadWrite.Linear);
                buf2.Blit(null, Uniforms._ScatteringDepth, depthMaterial, 0);
                buf2.SetGlobalTexture(Uniforms._LinearTex, linearTex);

                buf.SetGlobalColor(Uniforms._ScatteringColor, scatterColor);
                buf.SetGlobalVector(Uniforms._ScatteringProps, new Vector4(scatterSize, scatteringRadius, scatteringDensity, 0));
                buf.SetGlobalTexture(Uniforms._ScatteringTex, scatteringTex);
                // Temporary render targets are exposed to shaders as global textures under their
                // IDs, which lets later draws in the same buffer refer to them.
                buf.GetTemporaryRT(Uniforms._ScatteringRT0, mainCamera.pixelWidth / 2, mainCamera.pixelHeight / 2, 0, FilterMode.Bilinear, RenderTextureFormat.RGB111110Float, RenderTextureReadWrite.Linear);
                buf.GetTemporaryRT(Uniforms._ScatteringRT1, mainCamera.pixelWidth / 2, mainCamera.pixelHeight / 2, 0, FilterMode.Bilinear, RenderTextureFormat.RGB111110Float, RenderTextureReadWrite.Linear);
                // RT0 and RT1 are each cleared (colour only, to transparent black) and drawn with
                // passes 0 and 1 of the scattering material. RT1 is then blitted onto the camera
                // target with pass 2.
                buf.SetRenderTarget(Uniforms._ScatteringRT0);
                buf.ClearRenderTarget(false, true, new Color(0, 0, 0, 0));
                buf.DrawMesh(quadMesh, Matrix4x4.identity, scatteringMaterial, 0, 0);
                buf.SetRenderTarget(Uniforms._ScatteringRT1);
                buf.ClearRenderTarget(false, true, new Color(0, 0, 0, 0));
                buf.DrawMesh(quadMesh, Matrix4x4.identity, scatteringMaterial, 0, 1);
                buf.Blit(Uniforms._ScatteringRT1, BuiltinRenderTextureType.CameraTarget, scatteringMaterial, 2);
            }
        }
        private void OnPreCull()
        {
            if (buf == null)
            {
                buf = new CommandBuffer();
                buf.name = "Sun Flare Buffer";
                // buf stays attached until OnDisable removes and nulls it, after which the next
                // OnPreCull builds and attaches a new one.
                mainCamera.AddCommandBuffer(flareEvent, buf);
                // OR-ing keeps any depth texture modes already requested on this camera.
                mainCamera.depthTextureMode |= DepthTextureMode.Depth;
            }

            SetupCommandBuffer();
        }

        void OnDisable()
        {
            // Each buffer is removed from the camera event it was added with. Every lazily made
            // material and texture is then destroyed with DestroyImmediate, which also works in
            // edit mode, and the getters recreate them on next use.
            if (buf != null)
            {
                mainCamera.RemoveCommandBuffer(flareEvent, buf);
                buf = null;
            }

            if (buf2 != null)
            {
                mainCamera.RemoveCommandBuffer(depthEvent, buf2);
                buf2 = null;
            }

            if (_flareMaterial != null)
            {
                DestroyImmediate(_flareMaterial);
                _flareMaterial = null;
            }

            if (_reflectionMaterial != null)
            {
                DestroyImmediate(_reflectionMaterial);
                _reflectionMaterial = null;
            }

            if (_scatteringMaterial != null)
            {
                DestroyImmediate(_scatteringMaterial);
                _scatteringMaterial = null;
            }
            if(_blurMaterial!=null)
            {
                DestroyImmediate(_blurMaterial);
                _blurMaterial = null;
            }
            if(_depthMaterial!=null)
            {
                DestroyImmediate(_depthMaterial);
                _depthMaterial = null;
            }
            if (_linearTex != null)
            {
                DestroyImmediate(_linearTex);
                _linearTex = null;
            }
        }
    }
}
