/*
 * Pushes the serialized mech colour grading, vignette and edge highlight settings into global
 * shader uniforms and switches the "_BT_GLOBAL_ADJUST" shader keyword on. SetParameters does all
 * of the writing. It runs from OnEnable, from OnValidate, and from the Mech and Vignette setters.
 * Because the values are globals, every material that reads these uniforms sees the last values
 * written by whichever instance ran most recently. OnDisable only turns the keyword off; the
 * uniform values stay in place.
 */
using System;
using BattleTech.UI;
using ZENVORIA;
using UnityEngine;

namespace BattleTech.Rendering
{
    /// <summary>
    /// Because of ExecuteInEditMode, OnEnable and OnValidate also run in the editor, so inspector
    /// edits reach the shaders without entering play mode.
    /// </summary>
    [ExecuteInEditMode]
    public class GlobalAdjustments : MonoBehaviour
    {
        /// <summary>
        /// MechSettings is a struct, so changing one field from code means assigning a whole
        /// modified copy. The setter then reapplies every uniform, not just the mech vector.
        /// </summary>
        public MechSettings Mech
        {
            get { return mechSettings; } set
            {
                mechSettings = value;
                SetParameters();
            }
        }

        public VignetteSettings Vignette
        {
            get { return vignetteSettings; } set
            {
                vignetteSettings = value;
                SetParameters();
            }
        }

        /// <summary>
        /// These serialized fields are the only source of the uniform values. edgeSettings has no
        /// public property, so it changes only through serialization or the inspector and reaches
        /// the shaders through OnEnable or OnValidate.
        /// </summary>
        [SerializeField] MechSettings mechSettings = MechSettings.DefaultSettings;
        [SerializeField] VignetteSettings vignetteSettings = VignetteSettings.DefaultSettings;
        [SerializeField] EdgeSettings edgeSettings = EdgeSettings.DefaultSettings;

        /// <summary>
        /// The property IDs are resolved once, when the type is initialised, so each SetParameters
        /// call passes ints instead of hashing the property names again.
        /// </summary>
        static class Uniforms
        {
            internal static readonly int _BT_MechParams      = Shader.PropertyToID("_BT_MechParams");

            // Vignette / edge detection
            internal static readonly int _BT_VignetteColor   = Shader.PropertyToID("_BT_VignetteColor");
            internal static readonly int _BT_VignetteSettings = Shader.PropertyToID("_BT_VignetteSettings");

            internal static readonly int _BT_EdgePlayer      = Shader.PropertyToID("_BT_EdgePlayer");
            internal static readonly int _BT_EdgeNeutral     = Shader.PropertyToID("_BT_EdgeNeutral");
            internal static readonly int _BT_EdgeEnemy       = Shader.PropertyToID("_BT_EdgeEnemy");
            internal static readonly int _BT_EdgeAllied      = Shader.PropertyToID("_BT_EdgeAllied");
            internal static readonly int _BT_EdgeSettings0          = Shader.PropertyToID("_BT_EdgeSettings0");
            internal static readonly int _BT_EdgeSettings1          = Shader.PropertyToID("_BT_EdgeSettings1");
        }

        [Serializable]
        public struct MechSettings
        {
            /// <summary>
            /// Range only limits the inspector slider. A struct assigned through Mech can carry
            /// values outside 0.5–1.5, and those go straight into the shader vector. The defaults
            /// of 1.0 are the neutral midpoint of that range.
            /// </summary>
            [SerializeField]
            [Tooltip("Mech Brightness")]
            [Range(.5f, 1.5f)] public float brightness;

            [SerializeField]
            [Tooltip("Mech Contrast")]
            [Range(.5f, 1.5f)] public float contrast;

            [SerializeField]
            [Tooltip("Mech Saturation")]
            [Range(.5f, 1.5f)] public float saturation;
            public static MechSettings DefaultSettings
            {
                get
                {
                    return new MechSettings
                    {
                        brightness = 1.0f,
                        contrast = 1.0f,
                        saturation = 1.0f,
                    };
                }
            }
        }

        [Serializable]
        public struct VignetteSettings
        {
            [SerializeField]
            [Tooltip("Color")] public Color color;

            [SerializeField]
            [Tooltip("Intensity")] public float intensity;

            [SerializeField]
            [Tooltip("Smoothness")] public float smoothness;

            [SerializeField]
            [Tooltip("Roundness")] public float roundness;
            public static VignetteSettings DefaultSettings
            {
                get
                {
                    return new VignetteSettings
                    {
                        color = Color.black,
                        intensity = 1.0f,
                        smoothness = 2.5f,
                        roundness = 1.5f
                    };
                }
            }

            /// <summary>
            /// Each field is blended independently. Mathf.Lerp and Color.Lerp clamp t to [0,1], so
            /// t = 1.5 behaves like 1. Example: blending smoothness from the default 2.5 toward 1.5
            /// at t = 0.5 gives 2.0.
            /// </summary>
            public static VignetteSettings Lerp(VignetteSettings a, VignetteSettings b, float t)
            {
                var result = new VignetteSettings();
                result.intensity = Mathf.Lerp(a.intensity, b.intensity, t);
                result.smoothness = Mathf.Lerp(a.smoothness, b.smoothness, t);
                result.roundness = Mathf.Lerp(a.roundness, b.roundness, t);
                result.color = Color.Lerp(a.color, b.color, t);
                return result;
            }
        }

        [Serializable]
        public struct EdgeSettings
        {
            [SerializeField]
            [Tooltip("Friendly Color")]
            public UIColor friendlyColor;

            [SerializeField]
            [Tooltip("Neutral Color")]
            public UIColor neutralColor;

            [SerializeField]
            [Tooltip("Allied Color")]
            public UIColor alliedColor;

            [SerializeField]
            [Tooltip("Enemy Color")]
            public UIColor enemyColor;
            
            /// <summary>
            /// The three intensities and the default thickness later fill the x, y, z and w slots
            /// of _BT_EdgeSettings0 in that order, so their order here is not what the shader sees.
            /// </summary>
            [SerializeField]
            [Tooltip("Lowest possiblity brightness of a highlight")]
            [Range(0f, 1f)]
            public float baseEdgeIntensity;

            [SerializeField]
            [Tooltip("Default brightness of a highlight")]
            [Range(0f, 1f)]
            public float defaultEdgeIntensity;

            [SerializeField]
            [Tooltip("Active brightness of a highlight")]
            [Range(0f, 1f)]
            public float activeEdgeIntensity;
            
            [SerializeField]
            [Tooltip("Default thickness of a highlight")]
            [Range(0f, 3f)]
            public float defaultEdgeThickness;

            [SerializeField]
            [Tooltip("Active thickness of a highlight")]
            [Range(0f, 3f)]
            public float activeEdgeThickness;

            [Range(0f,.01f)]
            [Tooltip("Minimum tolerance for a highlight to show up beind an object")]
            [SerializeField]
            public float depthTolerance;

            /// <summary>
            /// distanceStart and distanceEnd become the z and w of _BT_EdgeSettings1. With the
            /// defaults of 300 and 400, the fade spans 100 units.
            /// </summary>
            [SerializeField]
            [Tooltip("Distance when default highlights start to fade in")]
            public float distanceStart;
            
            [SerializeField]
            [Tooltip("Distance when default highlights are fully faded in")]
            public float distanceEnd;
            

            public static EdgeSettings DefaultSettings
            {
                get
                {
                    return new EdgeSettings
                    {
                        friendlyColor = UIColor.White,
                        alliedColor = UIColor.Blue,
                        neutralColor = UIColor.MedGray,
                        enemyColor = UIColor.Red,
                        baseEdgeIntensity = 0f,
                        defaultEdgeIntensity = .5f,
                        activeEdgeIntensity = 1f,
                        defaultEdgeThickness = 1f,
                        activeEdgeThickness = 1.5f,
                        depthTolerance = 0.001f,
                        distanceStart = 300f,
                        distanceEnd =400f,

                    };
                }
            }
        }

        /// <summary>
        /// The keyword is enabled on every call, so a later OnEnable or setter call turns the
        /// adjustments back on after OnDisable switched them off.
        /// </summary>
        public void SetParameters()
        {
            Shader.EnableKeyword("_BT_GLOBAL_ADJUST");

            // The w component is padding and is always 0, so the vector is (brightness, contrast,
            // saturation, 0).
            Shader.SetGlobalVector(Uniforms._BT_MechParams,
                new Vector4(mechSettings.brightness,mechSettings.contrast,
                            mechSettings.saturation, 0f));

            Shader.SetGlobalColor(Uniforms._BT_VignetteColor,
                vignetteSettings.color);
            
            // Packed as (intensity, smoothness, roundness, 0); with the defaults this is (1, 2.5,
            // 1.5, 0).
            Shader.SetGlobalVector(Uniforms._BT_VignetteSettings,
                new Vector4(vignetteSettings.intensity,
                vignetteSettings.smoothness, vignetteSettings.roundness, 0f));

            // Edge colours are UIColor values resolved through the UIManager's UIColorRefs. If the
            // manager has no instance, or the refs are null, the four edge colour globals keep
            // whatever was last written, while every other uniform is still updated.
            if (LazySingletonBehavior<UIManager>.HasInstance && LazySingletonBehavior<UIManager>.Instance != null && LazySingletonBehavior<UIManager>.Instance.UIColorRefs != null)
            {
                Shader.SetGlobalColor(Uniforms._BT_EdgePlayer, LazySingletonBehavior<UIManager>.Instance.UIColorRefs.GetUIColor(edgeSettings.friendlyColor));
                Shader.SetGlobalColor(Uniforms._BT_EdgeAllied, LazySingletonBehavior<UIManager>.Instance.UIColorRefs.GetUIColor(edgeSettings.alliedColor));
                Shader.SetGlobalColor(Uniforms._BT_EdgeNeutral, LazySingletonBehavior<UIManager>.Instance.UIColorRefs.GetUIColor(edgeSettings.neutralColor));
                Shader.SetGlobalColor(Uniforms._BT_EdgeEnemy, LazySingletonBehavior<UIManager>.Instance.UIColorRefs.GetUIColor(edgeSettings.enemyColor));
            }
            
            // Packed as (baseEdgeIntensity, defaultEdgeIntensity, activeEdgeIntensity,
            // defaultEdgeThickness); with the defaults this is (0, 0.5, 1, 1).
            Shader.SetGlobalVector(Uniforms._BT_EdgeSettings0,
                new Vector4(edgeSettings.baseEdgeIntensity, edgeSettings.defaultEdgeIntensity, edgeSettings.activeEdgeIntensity, edgeSettings.defaultEdgeThickness));
            // Packed as (activeEdgeThickness, depthTolerance, distanceStart, distanceEnd); with
            // the defaults this is (1.5, 0.001, 300, 400).
            Shader.SetGlobalVector(Uniforms._BT_EdgeSettings1,
                new Vector4(edgeSettings.activeEdgeThickness, edgeSettings.depthTolerance, edgeSettings.distanceStart, edgeSettings.distanceEnd));
        }
        void OnEnable()
        {
            SetParameters();
        }

        /// <summary>
        /// Unity calls OnValidate after inspector edits and on load, so serialized changes are
        /// pushed at once.
        /// </summary>
        void OnValidate()
        {
            SetParameters();
        }

        /// <summary>
        /// Only the keyword is cleared here; the global vectors and colours stay set until the next
        /// SetParameters call.
        /// </summary>
        void OnDisable()
        {
            Shader.DisableKeyword("_BT_GLOBAL_ADJUST");
        }
    }
}
