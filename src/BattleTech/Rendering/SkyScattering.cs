/*
 * Precomputes atmospheric sky scattering tables on the CPU and publishes them, with sky settings,
 * sun data, clouds and stars, as global shader state for a camera. The tables come from ray
 * marching a 2D slice through a spherical planet and its atmosphere. A 32x32 scattering table is
 * filled by SingleScattering over sun and view angles. A 256x1 transmittance table is filled by
 * marching from the atmosphere edge or ground back to the camera. Both textures and their pixel
 * buffers are static, so every instance shares them; property getters create them lazily and
 * regenerate them when missing or resized. OnEnable configures the skybox and RenderSettings,
 * OnPreCull binds globals before each cull, OnPostRender restores the sun-disk keyword, and
 * OnDisable frees the tables for game cameras.
 */
using BattleTech.Rendering.Mood;
using UnityEngine;
using UnityEngine.Rendering;
using System;

namespace BattleTech.Rendering {

    /// <summary>
    /// Runs OnEnable, OnPreCull and the other callbacks in edit mode too, so editing the scene also
    /// sets up the skybox and generates the tables.
    /// </summary>
    [ExecuteInEditMode, ImageEffectAllowedInSceneView]
    public class SkyScattering : MonoBehaviour {
        #region Should Be Changeable

        /// <summary>
        /// Planet radius, atmosphere height, the two multipliers, ozone and martian drive the CPU
        /// table generation; the tints, g, boost and star fields only reach shaders through
        /// OnPreCull.
        /// </summary>
        [Serializable]
        public struct SkySettings {
            [SerializeField, Tooltip("Radius of the planet (m)"), HideInInspector]
            public int planetRadius;

            [SerializeField, Tooltip("Height of the atmosphere (m)"), HideInInspector]
            public int atmosphereHeight;

            [SerializeField, Tooltip("Multiplier for rayleigh scattering")]
            public float rayleighMultiplier;

            [SerializeField, Tooltip("Multiplier for mie scattering")]
            public float mieMultiplier;

            [SerializeField, Tooltip("Percent ozone in atmosphere"), HideInInspector]
            public float ozonePercent;

            /// <summary>
            /// Only sent to shaders as _G; none of the CPU table code in this class reads it.
            /// </summary>
            [SerializeField, Tooltip("G factor/anisotropy"), Range(-0.999f, 0.999f)]
            public float g;

            [SerializeField, Tooltip("Sky Tint")]
            public Color skyTint;

            [SerializeField, Tooltip("Mie Tint")]
            public Color mieTint;

            [SerializeField, Tooltip("Boost color for sky GI"), ColorUsage(false, true, 0f, 64f, 0.125f, 3f), HideInInspector]
            public Color skyBoost;

            /// <summary>
            /// A value of exactly 0 turns the _SKY_STARS keyword off in OnPreCull, whatever texture
            /// is set.
            /// </summary>
            [SerializeField, Range(0f, 100f)]
            public float starIntensity;

            [SerializeField, Tooltip("Star Texture")]
            public Texture2D starTex;

            /// <summary>
            /// Swaps the Rayleigh coefficients for scatteringMartian in both tables and toggles the
            /// global _MARTIAN keyword.
            /// </summary>
            [SerializeField, Tooltip("Martian Atmosphere")]
            public bool martian;

            [SerializeField, Tooltip("Sky GI Brightness")]
            public float skyGIIntensity;

            [SerializeField, Tooltip("Reflection Probe Intensity")]
            public float reflectionIntensity;

            /// <summary>
            /// Validate replaces the radius and atmosphere height given here, so a validated Earth
            /// sky uses a 40000 height rather than 50000.
            /// </summary>
            public static SkySettings DefaultSettings => new SkySettings {
                planetRadius = 6371000, // Earth Radius: 6371000 
                atmosphereHeight = 50000, // Earth Atmosphere: 50000 
                rayleighMultiplier = 1.0f,
                mieMultiplier = 1.0f,
                ozonePercent = 0.000001f, // Earth Ozone %: 0.000001
                g = -0.6f,
                skyTint = Color.white,
                mieTint = Color.white,
                skyBoost = Color.black,
                starTex = null,
                starIntensity = 0f,
                martian = false,
                skyGIIntensity = 1f,
                reflectionIntensity = 1f
            };

            /// <summary>
            /// Clamps the sizes to at least 1 and the multipliers and ozone to at least 0. It then
            /// reloads the star texture and writes fixed radius and height values over the clamped
            /// ones, chosen by martian.
            /// </summary>
            public void Validate() {
                planetRadius = Math.Max(1, planetRadius);
                atmosphereHeight = Math.Max(1, atmosphereHeight);
                rayleighMultiplier = Mathf.Max(0f, rayleighMultiplier);
                mieMultiplier = Mathf.Max(0f, mieMultiplier);
                ozonePercent = Mathf.Max(0f, ozonePercent);

                // Overwrites any assigned star texture. If the resource is absent, Unity returns
                // null, and OnPreCull then keeps stars disabled.
                starTex = Resources.Load<Texture2D>("Textures/envTxrSkys_stars_msk");

                if (!martian) {
                    planetRadius = 6371000;
                    atmosphereHeight = 40000;
                } else {
                    planetRadius = 6371000;
                    atmosphereHeight = 20000;
                }
            }
        }

        /// <summary>
        /// Per-instance settings, but the tables they feed are static. With several instances,
        /// whichever one generated last determines the shared texture contents.
        /// </summary>
        public SkySettings skySettings = SkySettings.DefaultSettings;
        /// <summary>
        /// Per-channel Rayleigh coefficients. They multiply optical depths that are measured in the
        /// same length units as planetRadius and the scale heights hR and hM.
        /// </summary>
        public static Vector3 scatteringRayleigh = new Vector3(5.8e-6f, 13.5e-6f, 33.1e-6f);
        /// <summary>
        /// The same three values in reversed channel order, which makes red scatter most instead of
        /// blue.
        /// </summary>
        public static Vector3 scatteringMartian = new Vector3(33.1e-6f, 13.5e-6f, 5.8e-6f);
        /// <summary>
        /// Mie scattering coefficient. Extinction is derived as scatteringMie × mieMultiplier ×
        /// extinctionMie, for example 3e-6 × 1 × 1.1 = 3.3e-6.
        /// </summary>
        public static float scatteringMie = 3 * 0.000001f; //Constant.
        public static float extinctionMie = 1.1f;
        /// <summary>
        /// Scaled by ozonePercent before use. At the default 1e-6, the red term is 3.426e-6, the
        /// same order as Rayleigh red.
        /// </summary>
        public static Vector3 extinctionOzone = new Vector3(3.426f, 8.298f, 0.356f);
        public static Vector3 ScatteringRayleigh => scatteringRayleigh;
        public static float ScatteringMie => scatteringMie;
        public static float ExtinctionMie => extinctionMie;
        [SerializeField, HideInInspector]
        private Mesh _quadMesh;
        private Mesh quadMesh => _quadMesh;
        private static Texture2D _scatteringLUT;
        /// <summary>
        /// Creates a 32x32 half-float texture on first use or after a size change. It fills the
        /// texture with a placeholder gradient (red = x/width, green = y/height, blue 1) and then
        /// generates real data at cameraHeight. The nested GenerateScatteringLUT call reads this
        /// property again, but _scatteringLUT is already assigned with matching size, so that read
        /// returns without recursing.
        /// </summary>
        private Texture2D scatteringLUT {
            get {
                if (_scatteringLUT == null || _scatteringLUT.width != lutWidth || _scatteringLUT.height != lutHeight) {
                    _scatteringLUT = new Texture2D(lutWidth, lutHeight, TextureFormat.RGBAHalf, false);
                    _scatteringLUT.wrapMode = TextureWrapMode.Clamp;
                    _scatteringLUT.name = "Sky Scattering LUT";

                    for (int w = 0; w < lutWidth; ++w) {
                        for (int h = 0; h < lutHeight; ++h) {
                            // Row-major indexing, x + width × y. Texel (3, 2) lands at index 3 +
                            // 32 × 2 = 67.
                            scatteringColor[w + lutWidth * h] = new Color(w / (float)lutWidth, h / (float)lutHeight, 1f);
                        }
                    }
                    _scatteringLUT.SetPixels(scatteringColor);
                    _scatteringLUT.Apply(false);
                    GenerateScatteringLUT(cameraHeight);
                }
                return _scatteringLUT;
            }
        }
        public Texture2D ScatteringLUT => scatteringLUT;
        private static Color[] _scatteringColor;
        /// <summary>
        /// One static buffer shared by all instances. It is reused while its length matches width ×
        /// height and is reallocated otherwise, discarding its contents.
        /// </summary>
        private Color[] scatteringColor {
            get {
                if (_scatteringColor == null || _scatteringColor.Length != lutWidth * lutHeight) {
                    _scatteringColor = new Color[lutWidth * lutHeight];
                }
                return _scatteringColor;
            }
        }
        private static Texture2D _transmittanceLUT;
        private Texture2D transmittanceLUT {
            get {
                // Same lazy pattern as the scattering table, for a 256x1 texture whose real data
                // comes from GenerateTransmittanceLUT at cameraHeight.
                if (_transmittanceLUT == null || _transmittanceLUT.width != transLUTWidth || _transmittanceLUT.height != transLUTHeight) {
                    _transmittanceLUT = new Texture2D(transLUTWidth, transLUTHeight, TextureFormat.RGBAHalf, false);
                    _transmittanceLUT.wrapMode = TextureWrapMode.Clamp;
                    _transmittanceLUT.name = "Transmittance LUT";

                    for (int h = 0; h < transLUTHeight; ++h) {
                        for (int w = 0; w < transLUTWidth; ++w) {
                            // With a height of 1, h is always 0, so the placeholder red is 0,
                            // green runs w/256, and the index reduces to w.
                            transmittanceColor[w + transLUTWidth * h] = new Color(h / (float)transLUTHeight, w / (float)transLUTWidth, 1f);
                        }
                    }
                    _transmittanceLUT.SetPixels(transmittanceColor);
                    _transmittanceLUT.Apply(false);
                    GenerateTransmittanceLUT(cameraHeight);
                }
                return _transmittanceLUT;
            }
        }
        public Texture2D TransmittanceLUT => transmittanceLUT;
        private static Color[] _transmittanceColor;
        private Color[] transmittanceColor {
            get {
                if (_transmittanceColor == null || _transmittanceColor.Length != transLUTWidth * transLUTHeight) {
                    _transmittanceColor = new Color[transLUTWidth * transLUTHeight];
                }
                return _transmittanceColor;
            }
        }
        /// <summary>
        /// Bound as _SkyLUT3D. SetScatterRT allocates it once and recreates its GPU storage
        /// whenever IsCreated reports it missing.
        /// </summary>
        public static RenderTexture scatteringLUTRT;
        private Material skyMaterial;
        private Material blitMaterial;

        /// <summary>
        /// Exponential density falloff with scale height hR. At h = 8000 the result is e^-1 ≈
        /// 0.368; at h = 0 it is 1.
        /// </summary>
        public static float DistributionRayleigh(float h) {
            float Hr = hR;
            return Mathf.Exp(-h / Hr);
        }

        /// <summary>
        /// Mie density falls off much faster. At h = 1200 it is ≈ 0.368, and at h = 8000 it is
        /// e^-6.67 ≈ 0.0013.
        /// </summary>
        public static float DistributionMie(float h) {
            float Hm = hM;
            return Mathf.Exp(-h / Hm);
        }

        /// <summary>
        /// Ozone reuses the Rayleigh profile, so the ozone optical depth always equals the Rayleigh
        /// one.
        /// </summary>
        public static float DistributionOzone(float h) {
            return DistributionRayleigh(h);
        }

        public const float hR = 8.0f * 1000.0f;
        public const float hM = 1.2f * 1000.0f;

        public Texture cloudTexture;
        public Texture cloudNormal;
        [NonSerialized]
        public Light sunlight;

        /// <summary>
        /// The getters compare texture sizes to these static values, so changing them at runtime
        /// triggers a rebuild on the next access. lutDepth only sizes the 3D render texture.
        /// </summary>
        static int lutWidth = 32;
        static int lutHeight = 32;
        static int lutDepth = 32;
        static int transLUTWidth = 256;
        static int transLUTHeight = 1;

        private void SetScatterRT() {
            if (scatteringLUTRT == null) {
                // create RenderTexture
                scatteringLUTRT = new RenderTexture(lutWidth, lutHeight, 0, RenderTextureFormat.ARGBHalf, RenderTextureReadWrite.Linear);
                // The constructor makes a 2D texture, so the dimension and depth must be set here,
                // before Create allocates the volume.
                scatteringLUTRT.dimension = TextureDimension.Tex3D;
                scatteringLUTRT.volumeDepth = lutDepth;
                scatteringLUTRT.name = "3D Scattering LUT";
            }
            if (!scatteringLUTRT.IsCreated()) {
                scatteringLUTRT.Create();
            }
        }

        private void SetBlitMaterial() {
            if (blitMaterial != null) {
                return;
            }

            Shader shader = Shader.Find("Hidden/BT-SkyGenerateLUT");
            blitMaterial = new Material(shader);
        }

        /// <summary>
        /// Substitutes the line point1 + t(point2 − point1) into the circle equation, giving A t² +
        /// B t + C = 0. It returns the number of real roots, with unused outputs set to NaN. t is
        /// not limited to [0,1], so hits may lie beyond point2 or behind point1. intersection1
        /// always has the larger t. Example: center (0,0), radius 1, from (0,−2) to (0,2) gives A =
        /// 16, B = −16, C = 3, det = 64, so t = 0.75 → (0,1) and t = 0.25 → (0,−1).
        /// </summary>
        public static int FindLineCircleIntersections(float cx, float cy, float radius, Vector2 point1, Vector2 point2, out Vector2 intersection1, out Vector2 intersection2) {
            float dx, dy, A, B, C, det, t;

            dx = point2.x - point1.x;
            dy = point2.y - point1.y;

            A = dx * dx + dy * dy;
            B = 2 * (dx * (point1.x - cx) + dy * (point1.y - cy));
            C = (point1.x - cx) * (point1.x - cx) + (point1.y - cy) * (point1.y - cy) - radius * radius;

            det = B * B - 4 * A * C;
            // A near zero means the two points coincide, so no direction exists. An exactly zero
            // det is rare in floats, so tangent rays usually fall into one of the other two
            // branches.
            if ((A <= 0.0000001) || (det < 0)) {
                // No real solutions.
                intersection1 = new Vector2(float.NaN, float.NaN);
                intersection2 = new Vector2(float.NaN, float.NaN);
                return 0;
            } else if (det == 0) {
                // One solution.
                t = -B / (2 * A);
                intersection1 = new Vector2(point1.x + t * dx, point1.y + t * dy);
                intersection2 = new Vector2(float.NaN, float.NaN);
                return 1;
            } else {
                // Two solutions.
                t = (float)((-B + Mathf.Sqrt((float)det)) / (2 * A));
                intersection1 = new Vector2(point1.x + t * dx, point1.y + t * dy);
                t = (float)((-B - Mathf.Sqrt((float)det)) / (2 * A));
                intersection2 = new Vector2(point1.x + t * dx, point1.y + t * dy);
                return 2;
            }
        }
        /// <summary>
        /// Same quadratic as above, but with the direction given directly. t is measured in
        /// multiples of (dx, dy) rather than of a segment.
        /// </summary>
        public static int FindLineCircleIntersections(float cx, float cy, float radius, Vector2 point1, float dx, float dy, out Vector2 intersection1, out Vector2 intersection2) {
            float A, B, C, det, t;

            A = dx * dx + dy * dy;
            B = 2 * (dx * (point1.x - cx) + dy * (point1.y - cy));
            C = (point1.x - cx) * (point1.x - cx) + (point1.y - cy) * (point1.y - cy) - radius * radius;

            det = B * B - 4 * A * C;
            if ((A <= 0.0000001) || (det < 0)) {
                // No real solutions.
                intersection1 = new Vector2(float.NaN, float.NaN);
                intersection2 = new Vector2(float.NaN, float.NaN);
                return 0;
            } else if (det == 0) {
                // One solution.
                t = -B / (2 * A);
                intersection1 = new Vector2(point1.x + t * dx, point1.y + t * dy);
                intersection2 = new Vector2(float.NaN, float.NaN);
                return 1;
            } else {
                // Two solutions.
                t = (float)((-B + Mathf.Sqrt((float)det)) / (2 * A));
                intersection1 = new Vector2(point1.x + t * dx, point1.y + t * dy);
                t = (float)((-B - Mathf.Sqrt((float)det)) / (2 * A));
                intersection2 = new Vector2(point1.x + t * dx, point1.y + t * dy);
                return 2;
            }
        }

        //Returns true if c is between a and b
        //This is achieved by determining whether or not the dot product is negative (outside the line)
        //or if the length exceeds the length of the line itself
        public static bool PointBetweenPoints(Vector2 a, Vector2 b, Vector2 c) {
            // Only the projection of c onto ab is tested, so a point off the line still passes if
            // its projection falls inside. For example, a = (0,0), b = (2,0), c = (1,5) gives dot
            // 2 ≤ 4, so the result is true. The callers in this class pass points that already lie
            // on the line.
            float dot = Vector2.Dot((b - a), (c - a));
            if (dot < 0f) {
                return false;
            }
            float len = Vector2.SqrMagnitude(b - a);
            if (dot > len) {
                return false;
            }

            return true;
        }
        /// <summary>
        /// The circle is centered at the origin, and points exactly on the boundary count as
        /// inside.
        /// </summary>
        public static bool PointInsideCircle(Vector2 point, float radius) {
            if (point.magnitude > radius) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Optical depths (Rayleigh, Mie, ozone) from start to the atmosphere edge along direction.
        /// The result comes from 20 equal steps that sample density at each step's start, summed
        /// and scaled by the step length. A ray that misses the shell, or a sample at or below the
        /// ground, sets all three to 1e8, so exp(−depth × coefficient) becomes effectively 0 and
        /// the light counts as blocked.
        /// </summary>
        public static Vector3 TransmissionLight(Vector2 start, Vector2 direction, float planetRadius, float atmosphereHeight) {
            float opticalDepthRayleigh = 0f, opticalDepthMie = 0f, opticalDepthOzone = 0f;

            Vector2 current = start;
            // A segment of length radius + height from a point inside the sphere always reaches
            // past it. Two roots are then expected, one behind start and one ahead.
            Vector2 farPoint = (start + direction.normalized * (planetRadius + atmosphereHeight));
            Vector2 outsideHit1, outsideHit2;
            if (FindLineCircleIntersections(0f, 0f, planetRadius + atmosphereHeight, start, farPoint, out outsideHit1, out outsideHit2) != 2) {
                opticalDepthRayleigh = 1E+08f;
                opticalDepthMie = 1E+08f;
                opticalDepthOzone = 1E+08f;
            } else {
                Vector2 outsideHit;
                // At the exit point the outward normal points along the ray, giving a positive
                // dot. The hit behind start gives a negative dot, so this keeps the exit. From an
                // altitude of 10 straight up with a height of 40000, each step is about 1999.5.
                if (Vector2.Dot(direction.normalized, outsideHit1.normalized) > 0) {
                    outsideHit = outsideHit1;
                } else {
                    outsideHit = outsideHit2;
                }
                float distance = (Vector2.Distance(outsideHit, start) / 20f);

                for (int step = 0; step < 20; step++) {
                    float distFromCore = current.magnitude - planetRadius;
                    if (distFromCore <= 0f) {
                        opticalDepthRayleigh = 1E+08f;
                        opticalDepthMie = 1E+08f;
                        opticalDepthOzone = 1E+08f;
                        break;
                    }
                    opticalDepthRayleigh += DistributionRayleigh(distFromCore);
                    opticalDepthMie += DistributionMie(distFromCore);
                    opticalDepthOzone += DistributionOzone(distFromCore);
                    current += (direction.normalized * distance);
                }

                opticalDepthRayleigh *= distance;
                opticalDepthMie *= distance;
                opticalDepthOzone *= distance;
            }
            return new Vector3(opticalDepthRayleigh, opticalDepthMie, opticalDepthOzone);
        }

        /// <summary>
        /// Optical depths along the segment from start to end in 20 steps. MoveTowards stops at end
        /// rather than overshooting. A sample below the surface stops the loop, but the partial
        /// sums are still scaled, so underground stretches add nothing instead of blocking.
        /// </summary>
        public static Vector3 TransmissionAtmosphere(Vector2 start, Vector2 end, float planetRadius) {
            float opticalDepthRayleigh = 0f, opticalDepthMie = 0f, opticalDepthOzone = 0f;

            Vector2 current = start;
            float distance = Vector2.Distance(start, end) / 20f;
            for (int step = 0; step < 20; step++) {
                float distFromCore = current.magnitude - planetRadius;
                if (distFromCore < 0f) {
                    break;
                }
                opticalDepthRayleigh += DistributionRayleigh(distFromCore);
                opticalDepthMie += DistributionMie(distFromCore);
                opticalDepthOzone += DistributionOzone(distFromCore);
                current = Vector2.MoveTowards(current, end, distance);
            }
            opticalDepthRayleigh *= distance;
            opticalDepthMie *= distance;
            opticalDepthOzone *= distance;
            return new Vector3(opticalDepthRayleigh, opticalDepthMie, opticalDepthOzone);
        }

        /// <summary>
        /// Single-scattered light for a camera at altitude h, looking at angle phi from local up,
        /// with the sun at angle delta. xyz is Rayleigh per channel and w is Mie. No phase function
        /// is applied here; the sums are only scaled by 1/(4π). The cost is 50 view samples, each
        /// doing two 20-step marches, so about 2000 inner steps per texel, or roughly two million
        /// for a 32x32 table.
        /// </summary>
        internal static Vector4 SingleScattering(
            //Variables
            float h,
            float phi,
            float delta,
            float planetRadius,
            float atmosphereHeight,
            float rayleighMultiplier,
            float mieMultiplier,
            float ozonePercent,
            bool martian) {
            // Despite the name, this is a unit view direction: phi = 0 looks straight up and phi =
            // π straight down.
            Vector2 camera_pos = new Vector2(Mathf.Sin(phi), Mathf.Cos(phi));

            // The camera sits on the +y axis, so +y is its local up.
            Vector2 start_pos = new Vector2(0f, h + planetRadius);
            Vector2 current_pos = start_pos;

            Vector2 sun_pos = new Vector2(Mathf.Sin(delta), Mathf.Cos(delta));

            Vector4 colorScattering;

            Vector3 transmittanceSun;
            Vector3 extinction;
            Vector3 scattering;

            float mieE = scatteringMie * mieMultiplier * extinctionMie;

            if (!martian) {
                scattering.x = scatteringRayleigh.x * rayleighMultiplier;
                scattering.y = scatteringRayleigh.y * rayleighMultiplier;
                scattering.z = scatteringRayleigh.z * rayleighMultiplier;
            } else {
                scattering.x = scatteringMartian.x * rayleighMultiplier;
                scattering.y = scatteringMartian.y * rayleighMultiplier;
                scattering.z = scatteringMartian.z * rayleighMultiplier;
            }

            extinction.x = extinctionOzone.x * ozonePercent;
            extinction.y = extinctionOzone.y * ozonePercent;
            extinction.z = extinctionOzone.z * ozonePercent;

            Vector2 outsideHit1, outsideHit2;
            Vector2 farPoint = start_pos + (camera_pos.normalized * (planetRadius + atmosphereHeight));
            // A camera at or below the ground (h ≤ 0) or a ray that misses the shell contributes
            // nothing.
            if (FindLineCircleIntersections(0f, 0f, planetRadius + atmosphereHeight, start_pos, farPoint, out outsideHit1, out outsideHit2) < 2 || h <= 0f) {
                //No hit
                return Vector4.zero;
            } else {
                if (Vector2.Dot(camera_pos.normalized, outsideHit1.normalized) > 0f) {
                    farPoint = outsideHit1;
                } else {
                    farPoint = outsideHit2;
                }
                Vector2 coreHit1, coreHit2;
                // Clips the march at the ground. coreHit1 is the farther root, and the second test
                // runs against the already clipped end, so the nearest ground hit ahead wins.
                int numCoreHits = FindLineCircleIntersections(0f, 0f, planetRadius, start_pos, farPoint, out coreHit1, out coreHit2);
                if (numCoreHits >= 1 && PointBetweenPoints(start_pos, farPoint, coreHit1)) {
                    farPoint = coreHit1;
                }
                if (numCoreHits == 2 && PointBetweenPoints(start_pos, farPoint, coreHit2)) {
                    farPoint = coreHit2;
                }
            }

            // Step length for the 50-sample march. The final result is multiplied by it, turning
            // the sum into an approximate integral.
            float distance = (Vector2.Distance(farPoint, start_pos) / 50f);


            colorScattering = Vector4.zero;

            for (int step = 0; step < 50; step++) {
                float distFromCore = current_pos.magnitude - planetRadius;
                float opticalDepthRayleigh = DistributionRayleigh(distFromCore);
                float opticalDepthMie = DistributionMie(distFromCore);

                // Sun depth runs from the sample toward the sun and camera depth from the sample
                // back to the camera. A sun path through the ground returns 1e8, which zeroes
                // these terms.
                Vector3 opticalDepthSun = TransmissionLight(current_pos, sun_pos, planetRadius, atmosphereHeight);
                Vector3 opticalDepthCamera = TransmissionAtmosphere(current_pos, start_pos, planetRadius);

                // Ozone absorption uses the z depths, which follow the Rayleigh profile, scaled by
                // the per-channel ozone extinction.
                transmittanceSun.x = Mathf.Exp(-opticalDepthSun.z * extinction.x - opticalDepthCamera.z * extinction.x);
                transmittanceSun.y = Mathf.Exp(-opticalDepthSun.z * extinction.y - opticalDepthCamera.z * extinction.y);
                transmittanceSun.z = Mathf.Exp(-opticalDepthSun.z * extinction.z - opticalDepthCamera.z * extinction.z);

                // Each channel's Rayleigh coefficient also serves as its extinction. The Mie term
                // in w is attenuated by x-independent Mie depth times mieE.
                colorScattering.x += (opticalDepthRayleigh * Mathf.Exp(-opticalDepthSun.x * scattering.x - opticalDepthCamera.x * scattering.x) * transmittanceSun.x);
                colorScattering.y += (opticalDepthRayleigh * Mathf.Exp(-opticalDepthSun.x * scattering.y - opticalDepthCamera.x * scattering.y) * transmittanceSun.y);
                colorScattering.z += (opticalDepthRayleigh * Mathf.Exp(-opticalDepthSun.x * scattering.z - opticalDepthCamera.x * scattering.z) * transmittanceSun.z);
                colorScattering.w += (opticalDepthMie * Mathf.Exp(-(opticalDepthSun.y + opticalDepthCamera.y) * mieE));

                current_pos += camera_pos.normalized * distance;
            }

            if (!martian) {
                // The rayleighMultiplier appears both in the exponent's coefficient and in this
                // amplitude, so raising it brightens near the camera and dims long paths.
                colorScattering.x = colorScattering.x * rayleighMultiplier * scatteringRayleigh.x / (4f * Mathf.PI);
                colorScattering.y = colorScattering.y * rayleighMultiplier * scatteringRayleigh.y / (4f * Mathf.PI);
                colorScattering.z = colorScattering.z * rayleighMultiplier * scatteringRayleigh.z / (4f * Mathf.PI);
            } else {
                colorScattering.x = colorScattering.x * rayleighMultiplier * scatteringMartian.x / (4f * Mathf.PI);
                colorScattering.y = colorScattering.y * rayleighMultiplier * scatteringMartian.y / (4f * Mathf.PI);
                colorScattering.z = colorScattering.z * rayleighMultiplier * scatteringMartian.z / (4f * Mathf.PI);
            }
            colorScattering.w = colorScattering.w * mieMultiplier * scatteringMie / (4f * Mathf.PI);

            return colorScattering * distance;
        }

        /// <summary>
        /// Fills every texel by calling SingleScattering with the settings' planet values, then
        /// uploads the table. The x axis maps to the sun angle, from 0 at x = 0 to π at x = 31. The
        /// y axis maps to the view angle and is flipped, so y = 0 looks straight down (π) and y =
        /// 31 straight up (0). The results are computed into a temporary array before being copied
        /// into the shared buffer.
        /// </summary>
        private void GenerateScatteringLUT(float h) {
            Vector4[] colors = new Vector4[scatteringColor.Length];
            for (int xAngle = 0; xAngle < lutWidth; xAngle++) {
                for (int yDistance = 0; yDistance < lutHeight; yDistance++) {
                    float theta = (xAngle / (lutWidth - 1f)) * Mathf.PI;
                    float y = yDistance / (lutHeight - 1f);
                    y = 1f - y;
                    float delta = y * Mathf.PI;
                    // The argument order is deliberate: the y-derived angle fills the view
                    // parameter phi, and the x-derived theta fills the sun parameter delta.
                    colors[xAngle + lutWidth * yDistance] = SingleScattering(
                        h,
                        delta,
                        theta,
                        skySettings.planetRadius,
                        skySettings.atmosphereHeight,
                        skySettings.rayleighMultiplier,
                        skySettings.mieMultiplier,
                        skySettings.ozonePercent,
                        skySettings.martian);
                }
            }
            for (int xAngle = 0; xAngle < lutWidth; xAngle++) {
                for (int yDistance = 0; yDistance < lutHeight; yDistance++) {
                    // The half-float format keeps values above 1, so the Vector4 components are
                    // copied unclamped into RGBA.
                    scatteringColor[xAngle + lutWidth * yDistance] = new Color(colors[xAngle + lutWidth * yDistance].x, colors[xAngle + lutWidth * yDistance].y, colors[xAngle + lutWidth * yDistance].z, colors[xAngle + lutWidth * yDistance].w);
                }
            }

            scatteringLUT.SetPixels(scatteringColor);
            scatteringLUT.Apply(false);
        }

        /// <summary>
        /// For each of 256 view angles, from 0 (up) at column 0 to π (down) at column 255, finds
        /// where the view ray leaves the atmosphere or first hits the ground. It marches from there
        /// back to the camera and stores per-channel transmittance, with Mie in alpha. The
        /// intersection count for the outer shell is not checked; it relies on the camera being
        /// inside the atmosphere.
        /// </summary>
        private void GenerateTransmittanceLUT(float h) {
            for (int width = 0; width < transLUTWidth; ++width) {
                float theta = (width / (transLUTWidth - 1f)) * Mathf.PI;

                Vector2 camera_pos = new Vector2(Mathf.Sin(theta), Mathf.Cos(theta));

                Vector2 start_pos = new Vector2(0f, h + skySettings.planetRadius);
                bool behindPlanet = false;
                Vector2 outsideHit1, outsideHit2;
                Vector2 farPoint = start_pos + (camera_pos.normalized * (skySettings.planetRadius + skySettings.atmosphereHeight));
                FindLineCircleIntersections(0f, 0f, skySettings.planetRadius + skySettings.atmosphereHeight, start_pos, farPoint, out outsideHit1, out outsideHit2);
                if (Vector2.Dot(camera_pos.normalized, outsideHit1.normalized) > 0f) {
                    farPoint = outsideHit1;
                } else {
                    farPoint = outsideHit2;
                }

                //Check if point is behind planet
                Vector2 coreHit1, coreHit2;
                int numFound = FindLineCircleIntersections(0f, 0f, skySettings.planetRadius, start_pos, farPoint, out coreHit1, out coreHit2);
                //If true, then behind planet
                if (numFound != 0) {
                    behindPlanet = PointBetweenPoints(start_pos, farPoint, coreHit1) || PointBetweenPoints(start_pos, farPoint, coreHit2);
                }


                // Clips to the nearest ground hit, in the same order as in SingleScattering.
                if (numFound >= 1 && PointBetweenPoints(start_pos, farPoint, coreHit1)) {
                    farPoint = coreHit1;
                }
                if (numFound == 2 && PointBetweenPoints(start_pos, farPoint, coreHit2)) {
                    farPoint = coreHit2;
                }


                Vector3 opticalDepthCamera = TransmissionAtmosphere(farPoint, start_pos, skySettings.planetRadius);


                // With default settings the red channel becomes exp(−1e6 × 5.8e-6) × exp(−1e6 ×
                // 3.426e-6) ≈ 0.003 × 0.033 ≈ 0.0001. Mie becomes exp(−3.3) ≈ 0.037, so these
                // directions come out very dark.
                if (behindPlanet) {
                    //Basically infinity so no light can get through
                    opticalDepthCamera.x = 1E+06f;
                    opticalDepthCamera.y = 1E+06f;
                    opticalDepthCamera.z = 1E+06f;
                }

                Vector4 transmittanceCameraToAtmosphere = Vector4.zero;

                Vector3 extinction;
                Vector3 scattering;
                float mieE = skySettings.mieMultiplier * scatteringMie * extinctionMie;

                if (!skySettings.martian) {
                    scattering.x = skySettings.rayleighMultiplier * scatteringRayleigh.x;
                    scattering.y = skySettings.rayleighMultiplier * scatteringRayleigh.y;
                    scattering.z = skySettings.rayleighMultiplier * scatteringRayleigh.z;
                } else {
                    scattering.x = skySettings.rayleighMultiplier * scatteringMartian.x;
                    scattering.y = skySettings.rayleighMultiplier * scatteringMartian.y;
                    scattering.z = skySettings.rayleighMultiplier * scatteringMartian.z;
                }
                extinction.x = extinctionOzone.x * skySettings.ozonePercent;
                extinction.y = extinctionOzone.y * skySettings.ozonePercent;
                extinction.z = extinctionOzone.z * skySettings.ozonePercent;

                // Camera-to-edge transmittance only, meaning Rayleigh attenuation times ozone
                // absorption per channel; no sun path is involved.
                transmittanceCameraToAtmosphere.x = Mathf.Exp(-opticalDepthCamera.x * scattering.x) * Mathf.Exp(-opticalDepthCamera.z * extinction.x);
                transmittanceCameraToAtmosphere.y = Mathf.Exp(-opticalDepthCamera.x * scattering.y) * Mathf.Exp(-opticalDepthCamera.z * extinction.y);
                transmittanceCameraToAtmosphere.z = Mathf.Exp(-opticalDepthCamera.x * scattering.z) * Mathf.Exp(-opticalDepthCamera.z * extinction.z);
                transmittanceCameraToAtmosphere.w = Mathf.Exp(-opticalDepthCamera.y * mieE);

                // Indexing by column alone is valid only because the table is one row high.
                transmittanceColor[width] = new Color(transmittanceCameraToAtmosphere.x, transmittanceCameraToAtmosphere.y, transmittanceCameraToAtmosphere.z, transmittanceCameraToAtmosphere.w);
            }

            transmittanceLUT.SetPixels(transmittanceColor);
            transmittanceLUT.Apply(false);
        }

        /// <summary>
        /// Altitude used when a getter lazily generates a table. RebuildSkyLUTs takes its own
        /// altitude instead.
        /// </summary>
        public float cameraHeight = 10f;

        /// <summary>
        /// The explicit way to apply changed settings. The getters regenerate only when a texture
        /// is missing or resized, not when skySettings change. It recomputes both tables, rebinds
        /// the three globals, and asks Unity to refresh environment lighting from the skybox.
        /// </summary>
        public void RebuildSkyLUTs(float h) {
            GenerateScatteringLUT(h);
            GenerateTransmittanceLUT(h);
            Shader.SetGlobalTexture("_SkyLUT3D", scatteringLUTRT);
            Shader.SetGlobalTexture("_SkyLUT", scatteringLUT);
            Shader.SetGlobalTexture("_TransmittanceLUT", transmittanceLUT);
            DynamicGI.UpdateEnvironment();
        }

        private void CheckSunlight() {
            // Skips the search once a sun is cached, and entirely without a MoodController
            // instance. Because OnPreCull calls this, a scene with no directional light repeats
            // the scene-wide search on every cull.
            if (sunlight != null || !MoodController.HasInstance) {
                return;
            }

            Light[] lights = FindObjectsOfType(typeof(Light)) as Light[];
            for (int i = 0; i < lights.Length; ++i) {
                // Keeps the brightest directional light. On equal intensity, the first one found
                // stays.
                if (lights[i].type == LightType.Directional) {
                    if (sunlight == null) {
                        sunlight = lights[i];
                    } else if (lights[i].intensity > sunlight.intensity) {
                        sunlight = lights[i];
                    }
                }
            }
        }

        public struct DecVector3 {
            public decimal x, y, z;
        }

        public struct DecVector4 {
            public decimal x, y, z, w;
        }

        /// <summary>
        /// Caches the camera for OnDisable, and makes sure the scene skybox uses Hidden/BT-Sky,
        /// creating and assigning a material if needed. It fills in a reflection cubemap only when
        /// none is set, then forces fog off, skybox ambient, custom reflections and unit
        /// intensities.
        /// </summary>
        private void OnEnable() {
            thisCamera = GetComponent<Camera>();

            // Prepare Materials
            skyMaterial = RenderSettings.skybox;
            Shader shader = Shader.Find("Hidden/BT-Sky");

            CheckSunlight();

            // Make a material if we don't have one
            if (skyMaterial == null || skyMaterial.shader != shader) {
                skyMaterial = new Material(shader);
                RenderSettings.skybox = skyMaterial;
            }

            if (RenderSettings.customReflection == null) {
                // Replaces the defaultReflection with something we like.
                RenderSettings.customReflection = Resources.Load<Cubemap>("Textures/blank_reflection");
            }

            RenderSettings.fog = false;
            RenderSettings.ambientMode = AmbientMode.Skybox;
            RenderSettings.ambientIntensity = 1f;
            RenderSettings.defaultReflectionMode = DefaultReflectionMode.Custom;
            RenderSettings.reflectionIntensity = 1f;
            
            if (sunlight) {
                // The color is premultiplied by intensity, so white at intensity 2 is sent as
                // (2,2,2).
                Shader.SetGlobalColor("_SunColor", sunlight.color * sunlight.intensity);
                Shader.SetGlobalVector("_SunDir", -sunlight.transform.forward);
            }

        }

        private Camera thisCamera;

        /// <summary>
        /// Runs before this camera culls and rebinds all globals every time. These are global
        /// shader properties and keywords, so the last camera to set them defines what any later
        /// rendering sees. Reading ScatteringLUT and TransmittanceLUT here triggers their lazy
        /// generation on the first cull.
        /// </summary>
        void OnPreCull() {
            CheckSunlight();

            Shader.SetGlobalColor("_SkyTint", skySettings.skyTint);
            Shader.SetGlobalColor("_MieTint", skySettings.mieTint);
            Shader.SetGlobalFloat("_G", skySettings.g);
            Shader.SetGlobalColor("_SkyBoost", skySettings.skyBoost);
            Shader.SetGlobalTexture("_SkyLUT3D", scatteringLUTRT);
            Shader.SetGlobalTexture("_SkyLUT", scatteringLUT);
            Shader.SetGlobalTexture("_TransmittanceLUT", transmittanceLUT);
            Shader.SetGlobalTexture("_BT_CloudTex", cloudTexture);
            Shader.SetGlobalTexture("_BT_CloudNormal", cloudNormal);
            
            if (skySettings.martian) {
                Shader.EnableKeyword("_MARTIAN");
            } else {
                Shader.DisableKeyword("_MARTIAN");
            }

            if (sunlight) {
                Shader.SetGlobalColor("_SunColor", sunlight.color * sunlight.intensity);
                Shader.SetGlobalVector("_SunDir", sunlight.transform.forward);
            }
            // The skybox material is shared. Clearing _SUNDISK_NONE here and setting it again in
            // OnPostRender shows the sun disk for this camera's render while leaving it hidden for
            // other cameras.
            RenderSettings.skybox.DisableKeyword("_SUNDISK_NONE");
            if (skySettings.starIntensity == 0 || skySettings.starTex == null) {
                Shader.DisableKeyword("_SKY_STARS");
            } else {
                Shader.EnableKeyword("_SKY_STARS");
                Shader.SetGlobalFloat("_StarIntensity", skySettings.starIntensity);
                Shader.SetGlobalTexture("_StarTex", skySettings.starTex);
            }
        }

        void OnPostRender() {
            RenderSettings.skybox.EnableKeyword("_SUNDISK_NONE");
        }

        #endregion

        #region Code

        private void OnDisable() {
            // Only game cameras free the tables. Because the textures and buffers are static, this
            // also clears them for every other instance, and the next getter access regenerates
            // them.
            if (thisCamera.cameraType != CameraType.Game) {
                return;
            }

            DestroyImmediate(_scatteringLUT);
            _scatteringLUT = null;
            _scatteringColor = null;
            DestroyImmediate(_transmittanceLUT);
            _transmittanceLUT = null;
            _transmittanceColor = null;
        }

        #endregion
    }

}
